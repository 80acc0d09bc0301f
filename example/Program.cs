// Example host: does the engine's host part for the scripts. It builds the scenes in build order, loads scene
// 0, then reads one command a line from standard input, feeds the input and runs frames (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads commands until input ends or a script calls Application.Quit, which sets Engine.quit.
	/// A quit part way through a command also stops its remaining frames, and any input after it is
	/// never read.
	/// </summary>
	public static void Main()
	{
		Host.Start(Console.Out);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Host.Run(line);
	}
}

public static class Host
{
	/// <summary>
	/// Registers the scenes in a fixed order, because LoadLevel with a number picks them by list
	/// position: menu is 0, level1 to level40 are 1 to 40, endGame is 41, help is 42, custom is 43
	/// and reklama is 44.
	/// </summary>
	public static void Start(TextWriter log)
	{
		// Makes float.Parse in Run, and the numbers it prints, use a dot whatever the machine's
		// locale, so "1.5" always parses as one and a half.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Clears scenes, objects, coroutines, input and time, so a second Start in one process
		// does not add a second set of 44 scenes.
		Engine.Reset();
		Engine.Log = log;
		Engine.Scenes.Add(new("menu", Menu));
		for (int i = 1; i <= 40; i++)
			Engine.Scenes.Add(new("level" + i, Level));
		Engine.Scenes.Add(new("endGame", () => { MainCamera(); Exit(0, 0); }));
		Engine.Scenes.Add(new("help", Help));
		Engine.Scenes.Add(new("custom", () => { MainCamera(); Psichic(Make("custom", null, 0, 0)); }));
		Engine.Scenes.Add(new("reklama", () => Make("reklama", null, 0, 0).AddComponent<reklammaEnd>()));
		// LoadLevel only marks scene 0 as pending. The frame builds it at its end and runs Awake,
		// so the scripts' Start first runs in the first frame of the next command.
		Application.LoadLevel(0);
		Engine.Frame();
	}

