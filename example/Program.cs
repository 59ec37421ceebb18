// The start: plays the engine's part for the scripts in src/ against the stand-in in stubs/. It
// builds the intro or the flight scene, calls Awake, Start, FixedUpdate and Update, feeds the
// player's input from standard input and prints what the player would see and hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	static readonly string[] Thrusters =
	{
		"frontlowright", "frontlowleft", "fronthighright", "fronthighleft", "highright", "highleft", "lowleft", "lowright",
		"sidelowright", "sidelowleft", "sidetopright", "sidetopleft", "twistsidelowright", "twistsidelowleft", "twistsidetopright", "twistsidetopleft",
	};
	/// <summary>Physics steps a second, each with FixedUpdate on every script, then the rigidbodies moved.</summary>
	const int StepsPerSecond = 60;
	static int frame;
	static int framesPerSecond;
	static int steps;

	public static int Main(string[] args)
	{
		if (args.Length != 1 || !Load(args[0]))
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- intro|flight  (then lines of input: [frames] Axis=value Button ...)");
			return 2;
		}
		string line;
		while (Application.loadedLevelName == null && (line = Console.ReadLine()) != null)
		{
			Console.Write(Step(line));
		}
		return 0;
	}

	/// <summary>
	/// Builds the scene named, as the inspector would set it, and calls Awake on every script. Frames then come at
	/// the rate given.
	/// </summary>
	public static bool Load(string scene, int framesPerSecond = 60)
	{
		GameObject.sceneObjects.Clear();
		Time.time = 0;
		Time.deltaTime = 1f / framesPerSecond;
		Application.loadedLevelName = null;
		MainMenu.MenuActivated = false;
		frame = 0;
		steps = 0;
		Program.framesPerSecond = framesPerSecond;
		if (scene == "intro")
		{
			new GameObject("Main Camera").AddComponent<Camera>();
			GameObject astronaut = new GameObject("Astronaut");
			astronaut.AddComponent<AudioSource>();
			astronaut.AddComponent<AstroControllerIntro>().ProppellerSound = Clip("Propeller");
			GameObject propellers = new GameObject("Propellers");
			propellers.transform.parent = astronaut.transform;
			foreach (string name in Thrusters)
			{
				GameObject thruster = new GameObject(name);
				thruster.AddComponent<Renderer>();
				thruster.transform.parent = propellers.transform;
			}
		}
		else if (scene == "flight")
		{
			new GameObject("MainMenu").AddComponent<MainMenu>();
			new GameObject("Planet").transform.position = new Vector3(0, -21400, 0);
			new GameObject("MyISS").transform.position = new Vector3(300, 0, 0);
			GameObject astronaut = new GameObject("AstronautController");
			// Turned so that local back, where Verticalright thrusts, points down at the Planet.
			astronaut.transform.Rotate(-90, 0, 0, Space.Self);
			astronaut.AddComponent<Rigidbody>();
			astronaut.AddComponent<AudioSource>();
			astronaut.AddComponent<AstronautController>().ProppellerSound = Clip("Propeller");
			// The suit and the camera look level along world forward.
			GameObject emu = new GameObject("EMU");
			emu.transform.parent = astronaut.transform;
			GameObject head = new GameObject("Head");
			head.transform.parent = emu.transform;
			GameObject camera = new GameObject("Dive_Camera");
			AttachCamtoHead attach = camera.AddComponent<AttachCamtoHead>();
			attach.camera = camera;
			attach.head = head.transform;
			camera.AddComponent<AntiZshift>();
			new GameObject("RotateAnchor");
			foreach (string name in new[] { "RotationHUD", "VelocityHUD", "fluidsHUD", "timeHUD", "MissionHUD", "AlertHUD" })
			{
				GameObject hud = new GameObject(name);
				hud.AddComponent<TextMesh>();
				hud.AddComponent<Renderer>();
			}
			GameObject overlay = new GameObject("Overlay");
			overlay.AddComponent<GUITexture>();
			Earthfall earthfall = overlay.AddComponent<Earthfall>();
			earthfall.AlarmSound = Clip("Alarm");
			earthfall.AtmosphereSound = Clip("Atmosphere");
			GameObject wind = new GameObject("Wind");
			wind.AddComponent<AudioSource>();
			AltitudeSound altitudeSound = wind.AddComponent<AltitudeSound>();
			altitudeSound.WindSound = Clip("Wind");
			altitudeSound.Player = astronaut;
		}
		else
		{
			return false;
		}
		Call("Awake");
		return true;
	}

	/// <summary>
	/// One line of input: an optional number of frames (1 when absent), then what is held meanwhile,
	/// Axis=value or a button's name. Returns what the player sees and hears after it.
	/// </summary>
	public static string Step(string line)
	{
		List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
		int frames;
		if (words.Count > 0 && int.TryParse(words[0], out frames))
		{
			words.RemoveAt(0);
		}
		else
		{
			frames = 1;
		}
		Input.Hold(words.Where(w => w.Contains('=')).ToDictionary(w => w.Split('=')[0], w => float.Parse(w.Split('=')[1])), words.Where(w => !w.Contains('=')));
		for (int i = 0; i < frames && Application.loadedLevelName == null; i++)
		{
			Time.time += Time.deltaTime;
			if (frame++ == 0)
			{
				Call("Start");
			}
			for (; steps < frame * StepsPerSecond / framesPerSecond; steps++)
			{
				Call("FixedUpdate");
				foreach (GameObject o in GameObject.sceneObjects)
				{
					o.GetComponent<Rigidbody>()?.Move(1f / StepsPerSecond);
				}
			}
			Call("Update");
			Input.EndFrame();
		}
		return Show();
	}

	static void Call(string method)
	{
		foreach (MonoBehaviour script in GameObject.sceneObjects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
		{
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
		}
	}

	static string Show()
	{
		StringBuilder view = new StringBuilder($"-- frame {frame}, {Time.time:F2} s\n");
		List<string> lit = new List<string>();
		foreach (GameObject o in GameObject.sceneObjects)
		{
			TextMesh text = o.GetComponent<TextMesh>();
			GUITexture overlay = o.GetComponent<GUITexture>();
			if (text != null && o.renderer.enabled && !string.IsNullOrEmpty(text.text))
			{
				view.Append($"{o.name}: {text.text.Replace("\n", " | ")}\n");
			}
			else if (text == null && o.renderer != null && o.renderer.enabled)
			{
				lit.Add(o.name);
			}
			if (overlay != null && overlay.enabled)
			{
				view.Append($"{o.name} shown, alpha {overlay.color.a:F3}\n");
			}
			foreach (AudioSource sound in o.GetComponents<AudioSource>().Where(s => s.isPlaying))
			{
				view.Append($"sound {sound.clip.name}, volume {sound.volume:F2}, pitch {sound.pitch:F2}\n");
			}
			if (o.GetComponent<Rigidbody>() != null || o.GetComponent<AstroControllerIntro>() != null)
			{
				view.Append($"{o.name} at {o.transform.position}, turned {o.transform.eulerAngles}\n");
			}
		}
		if (lit.Count > 0)
		{
			view.Append("lit: " + string.Join(", ", lit) + "\n");
		}
		if (Application.loadedLevelName != null)
		{
			view.Append($"level loaded: {Application.loadedLevelName}\n");
		}
		return view.ToString();
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
}
