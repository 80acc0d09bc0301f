/*
 * Downloads a remote text file into SaveData2.xml in the persistent data folder, then reads it
 * back and deserializes it as UserData to get an image address and a link. Setting the static
 * onSave starts the chain: Update calls OnSave, which starts CreateXML and sets onLoad, and the
 * next frame starts OnLoad. The two coroutines are not linked, and the read only follows a fixed
 * three-second wait. When both values are present, the link goes into newVersionURL, the image
 * into btnTexture, and OnGUI shows a button that opens the link.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class slData : MonoBehaviour
{
    private string reclamaImgLoad;
    
    private string reclamaURLLoad;
    
    public string newVersionURL;
    
    public string newVersionFileURL = "http://203.0.113.10/toonBoll/newversion.txt";
    
    public Texture btnTexture;
    
    /// <summary>
    /// Static, so other scripts such as testWWW can request the save-and-load chain.
    /// </summary>
    public static bool onSave;
    
    public bool onLoad;
    
    private Rect _Save;
    
    private Rect _Load;
    
    private Rect _SaveMSG;
    
    private Rect _LoadMSG;
    
    private string _FileLocation;
    
    private string _FileName = "SaveData2.xml";
    
    private UserData myData;

    private string _data;
    
    private Vector3 VPosition;

    public void Awake()
    {
        _Save = new Rect(10, 80, 200, 40);
        _Load = new Rect(10, 140, 200, 40);
        _SaveMSG = new Rect(10, 120, 200, 40);
        _LoadMSG = new Rect(10, 140, 200, 40);
        _FileLocation = Application.dataPath;
        myData = new UserData();
    }

    public void Update()
    {
        if (onLoad)
        {
            StartCoroutine(OnLoad());
            // Cleared right after starting the coroutine, so each request loads once.
            onLoad = false;
        }
        if (onSave)
        {
            OnSave();
        }
    }

    public void OnGUI()
    {
        // The button appears only after a link and a downloaded texture are both present.
        if (newVersionURL != string.Empty && btnTexture != null)
        {
            if (GUI.Button(new Rect(380, 10, 150, 50), new GUIContent("Click me", btnTexture)))
            {
                Application.OpenURL(newVersionURL);
            }
        }
    }

    public void OnSave()
    {
        _data = SerializeObject(myData);
        StartCoroutine(CreateXML());
        onSave = false;
        // The next Update starts OnLoad while CreateXML may still be downloading.
        onLoad = true;
    }

    public IEnumerator OnLoad()
    {
        yield return StartCoroutine(LoadXML());
        // An empty file leaves myData and the loaded strings unchanged. If nothing was loaded
        // before, both strings stay null and the coroutine ends without a download.
        if (_data.ToString() != string.Empty)
        {
            myData = (UserData) DeserializeObject(_data);
            reclamaImgLoad = myData._iUser.reclamaImg;
            reclamaURLLoad = myData._iUser.reclamaURL;
        }
        if (reclamaImgLoad == null || reclamaURLLoad == null)
        {
            yield break;
        }
        // UnEscapeURL turns percent escapes back into characters, for example %20 into a space.
        reclamaURLLoad = WWW.UnEscapeURL(reclamaURLLoad);
        newVersionURL = reclamaURLLoad;
        WWW www = new WWW(reclamaImgLoad);
        yield return www;
        // On a failed download btnTexture keeps its previous value.
        if (www.isDone && www.error == null)
        {
            btnTexture = www.texture;
        }
    }

    public virtual string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        return encoding.GetString(characters);
    }

    public virtual byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] bytes = encoding.GetBytes(pXmlString);
        return bytes;
    }

    /// <summary>
    /// Writes UTF-8 XML for UserData into a memory stream and returns the bytes decoded back into a
    /// string.
    /// </summary>
    public virtual string SerializeObject(object pObject)
    {
        string str = null;
        MemoryStream stream = new MemoryStream();
        XmlSerializer serializer = new XmlSerializer(typeof(UserData));
        XmlTextWriter tw = new XmlTextWriter(stream, Encoding.UTF8);
        serializer.Serialize(tw, pObject);
        stream = (MemoryStream) tw.BaseStream;
        str = UTF8ByteArrayToString(stream.ToArray());
        return str;
    }

    public virtual object DeserializeObject(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
        // With no resolver, the reader does not fetch external references such as a DTD.
        xmlTextReader.XmlResolver = null;
        return xs.Deserialize(xmlTextReader);
    }

    public virtual IEnumerator CreateXML()
    {
        StreamWriter writer = null;
        // CreateText creates or truncates the file, so it is empty until the response text is
        // written after the yield.
        FileInfo t = new FileInfo(Application.persistentDataPath + "/" + _FileName);
        if (!t.Exists)
        {
            writer = t.CreateText();
        }
        else
        {
            writer = t.CreateText();
        }
        string url = newVersionFileURL;
        WWW www = new WWW(url);
        yield return www;
        writer.Write(www.text);
        writer.Close();
    }

    /// <summary>
    /// Creates an empty file when none exists, so the OpenText call below finds a file to open.
    /// </summary>
    public IEnumerator LoadXML()
    {
        StreamWriter writer = null;
        FileInfo t = new FileInfo(Application.persistentDataPath + "/" + _FileName);
        if (!t.Exists)
        {
            writer = t.CreateText();
            writer.Close();
        }

        yield return new WaitForSeconds(3);
        StreamReader r = File.OpenText(Application.persistentDataPath + "/" + _FileName);
        string _info = r.ReadToEnd();
        r.Close();
        _data = _info;
    }
}
