// Stand-in for the game engine's player (not the engine): scenes that a host registers, the frame loop that
// calls the scripts by message name, coroutines, and the Application, Time, Input, Screen, PlayerPrefs and WWW
// that the scripts use. Time moves by a fixed step a frame, with no sleeping, so runs are repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine : Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		public static TextWriter Log = Console.Out;
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		public static bool quit;
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static int level, pending = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static int frame;
		static bool building;

		// A fresh player with no scenes, for a host that starts again in the same process.
		public static void Reset()
		{
			Scenes.Clear();
			live.Clear();
			doomed.Clear();
			routines.Clear();
			Input.EndFrame();
			Input.mouseHeld = false;
			quit = false;
			level = 0;
			pending = -1;
			frame = 0;
			Time.time = 0;
		}

		// Takes an object and its children out of the scene: a prefab that a host holds for Instantiate.
		public static GameObject Hold(GameObject prefab)
		{
			live.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Hold(child.gameObject);
			return prefab;
		}

		// Sends a message to each script of the object, as the physics engine does for triggers and collisions.
		public static void Send(GameObject target, string message, object argument)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
				Call(script, message, argument);
		}

		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts(s => s.awoken && !s.started))
			{
				script.started = true;
				Call(script, "Start", null);
			}
			foreach (MonoBehaviour script in Scripts(s => s.started))
				Call(script, "Update", null);
			foreach (Routine routine in routines.ToList())
				Resume(routine);
			foreach (MonoBehaviour script in Scripts(s => s.started))
				Call(script, "LateUpdate", null);
			GUI.drawn.Clear();
			foreach (MonoBehaviour script in Scripts(s => s.started))
			{
				GUI.Reset();
				Call(script, "OnGUI", null);
			}
			foreach (KeyValuePair<Object, float> doom in doomed.ToList())
				if (doom.Value <= Time.time)
				{
					doomed.Remove(doom);
					doom.Key.Kill();
				}
			if (pending != -1)
				Load();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> which)
		{
			return live.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(which).ToList();
		}

		static void Load()
		{
			int index = pending;
			pending = -1;
			if (index < 0 || index >= Scenes.Count)
			{
				Log.WriteLine("no such scene");
				return;
			}
			foreach (GameObject g in live.Where(g => !Kept(g)).ToList())
				g.Kill();
			level = index;
			Log.WriteLine("scene " + index + " " + Scenes[index].Key);
			building = true;
			Scenes[index].Value();
			building = false;
			Wake();
		}

		static bool Kept(GameObject g)
		{
			Transform parent = g.transform.parent;
			return g.kept || parent && Kept(parent.gameObject);
		}

		// Awake for each script in the scene that has not had it; while a scene is built, after it.
		internal static void Wake()
		{
			if (building)
				return;
			foreach (MonoBehaviour script in Scripts(s => !s.awoken))
			{
				script.awoken = true;
				Call(script, "Awake", null);
			}
		}

		// A message is found by name, public or not; one without parameters takes none, and one that
		// returns IEnumerator runs as a coroutine. A script's exception is printed and the loop goes on.
		static void Call(MonoBehaviour script, string message, object argument)
		{
			if (!script)
				return;
			Type type = script.GetType();
			string key = type.FullName + "." + message;
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
				if (result is IEnumerator routine)
					Run(script, routine);
			}
			catch (TargetInvocationException e)
			{
				Log.WriteLine("exception in " + type.Name + "." + message + ": " + e.InnerException.Message);
			}
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			Step(routine);
			return routine;
		}

		static void Step(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
				{
					routine.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Log.WriteLine("exception in " + routine.owner.GetType().Name + " coroutine: " + e.Message);
				routine.done = true;
				return;
			}
			routine.frame = frame;
			if (routine.body.Current is WaitForSeconds wait)
				routine.until = Time.time + wait.seconds;
			routines.Add(routine);
		}

		static void Resume(Routine routine)
		{
			object waitsFor = routine.body.Current;
			bool ready = waitsFor is WaitForSeconds ? Time.time >= routine.until
				: waitsFor is WWW www ? www.isDone : waitsFor is Coroutine c ? c.done : routine.frame < frame;
			if (!routine.owner)
				routines.Remove(routine);
			else if (ready)
			{
				routines.Remove(routine);
				Step(routine);
			}
		}
	}

	public static class Application
	{
		public static string dataPath = AppContext.BaseDirectory;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ballgame");

		public static int loadedLevel { get { return Engine.level; } }
		public static string loadedLevelName { get { return Engine.Scenes[Engine.level].Key; } }
		public static int levelCount { get { return Engine.Scenes.Count; } }

		// The load takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel(string name)
		{
			Engine.pending = Engine.Scenes.FindIndex(s => s.Key == name);
		}

		public static void Quit()
		{
			Engine.Log.WriteLine("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Engine.Log.WriteLine("open " + url);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1 / 32f;
	}

	// Fed by a host one frame at a time: what is down or up lasts one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Touch[] touches = new Touch[0];
		public static readonly List<KeyCode> keysDown = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			touches = new Touch[0];
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	// Kept as key=value lines in prefs.txt under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs;
		static string loadedFrom;

		static Dictionary<string, int> Prefs()
		{
			string file = Path.Combine(Application.persistentDataPath, "prefs.txt");
			if (file != loadedFrom)
			{
				loadedFrom = file;
				prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
			return prefs;
		}

		public static bool HasKey(string key)
		{
			return Prefs().ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return Prefs().TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Prefs()[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(loadedFrom, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	// Fetches a URL: http through the framework's client, file:// from disk, at once, so that a run with its
	// simulated time is repeatable. A failed, null or empty URL sets error and throws nothing.
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		readonly Task<byte[]> fetch;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				fetch = Task.FromResult(url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : http.GetByteArrayAsync(url).GetAwaiter().GetResult());
			}
			catch (Exception e)
			{
				fetch = Task.FromException<byte[]>(e);
			}
		}

		public bool isDone { get { return fetch.IsCompleted; } }
		public string error { get { return fetch.IsFaulted ? fetch.Exception.InnerException.Message : null; } }
		public string text { get { return fetch.IsCompletedSuccessfully ? Encoding.UTF8.GetString(fetch.Result) : ""; } }
		public Texture texture { get { return fetch.IsCompletedSuccessfully ? new Texture { name = url } : null; } }

		public static string UnEscapeURL(string s)
		{
			return s == null ? null : Uri.UnescapeDataString(s);
		}
	}
}
