// The host does the engine's part for the scripts: it builds the two scenes as the editor would hold
// them, runs the input lines that it reads as frames, and prints what each line left on screen.
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Printed in place of running any frame whenever Run cannot parse a line.
	/// </summary>
	public const string Usage = "lines: wait SECONDS | click X Y | touch FINGER PHASE X Y DX DY | key Escape";
	/// <summary>
	/// Set only by the GamePlay build, so they hold the last GamePlay scene's objects; Print and
	/// the tests read them.
	/// </summary>
	public static WeaponScript weapon;
	public static AutoScript sights;

	public static void Main(string[] args)
	{
		// The level name comes first; width and height are read only when there are at least three
		// arguments, so "GamePlay 1920 1200" sets the screen while "GamePlay 1920" keeps 1280×800.
		Open(args.FirstOrDefault() ?? "GunSelection", args.Length > 2 ? int.Parse(args[1]) : 1280, args.Length > 2 ? int.Parse(args[2]) : 800);
		// Stops at the end of input or as soon as some load asks for a level that is not
		// registered, since Engine.Load then sets missingLevel.
		for (string line; Engine.missingLevel == null && (line = Console.ReadLine()) != null;)
		{
			Run(line);
			Print();
		}
	}

	public static void Open(string level, int width = 1280, int height = 800)
	{
		// Both builds are registered on every call, and missingLevel is cleared just below, so a
		// test can open a scene again after an earlier one asked for a missing level.
		Engine.levels["GunSelection"] = GunSelection;
		Engine.levels["GamePlay"] = GamePlay;
		(Screen.width, Screen.height, Engine.missingLevel) = (width, height, null);
		Engine.Load(level);
	}

	public static void Run(string line)
	{
		// An empty line leaves words empty, and words[0] then throws IndexOutOfRangeException,
		// which the catch turns into the usage line, as it does for bad numbers, unknown enum
		// names and missing words.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var frames = 1;
		try
		{
			switch (words[0])
			{
				// Seconds become frames at the fixed deltaTime of 0.02: "wait 0.9" runs 45 frames,
				// and "wait 0.005" rounds 0.25 down to 0 frames.
				case "wait": frames = (int)MathF.Round(float.Parse(words[1]) / Time.deltaTime); break;
				// Click, key and touch input lasts for the single frame that follows, because
				// Engine.Frame clears all three at its end.
				case "click": GUI.click = new Vector2(float.Parse(words[1]), float.Parse(words[2])); break;
				case "key": Input.keyUp = Enum.Parse<KeyCode>(words[1]); break;
				case "touch":
					// Each touch line replaces the whole list, so only one finger is down in any
					// frame.
					Input.touches = [new Touch { fingerId = int.Parse(words[1]), phase = Enum.Parse<TouchPhase>(words[2]),
						position = new Vector2(float.Parse(words[3]), float.Parse(words[4])), deltaPosition = new Vector2(float.Parse(words[5]), float.Parse(words[6])) }];
					break;
				default: throw new FormatException();
			}
		}
		catch (SystemException)
		{
			Console.WriteLine(Usage);
			return;
		}
		// A frame that asks for a missing level ends the wait early.
		for (var i = 0; i < frames && Engine.missingLevel == null; i++) Engine.Frame();
	}

	static void Print()
	{
		// The screen line is what OnGUI drew in the last frame run, not everything drawn during a
		// wait.
		Console.WriteLine("screen: " + string.Join(" | ", GUI.drawn));
		foreach (var o in Engine.scene) Console.WriteLine($"{o.name} at {o.transform.position} angles {o.transform.localEulerAngles}");
		// The weapon line needs weapon and sights, which only the GamePlay build sets.
		if (Application.loadedLevelName == "GamePlay")
			Console.WriteLine($"weapon Fire_Btn={weapon.Fire_Btn} Fire_Btn_down={weapon.Fire_Btn_down} sights on {sights.st_}");
	}

	static void GunSelection()
	{
		var music = new GameObject("Music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		var shop = new GameObject("Shop");
		shop.AddComponent<AudioSource>();
		var screen = shop.AddComponent<gunselection>();
		shop.AddComponent<heyzapCalling>();
		shop.AddComponent<AnalyticsBanner>();
		// Every public GUIStyle, Texture and AudioClip field gets an object named after the field,
		// so the screen line shows field names such as right_ or Play_, and each texture is
		// 256×64.
		foreach (var field in typeof(gunselection).GetFields())
			if (field.FieldType == typeof(GUIStyle)) field.SetValue(screen, new GUIStyle { name = field.Name });
			else if (field.FieldType == typeof(Texture)) field.SetValue(screen, new Texture { name = field.Name, width = 256, height = 64 });
			else if (field.FieldType == typeof(AudioClip)) field.SetValue(screen, new AudioClip { name = field.Name });
		screen.Main_Music = music;
		screen.Amount = [0, 500, 1500];
		// The first gun stands at x 0 and each later one waits at x 20, and each turns by AngleY
		// 1.
		screen.guns = new[] { "Pistol", "Shotgun", "Rifle" }.Select((name, i) =>
		{
			var gun = new GameObject(name);
			gun.transform.position = new Vector3(i == 0 ? 0 : 20, 0, 0);
			gun.AddComponent<AxisRotator>().AngleY = 1;
			return gun;
		}).ToArray();
	}

	static void GamePlay()
	{
		weapon = new GameObject("Gun").AddComponent<WeaponScript>();
		// The tag lets the weapon manager be found by FindWithTag.
		var manager = new GameObject("WeaponManager") { tag = "WeaponManager" }.AddComponent<WeaponManager>();
		manager.SelectedWeapon = weapon;
		var camera = new GameObject("Camera");
		// Two FPSMouseLook components on one camera, MouseX first and MouseY second; GetComponent
		// returns the MouseX one.
		camera.AddComponent<FPSMouseLook>().axes = RotationAxes.MouseX;
		camera.AddComponent<FPSMouseLook>().axes = RotationAxes.MouseY;
		sights = camera.AddComponent<AutoScript>();
		sights.weapon_ = manager;
		var spawner = new GameObject("Spawner").AddComponent<ZpmbieSpawnPoint>();
		spawner.transform.position = new Vector3(0, 0, 10);
		spawner.Delay = 5;
		// The prefabs keep their Enemy tag but are off the scene, so FindGameObjectsWithTag counts
		// only spawned copies.
		spawner.obj = new[] { "Walker", "Runner" }.Select(name =>
		{
			var zombie = new GameObject(name) { tag = "Enemy" };
			zombie.AddComponent<Collider>();
			Engine.scene.Remove(zombie); // a prefab, not in the scene
			return zombie;
		}).ToArray();
		// Two spawn points 10 units ahead, at x -10 and x 10.
		spawner.spawn_point = new[] { -10, 10 }.Select(x =>
		{
			var point = new GameObject("SpawnPoint");
			point.transform.position = new Vector3(x, 0, 10);
			return point;
		}).ToArray();
	}
}
