// The Player plays the engine's part for this game on the stand-in engine in stubs/: it opens a scene, runs its frames,
// turns the player's commands into button presses, the back key and collisions, and prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Game seconds per frame before Time.timeScale, so thirty frames make one second.
	/// </summary>
	const float FrameTime = 1f / 30;
	/// <summary>
	/// The previous Report's view, keyed by owner and label so that same-named objects stay apart;
	/// PlayerPrefs entries have a null owner.
	/// </summary>
	static Dictionary<(object, string), string> last = new Dictionary<(object, string), string>();
	static bool opened;

	public static void Main(string[] args){
		bool quit = false;
		Application.quitting += () => quit = true;
		Open(args.Length > 0 ? args[0] : "MainMenu");
		Report();
		string line;
		// Quit is tested before reading, so once Application.Quit has run no further line is read.
		while(!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"){
			Run(line);
			Report();
		}
	}

	public static void Open(string scene) => Frame(() => Application.LoadLevel(scene));

	// A frame with the player's input in it; a scene opened there starts in the frame after, as in Unity.
	static void Frame(Action input){
		// Awake and Start run before the input, so a scene built by the input has to wait for the
		// extra frame below to wake, start and update.
		MonoBehaviour.Frame(FrameTime, input);
		if(opened){
			// The flag is cleared first, so a load during the extra frame leaves it set for the
			// next Frame call.
			opened = false;
			MonoBehaviour.Frame(FrameTime);
		}
	}

	static void Build(string scene){
		Console.WriteLine(Scenes.Build(scene) ? $"scene {scene} opened" : $"scene {scene} opened: empty, no script of this game fills it");
		// The baseline is taken after the build, so the next Report shows only what the new
		// scene's scripts change.
		last = Snapshot();
		opened = true;
	}

	public static void Run(string line){
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// An empty line runs no frame, and bad arguments fall to the usage text. Handlers return
		// null on success or the reason they failed.
		string fault = w.Length == 0 ? null : w[0] switch {
			"wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) => Wait(s),
			"key" when w.Length == 2 && w[1] == "escape" => Do(() => Input.pressed = KeyCode.Escape),
			"click" when w.Length >= 2 => Click(w),
			"enter" or "leave" when w.Length == 3 => Touch(w),
			_ => "the commands are: click SCRIPT.METHOD [N], key escape, wait SECONDS, enter ZONE OBJECT, leave ZONE OBJECT, quit"
		};
		if(fault != null) Console.WriteLine($"cannot do \"{line.Trim()}\": {fault}");
	}

	static string Do(Action input){
		Frame(input);
		return null;
	}

	static string Wait(float seconds){
		// Seconds are rounded to whole frames: "wait 1.1" runs 33, "wait 0.034" runs one, and
		// anything under 1/60 s runs none.
		for(int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame(null);
		return null;
	}

	static string Click(string[] w){
		string[] name = w[1].Split('.');
		Type type = name.Length == 2 ? typeof(GameplayScript).Assembly.GetType(name[0]) : null;
		if(type == null) return "no script " + name[0];
		// Only objects shown in the hierarchy are searched, so a script on a hidden object cannot
		// be clicked.
		UnityEngine.Object target = UnityEngine.Object.FindObjectOfType(type);
		if(target == null) return "no shown object carries " + name[0];
		var method = type.GetMethod(name[1]);
		if(method == null) return $"{name[0]} has no method {name[1]}";
		// The words after the name must match the parameter count, and a lone argument must parse
		// as a whole number.
		if(method.GetParameters().Length != w.Length - 2 || w.Length == 3 && !int.TryParse(w[2], out _)) return $"{w[1]} takes {method.GetParameters().Length} whole number(s)";
		return Do(() => MonoBehaviour.Send(target, name[1], w.Skip(2).Select(n => (object)int.Parse(n)).ToArray()));
	}

	static string Touch(string[] w){
		GameObject zone = GameObject.Find(w[1]), other = GameObject.Find(w[2]);
		if(zone == null || other == null) return "no shown object " + (zone == null ? w[1] : w[2]);
		string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
		return Do(() => {
			foreach(MonoBehaviour b in zone.GetComponents<MonoBehaviour>()) MonoBehaviour.Send(b, message, other.GetComponent<Collider>());
		});
	}

	// What the player can see, by owner and label, to print what a command changed.
	static Dictionary<(object, string), string> Snapshot(){
		var s = new Dictionary<(object, string), string>();
		foreach(var pref in PlayerPrefs.values) s[(null, "PlayerPrefs " + pref.Key)] = pref.Value.ToString();
		foreach(GameObject g in GameObject.all){
			s[(g, g.name)] = g.activeSelf ? "shown" : "hidden";
			s[(g, g.name + " at")] = g.transform.position.ToString();
			foreach(Component c in g.GetComponents<Component>()){
				string n = g.name + " " + c.GetType().Name;
				// RigidbodyPause is a Behaviour, so this on/off entry is overwritten below by
				// paused/running.
				if(c is Behaviour b) s[(c, n)] = b.enabled ? "on" : "off";
				switch(c){
					case Text t: s[(c, n + " says")] = $"\"{t.text}\""; break;
					case Image i: s[(c, n + " sprite")] = i.sprite?.name ?? "none"; s[(c, n + " fill")] = i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture); break;
					case AudioSource a: s[(c, n + " sound")] = a.isPlaying ? $"started (play {a.timesPlayed})" : "stopped"; break;
					case Rigidbody r: s[(c, n)] = r.isKinematic ? "held" : "free"; break;
					case Animator an: foreach(var p in an.bools) s[(c, $"{n} {p.Key}")] = p.Value.ToString(); break;
					case EVP.VehicleCameraController v: s[(c, g.name + " follows")] = v.target?.gameObject.name; break;
					case EVP.RigidbodyPause p: s[(c, n)] = p.pause ? "paused" : "running"; break;
				}
			}
		}
		return s;
	}

	static void Report(){
		var now = Snapshot();
		foreach(var (key, value) in now) if(!last.TryGetValue(key, out string was) || was != value) Console.WriteLine($"{key.Item2} {value}");
		// Only each object's own shown/hidden key is checked, so there is one "gone" line per
		// object that left GameObject.all.
		foreach(var key in last.Keys) if(key.Item1 is GameObject g && key.Item2 == g.name && !now.ContainsKey(key)) Console.WriteLine(g.name + " gone");
		last = now;
	}

	/// <summary>
	/// Runs before Program is first used, from Main or from a test, so every load reports the old
	/// scene and then builds the new one.
	/// </summary>
	static Program(){
		Application.unloading = Report;
		Application.building = Build;
	}
}
