// The host's part of the engine for this game: builds the levels "menu" and "level1" in code (there
// are no scene files), plays one frame per line of input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	static void Main() {
		// Number formatting and int.TryParse then use the invariant culture on any machine, so
		// Show prints a dot as the decimal mark, as in "t=0.05".
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		Console.WriteLine(Show());
		string line;
		// Each input line is played and then answered by exactly one printed line, so the output
		// has one line more than the input.
		while ((line = Console.ReadLine()) != null) {
			Play(line);
			Console.WriteLine(Show());
		}
	}

	// Loads "menu" and then "level1", as the menu's start would, and plays level1's first frame.
	public static void Start() {
		// Clearing the list drops even objects kept through loads, so every call starts from
		// nothing; timeScale is reset so a pause or game over left from an earlier run does not
		// freeze the new one.
		GameObject.all.Clear();
		Time.timeScale = 1;
		Application.levels["menu"] = Menu;
		Application.levels["level1"] = Level1;
		Application.LoadLevel("menu");
		// LoadLevel only records the name, so this frame has nothing to run and builds the menu at
		// its end.
		Engine.RunFrame();
		Application.LoadLevel("level1");
		// The second frame runs the menu's behaviours and then swaps in level1, keeping only
		// objects marked kept; the third runs level1's Start and its first Update.
		Engine.RunFrame();
		Engine.RunFrame();
	}

	static void Menu() {
		Thing("transcendent", 0).AddComponent<transcendent>();
	}

	static void Level1() {
		GameObject player = Thing("Player", 0);
		player.tag = "Player";
		player.AddComponent<playerscript2>().jumpAudio = Clip("jump");
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>();
		player.AddComponent<AudioSource>();
		// Street is the default target of message words, so "land" lands the player on it.
		Thing("Street", 0).AddComponent<BoxCollider>();

		GameObject view = Thing("Main Camera", 0);
		view.tag = "MainCamera";
		view.transform.position = new Vector3(0, 0, -10);
		view.AddComponent<Camera>();
		view.AddComponent<AudioSource>();
		view.AddComponent<camera>().bikeLoop = Clip("bikeLoop");

		GameObject light = Thing("Light", 0);
		light.AddComponent<Light>();
		light.AddComponent<LightColour>();
		Thing("pauseGG", 0).AddComponent<pauseGG>();
		// The flag enables or disables each label's Renderer; Show and the tests count only
		// enabled labels as on screen, so the pause and game-over text starts hidden.
		Text("gui_day", "Day", true);
		Text("gui_mail", "Delivered:0", true);
		Text("gui_pause", "Paused", false);
		Text("gui_esc", "Press escape to ride on", false);
		Text("gui_GO", "Game Over", false);
		Text("gui_GOday", "Day Reached:", false);
		Text("gui_GOpap", "Papers Delivered:", false);
		Text("gui_main", "Press return for the menu", false);
		Text("gui_dayFlash", "Day", false);

		GameObject hud = Thing("HUD", 0);
		hud.AddComponent<Rage>();
		Bar bar = hud.AddComponent<Bar>();
		bar.empty = new Texture2D { name = "empty" };
		bar.full = new Texture2D { name = "full" };
		bar.texAlt = new Texture2D { name = "texAlt" };
		// Each Sound adds another AudioSource to the HUD, so the bar's and the music's sources are
		// separate components on one object.
		bar.ouch = Sound(hud, "ouch");
		Music music = hud.AddComponent<Music>();
		music.calm = Sound(hud, "calm");
		music.med = Sound(hud, "med");
		music.angry = Sound(hud, "angry");
		hud.AddComponent<dayFlash>();

		// Things stand along x in the order the player meets them riding right: dog at 30, flower
		// at 40, mailbox at 50, exit at 80 with its exit point at 90, end at 100.
		GameObject dog = Thing("Dog", 30);
		Dog script = dog.AddComponent<Dog>();
		script.endPos = new Vector3(20, 0, 0);
		script.chasingNoise = Sound(dog, "chasing");
		script.patrollingNoise = Sound(dog, "patrolling");
		script.sittingNoise = Sound(dog, "sitting");
		dog.AddComponent<Animator>();
		// A child's position is set directly, not relative to its parent; the parent link only
		// lets Transform.Find reach it.
		GameObject bite = Thing("DogBite", 30, dog);
		bite.AddComponent<CapsuleCollider>();
		bite.AddComponent<AudioSource>();
		bite.AddComponent<DogTrigger>().woof = Clip("woof");

		GameObject flower = Thing("Flower", 40);
		flower.tag = "flower";
		Flower flowerScript = flower.AddComponent<Flower>();
		// Both colliders sit on the Flower object itself, which is where "enter:Flower" and
		// "hit:Flower" send their messages.
		flowerScript.Thorncollider = flower.AddComponent<BoxCollider>();
		flowerScript.roseTrigger = flower.AddComponent<CapsuleCollider>();
		flowerScript.pretty = Thing("pretty", 40, flower);
		flowerScript.rose = Thing("rose", 40, flower);
		flowerScript.thorn = Thing("thorn", 40, flower);

		GameObject mailbox = Thing("Mailbox", 50);
		mailbox.AddComponent<mailbox2>();
		GameObject trigger = Thing("trigger", 50, mailbox);
		trigger.AddComponent<BoxCollider>();
		trigger.AddComponent<mailtrigger>();

		GameObject exit = Thing("Exit", 80);
		exit.AddComponent<BoxCollider>();
		exit.AddComponent<EndDay>().exit = Thing("ExitPoint", 90).transform;
		GameObject end = Thing("End", 100);
		end.AddComponent<BoxCollider>();
		end.AddComponent<reset>();
	}

	/// <summary>
	/// The GameObject constructor adds the object to GameObject.all, which makes it reachable by
	/// Find and run each frame; every thing starts at y and z of 0.
	/// </summary>
	static GameObject Thing(string name, float x, GameObject parent = null) {
		GameObject thing = new GameObject(name);
		thing.transform.position = new Vector3(x, 0, 0);
		parent?.transform.children.Add(thing.transform);
		return thing;
	}

	static void Text(string name, string text, bool shown) {
		GameObject label = Thing(name, 0);
		label.AddComponent<TextMesh>().text = text;
		label.AddComponent<Renderer>().enabled = shown;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static AudioSource Sound(GameObject owner, string clip) {
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		return source;
	}

	// Plays one line of input: an optional count of frames, then the words held or sent each frame.
	public static void Play(string line) {
		// Example: "30 right" plays 30 frames holding right; "jump" fails to parse, TryParse
		// leaves frames at 0 and the else puts it back to 1; an empty line plays one frame with no
		// input; a count of 0 or less plays none.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (words.Length > 0 && int.TryParse(words[0], out frames)) words = words.Skip(1).ToArray();
		else frames = 1;
		for (int i = 0; i < frames; i++) {
			// Input is rebuilt every frame, so words last only for this line's frames, and a key
			// word such as escape goes down again on each of them.
			Input.keysDown.Clear();
			Input.buttons.Clear();
			Input.axes["Horizontal"] = 0;
			// The words run inside the frame after Start and before Update, so this frame's Update
			// already sees the input and what the messages changed.
			Engine.RunFrame(() => Array.ForEach(words, Word));
		}
	}

	static void Word(string word) {
		switch (word) {
		case "left":
		case "right":
			Input.buttons.Add("Horizontal");
			Input.axes["Horizontal"] = word == "left" ? -1 : 1;
			return;
		case "jump":
			Input.buttons.Add("Jump");
			return;
		case "escape":
		case "return":
			Input.keysDown.Add(word);
			return;
		}
		// The name after the colon picks the target; a word without exactly one colon targets
		// Street, and only the whole word "land" lands the player.
		string[] parts = word.Split(':');
		GameObject player = GameObject.FindWithTag("Player");
		GameObject target = GameObject.Find(parts.Length == 2 ? parts[1] : "Street");
		// Find and FindWithTag skip inactive objects, so a hidden player or target is reported as
		// unknown too.
		if (player == null || target == null) Console.Error.WriteLine("unknown word or name: " + word);
		else if (word == "land") player.SendMessage("OnCollisionStay", new Collision(target));
		else if (parts[0] == "enter") target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		else if (parts[0] == "hit") target.SendMessage("OnCollisionEnter", new Collision(player));
		else if (parts[0] == "hide") target.SendMessage("OnBecameInvisible", null);
		else Console.Error.WriteLine("unknown word or name: " + word);
	}

	// One line of what the screen shows.
	public static string Show() {
		List<string> shown = new List<string> { Application.loadedLevelName, "t=" + Time.time.ToString("0.00") };
		GameObject player = GameObject.FindWithTag("Player");
		// Only level1 has a player, so on the menu the line holds just level, time, labels and
		// sound; the lookups below expect level1's objects to be active.
		if (player != null) {
			Flower flower = GameObject.Find("Flower").GetComponent<Flower>();
			GameObject[] models = { flower.pretty, flower.rose, flower.thorn };
			Color light = GameObject.Find("Light").GetComponent<Light>().color;
			shown.Add("player x=" + X("Player") + " vy=" + N(player.rigidbody.velocity.y) + " camera x=" + X("Main Camera"));
			shown.Add("dog x=" + X("Dog") + " dogState=" + GameObject.Find("Dog").GetComponent<Animator>().GetInteger("dogState"));
			shown.Add("flower " + string.Join(" ", models.Where(m => m.activeSelf).Select(m => m.name)));
			shown.Add("rage " + N(Rage.rage));
			shown.Add("light " + N(light.r) + "," + N(light.g) + "," + N(light.b));
			// GUI.drawn is cleared at the start of each frame, so this is the last box the last
			// frame drew, with its clipped width and texture name.
			if (GUI.drawn.Count > 0) shown.Add("bar " + N(GUI.drawn.Last().rect.width) + " " + GUI.drawn.Last().image.name);
		}
		IEnumerable<GameObject> live = GameObject.all.Where(g => g.activeSelf);
		// Labels are listed quoted, in creation order, when their object is active and their
		// Renderer enabled.
		shown.Add(string.Join(" ", live.Select(g => g.GetComponent<TextMesh>()).Where(t => t != null && t.renderer.enabled).Select(t => "\"" + t.text + "\"")));
		IEnumerable<AudioSource> playing = live.SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.isPlaying);
		// A source with no clip is named by its object.
		shown.Add("sound " + string.Join(", ", playing.Select(a => (a.clip?.name ?? a.gameObject.name) + " " + N(a.volume))));
		return string.Join(" | ", shown);
	}

	static string X(string name) {
		// Expects an active object of that name: Find gives null otherwise and this throws a
		// NullReferenceException.
		return N(GameObject.Find(name).transform.position.x);
	}

	static string N(float value) {
		// Up to two decimals with trailing zeros dropped: 5f prints "5" and 10/60f prints "0.17".
		return value.ToString("0.##");
	}
}