	// Screen points are in pixels with the origin at the top left, as `screen` prints them.
	public static void Run(string line)
	{
		// Runs of spaces are dropped, so a blank or all-space line gives no words, and the null
		// case below ignores it.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.FirstOrDefault())
			{
				case null: break;
				case "frames": Frames(int.Parse(w[1])); break;
				// A click spans two frames: a press with the button held, then a release. Each
				// frame clears mouseDown and mouseUp at its end, while mouseHeld stays until it is
				// set false.
				case "click":
					Input.mousePosition = Point(w[1], w[2]);
					Input.mouseDown = Input.mouseHeld = true;
					Frames(1);
					Input.mouseHeld = false;
					Input.mouseUp = true;
					Frames(1);
					break;
				case "hold":
					Input.mousePosition = Point(w[1], w[2]);
					// Button-down is set only on the first of consecutive holds, since mouseHeld
					// stays true between them. For example, "hold 10 10" then "hold 50 10" presses
					// once and then drags.
					Input.mouseDown = !Input.mouseHeld;
					Input.mouseHeld = true;
					Frames(1);
					break;
				case "release":
					Input.mousePosition = Point(w[1], w[2]);
					Input.mouseHeld = false;
					Input.mouseUp = true;
					Frames(1);
					break;
				case "touch":
					// The phase name is case-insensitive, as in "touch began 400 240". The touch
					// list is emptied after the frame, so a touch lasts one frame.
					Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), position = Point(w[2], w[3]) } };
					Frames(1);
					break;
				case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1], true)); Frames(1); break;
				// Every script on the first object gets the message with the second object's first
				// Collider, or with null if that object has none.
				case "trigger": Engine.Send(Find(w[1]), "OnTriggerEnter", Find(w[2]).GetComponent<Collider>()); Frames(1); break;
				case "stay": Engine.Send(Find(w[1]), "OnTriggerStay", Find(w[2]).GetComponent<Collider>()); Frames(1); break;
				case "collide": Engine.Send(Find(w[1]), "OnCollisionEnter", new Collision()); Frames(1); break;
				// Sets the world position without running a frame, so scripts see it on the next
				// command that runs frames.
				case "move": Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4])); break;
				case "load":
					// A number is taken as a scene index, anything else as a name. An unknown name
					// gives -1, which leaves nothing pending, so the frame runs and no scene
					// loads; an index such as 99 logs "no such scene" instead.
					if (int.TryParse(w[1], out int index))
						Application.LoadLevel(index);
					else
						Application.LoadLevel(w[1]);
					Frames(1);
					break;
				case "screen":
					// Lists only controls from the last frame's OnGUI, since each frame clears
					// GUI.drawn, and only those overlapping the screen. Newlines in the text are
					// escaped so that each control stays on one line.
					foreach (GUI.Control c in GUI.drawn.Where(c => c.rect.x < Screen.width && c.rect.x + c.rect.width > 0 && c.rect.y < Screen.height && c.rect.y + c.rect.height > 0))
						Engine.Log.WriteLine($"{c.kind} {c.rect.x:0} {c.rect.y:0} {c.rect.width:0} {c.rect.height:0} \"{c.text?.Replace("\n", "\\n")}\" {c.image}");
					break;
				case "show": Show(w[1]); break;
				case "prefs":
					string prefs = Path.Combine(Application.persistentDataPath, "prefs.txt");
					Engine.Log.Write(File.Exists(prefs) ? File.ReadAllText(prefs) : "");
					break;
				default: Engine.Log.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
		{
			// Missing words, a bad number, an unknown enum name and a missing object all end here
			// as a "cannot" line, and the next command is read. An exception of any other type
			// propagates out of Run.
			Engine.Log.WriteLine("cannot: " + line + " (" + e.Message + ")");
		}
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	static Vector2 Point(string x, string y)
	{
		// Commands measure y down from the top, while Input measures it up from the bottom: y 100
		// on a 480-pixel screen becomes 380.
		return new Vector2(float.Parse(x), Screen.height - float.Parse(y));
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		// A missing or destroyed object tests false, so both become an ArgumentException that Run
		// reports as "cannot".
		return g ? g : throw new ArgumentException("no object " + name);
	}

	static void Show(string name)
	{
		GameObject g = GameObject.Find(name);
		// A name that never existed also prints "destroyed", since Find cannot tell the two cases
		// apart.
		if (!g)
		{
			Engine.Log.WriteLine(name + ": destroyed");
			return;
		}
		Transform t = g.transform;
		// Without a camera, the world position is printed as the screen point. The y is flipped
		// back to the top-left origin that the commands use.
		Vector3 s = Camera.main ? Camera.main.WorldToScreenPoint(t.position) : t.position;
		string text = $"{name}: position {t.position} screen ({s.x:0}, {Screen.height - s.y:0}) rotation {t.eulerAngles} scale {t.localScale}";
		if (g.rigidbody)
			text += $" velocity {g.rigidbody.velocity} kinematic {g.rigidbody.isKinematic}";
		if (g.renderer)
			text += $" renderer {(g.renderer.enabled ? "on" : "off")} {g.renderer.material?.name}";
		if (g.audio)
			text += $" audio {g.audio.clip?.name} volume {g.audio.volume}{(g.audio.isPlaying ? " playing" : "")}";
		if (g.renderer is LineRenderer line)
			text += " line " + string.Join(" ", line.points);
		if (g.guiTexture)
			text += $" pixelInset ({g.guiTexture.pixelInset.x}, {g.guiTexture.pixelInset.y}, {g.guiTexture.pixelInset.width}, {g.guiTexture.pixelInset.height})";
		Engine.Log.WriteLine(text);
	}

	static GameObject Make(string name, string tag, float x, float y)
	{
		GameObject g = new GameObject(name);
		// A null tag keeps the object's default "Untagged". Every object made here sits at z 0.
		g.tag = tag ?? g.tag;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Child(GameObject parent, string name)
	{
		// The child starts at the parent's position. Positions are plain world values, so the
		// child does not follow a later move of the parent.
		GameObject child = Make(name, null, parent.transform.position.x, parent.transform.position.y);
		child.transform.parent = parent.transform;
		return child;
	}

	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
	static Texture Tex(string name) { return new Texture { name = name }; }
	static GUISkin Skin(string name) { return new GUISkin { name = name }; }

	static void MainCamera()
	{
		Make("Main Camera", "MainCamera", 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	static void Menu()
	{
		MainCamera();
		GameObject menuObject = Make("menu", null, 0, 0);
		menu m = menuObject.AddComponent<menu>();
		m.mySkin = Skin("levelButton");
		m.mySkin2 = Skin("shadow");
		m.mySkin3 = Skin("score");
		m.mySkin4 = Skin("menuButton");
		m.mySkin5 = Skin("arrowUp");
		m.icon = Tex("scoreIcon");
		menuObject.AddComponent<AudioSource>().clip = Clip("click", 0.2f);
		GameObject music = Make("soundtrec1", "soundtrec1", 0, 0);
		music.AddComponent<AudioSource>().clip = Clip("music", 120);
		music.AddComponent<dontdestroy>();
		Make("mobClix", "mobClix", 0, 0).AddComponent<dontdestroy>();
		GameObject background = Make("background", null, 0, 0);
		background.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 800, 480);
		background.AddComponent<menuSkale>();
		GameObject frame = Make("frame", null, 0, 0);
		frame.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 800, 480);
		frame.AddComponent<ramka>();
		Make("fence", null, 3, -4).AddComponent<menuZaborPos>();
		Make("cloud", null, -4, 4).AddComponent<randomPos>();
		GameObject sphere = Make("sphere", null, -5, -1);
		sphere.AddComponent<Renderer>();
		sphere.AddComponent<randomSpheraViev>().sphereMaterial = new[] { new Material { name = "ballRed" }, new Material { name = "ballBlue" } };
		GameObject version = Make("version", null, 0, 0);
		version.AddComponent<slData>().newVersionFileURL = "http://127.0.0.1:8000/toonBoll/newversion.txt";
		version.AddComponent<testWWW>();
	}

	static psichic Psichic(GameObject g)
	{
		psichic p = g.AddComponent<psichic>();
		p.bollSound1 = Clip("bounce", 0.3f);
		p.clickSound = Clip("click", 0.2f);
		p.homeText = Tex("home");
		p.beckText = Tex("restart");
		p.startPoint = Tex("startPoint");
		p.boxDestr = new[] { Clip("crash1", 0.4f), Clip("crash2", 0.4f), Clip("crash3", 0.4f) };
		// Held prefabs leave the live list, so their scripts never wake or run until Instantiate
		// copies them into the scene.
		p.particlPref = Engine.Hold(new GameObject("particles"));
		p.starPref = Engine.Hold(Star("star", 0, 0));
		p.mySkin = Skin("level");
		g.AddComponent<AudioSource>();
		return p;
	}

	static void Ball()
	{
		// The tag "boll" is one of the two tags that the fan's vozduh pushes; the "bollOthe"
		// object in Level carries the other.
		GameObject ball = Make("boll", "boll", -6, 3);
		Psichic(ball);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Renderer>();
		Child(ball, "Plane").transform.localScale = new Vector3(0.1f, 1, 0.1f);
	}

	static GameObject Star(string name, float x, float y)
	{
		GameObject star = Make(name, null, x, y);
		starUp s = star.AddComponent<starUp>();
		s.bollSound1 = Clip("star", 0.5f);
		s.starFx = Engine.Hold(new GameObject("starFx"));
		s.mySkin = Skin("starScore");
		star.AddComponent<Renderer>();
		star.AddComponent<AudioSource>();
		star.AddComponent<SphereCollider>();
		return star;
	}

	static void Exit(float x, float y)
	{
		GameObject exitObject = Make("exit", null, x, y);
		exit e = exitObject.AddComponent<exit>();
		e.endSound = Clip("levelEnd", 1.5f);
		e.clic = Clip("click", 0.2f);
		e.mySkin = Skin("panel");
		e.mySkin2 = Skin("endPanel");
		exitObject.AddComponent<BoxCollider>();
		exitObject.AddComponent<AudioSource>();
		Child(exitObject, "exitTexture");
		Child(exitObject, "exitTexture2");
	}

	/// <summary>
	/// All 40 level scenes build this same layout, so they differ only in name and index.
	/// </summary>
	static void Level()
	{
		MainCamera();
		Ball();
		Exit(6, -3);
		Make("box", "destrBox", -2, 0).AddComponent<BoxCollider>();
		Make("boxIn", "destrBoxIn", 0, 0).AddComponent<BoxCollider>();
		Make("speedTrg", null, 3, 2).AddComponent<BoxCollider>();
		Star("star", 2, -2);
		GameObject fan = Make("fan", null, -4, -3);
		fan.AddComponent<BoxCollider>();
		fan.AddComponent<vozduh>();
		Make("eye", null, 0, 3).AddComponent<glazMove>();
		GameObject rope = Make("rope", null, 0, 4);
		rope.AddComponent<LineRenderer>();
		lineJoin join = rope.AddComponent<lineJoin>();
		join.fstJoin = Make("joint1", null, -1, 4).transform;
		join.sndJoin = Make("joint2", null, 1, 4).transform;
		GameObject other = Make("bollOthe", "bollOthe", 5, 2);
		other.AddComponent<Rigidbody>();
		other.AddComponent<SphereCollider>();
		other.AddComponent<forcerandomBoll>();
		GameObject hammer = Make("hammer", null, -6, -1);
		hammer.AddComponent<AudioSource>().clip = Clip("hammer", 0.5f);
		hammer.AddComponent<molotokMove>();
		GameObject block = Make("block", null, 4, 4);
		block.AddComponent<Rigidbody>().isKinematic = true;
		block.AddComponent<randomOn>();
		Make("decor", null, 0, -4).AddComponent<materialChang>().textureBoll = new[] { Tex("ballRed"), Tex("ballBlue") };
	}

	static void Help()
	{
		MainCamera();
		Ball();
		helpMission help = Make("help", null, 0, 0).AddComponent<helpMission>();
		help.helpMissionSkin = Skin("help");
		help.helpBoxObj01 = Make("box1", "destrBox", 4, 2);
		help.helpBoxObj01.AddComponent<BoxCollider>();
		help.helpBoxObj02 = Make("box2", "destrBox", -3, -2);
		help.helpBoxObj02.AddComponent<BoxCollider>();
	}
}
