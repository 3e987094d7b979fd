// Plays the Unity host's part: builds the GamePlay scene in code and runs frames from typed
// commands (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Start registers Build as the GamePlay level and boots it; Main then turns each input line into
/// one or more Host.Frame calls until input ends or Host.quit is set. Any reload of GamePlay runs
/// Build again, which recreates every object, wires the scripts' fields and keeps the balls out of
/// the scene as prefabs. Wait and Tap are shared with the tests, and Look prints one line per
/// active object.
/// </summary>
public static class GamePlay {
	static void Main() {
		Start();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			// At most two parts, so a name with spaces stays whole; a blank line gives no words
			// and hits the null case.
			var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			// Find sees only active scene objects, so a hidden or unknown name makes the press
			// land on empty space.
			var over = words.Length > 1 ? GameObject.Find(words[1]) : null;
			switch (words.FirstOrDefault()) {
				case "wait": Wait(double.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "tap": Tap(over); break;
				case "down": Host.Frame(Press.Down, over); break;
				case "up": Host.Frame(Press.Up); break;
				case "leave": Host.Frame(Press.Leave); break;
				case "escape": Host.Frame(Press.Escape); break;
				case "look": Look(); break;
				case null: break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
	}

	// Registers the GamePlay scene and loads it, in a run started afresh.
	public static void Start() {
		Host.levels["GamePlay"] = Build;
		Host.Boot("GamePlay");
	}

	public static void Wait(double seconds) {
		// The seconds are rounded to frames at 60 per second: 2.1 seconds gives 126 frames, and
		// zero or less runs none.
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
			Host.Frame();
		}
	}

	// A press over the object given, or over empty space, and its release a frame later.
	public static void Tap(GameObject over) {
		Host.Frame(Press.Down, over);
		Host.Frame(Press.Up);
	}

	static void Build() {
		var orign = new GameObject("Orign").AddComponent<Orign>();
		var score = new GameObject("score").AddComponent<TextMesh>();
		score.gameObject.SetActive(false);
		var panel = new GameObject("gameover");
		var gameover = panel.AddComponent<gameover>();
		gameover.bestscore = Child("best", panel).AddComponent<TextMesh>();
		gameover.score = Child("lastscore", panel).AddComponent<TextMesh>();
		var tap = Child("taptoplay", panel);
		tap.AddComponent<taptoplay>();
		// While its collider is off, Host.Frame ignores presses on taptoplay.
		tap.AddComponent<Collider>().enabled = false;
		tap.AddComponent<Renderer>();
		tap.AddComponent<colorblink>();
		orign.speed = 10;
		orign.socreLabel = score;
		orign.gameover = panel;
		orign.teleportSound = new[] { Clip("turn"), Clip("point"), Clip("miss") };
		orign.gameObject.AddComponent<AudioSource>();

		var main = new GameObject("Mainhandler");
		var handler = main.AddComponent<Mainhandler>();
		handler.scorelabel = score;
		handler.balls = new Transform[3];
		for (int i = 0; i < 3; i++) {
			var ball = new GameObject("ball" + i);
			// Out of Host.scene the balls get no frame calls and Find can't see them;
			// Object.Instantiate copies them back in.
			Host.scene.Remove(ball);
			ball.AddComponent<Dropball>().balltype = i;
			handler.balls[i] = ball.transform;
		}

		Button("soundbutton", "soundoff", "soundon", main, "SoundButoon").dontreturnnormalstate = true;
		Button("moregames", "more", "more_pressed", main, "MoreGames");
		Button("rate", null, null, main, "RateGame");
		Button("restart", null, null, null, null).levelName = "GamePlay";
		foreach (var (name, tag) in new[] { ("mute", "1"), ("link", "2"), ("rating", "Untagged") }) {
			var button = new GameObject(name) { tag = tag };
			button.AddComponent<Collider>();
			button.AddComponent<AudioSource>().clip = Clip("click");
			button.AddComponent<TapButtons>();
		}
		new GameObject("triangle").AddComponent<triangle>();
	}

	static GameObject Child(string name, GameObject parent) {
		var child = new GameObject(name);
		// The child's activeInHierarchy now follows the panel, so hiding the panel hides its
		// children too.
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Half a second keeps AudioSource.isPlaying true for 30 frames after Play.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

	// A blank placeholder for the button art.
	static Sprite Art(string name) => name == null ? null : new Sprite { name = name };

	static ActionBtn Button(string name, string normal, string actived, GameObject target, string method) {
		var go = new GameObject(name);
		var button = go.AddComponent<ActionBtn>();
		// A null name gives no sprite, as for rate and restart, and Look then prints no sprite
		// part.
		go.AddComponent<SpriteRenderer>().sprite = button.normal = Art(normal);
		go.AddComponent<Collider>();
		button.actived = Art(actived);
		button.levelName = "";
		button.targetobject = target;
		button.methodname = method;
		button.sfxButton = Clip("click");
		return button;
	}

	/// <summary>
	/// At most two decimals with a dot: 0.3333 prints as 0.33 and 120 as 120.
	/// </summary>
	static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

	static void Look() {
		foreach (var g in Host.scene.Where(g => g.activeInHierarchy)) {
			var t = g.transform;
			var line = $"{g.name} pos={Number(t.position.x)},{Number(t.position.y)} rot={Number(t.eulerAngles.z)} scale={Number(t.localScale.x)}";
			var renderer = g.GetComponent<Renderer>();
			// Tested before the general case because SpriteRenderer derives from Renderer.
			if (renderer is SpriteRenderer sprite) {
				line += sprite.sprite != null ? " sprite=" + sprite.sprite.name : "";
			} else if (renderer != null) {
				line += " alpha=" + Number(renderer.material.color.a);
			}
			var text = g.GetComponent<TextMesh>();
			Console.WriteLine(text != null ? line + " text=" + text.text : line);
		}
	}
}
