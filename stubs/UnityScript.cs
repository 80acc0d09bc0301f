// Stand-in for the UnityScript runtime's namespaces: the scripts only name them in using directives.
// Compiled with src/ (an empty namespace exists only in the compilation that declares it).
namespace UnityScript { }
namespace UnityScript.Lang { }
