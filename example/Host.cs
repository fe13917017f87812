// The engine's part, which Unity plays on a phone: builds each scene out of the game's real scripts (in Unity they come
// from scene files, which are not here), runs frames of 0.02 s on the stand-in in stubs/ and carries out typed commands.
// Textures, clips and styles are blank placeholders with names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using static System.FormattableString;

/// <summary>
/// Holds one scene at a time: Load empties the per-scene lists and builds the scene; Command turns
/// one text line into input or host actions; Wait runs frames and acts on the scene-load, quit and
/// URL requests the scripts left in Application after each frame.
/// </summary>
public class Host {
	/// <summary>
	/// Wait turns seconds into whole frames: "wait 1" runs 50 frames, while "wait 0.01" gives 0.5,
	/// which MathF.Round takes to the even 0, so no frame runs.
	/// </summary>
	public const float Frame = 0.02f;
	public string scene;
	/// <summary>
	/// Host clock, advanced only by Wait and kept across Load.
	/// </summary>
	public float time;
	/// <summary>
	/// Once set, Wait runs no further frames, and nothing here clears it.
	/// </summary>
	public bool quit;
	public GameObject bullet;  // the bullet in flight
	/// <summary>
	/// Keyed by script type name, filled only by GamePlay and emptied by Load.
	/// </summary>
	public readonly Dictionary<string, GameObject> animals = new Dictionary<string, GameObject>();
	public readonly List<AudioSource> sources = new List<AudioSource>();
	readonly TextWriter output;

	/// <summary>
	/// The screen size is set before the first scene because GUI_Controller scales its 1024x768
	/// layout from it.
	/// </summary>
	public Host(TextWriter output) {
		this.output = output;
		Screen.width = 1280;
		Screen.height = 720;
		Load("MainMenu");
	}

	public void Command(string line) {
		// Blank or all-space lines give no words, so FirstOrDefault returns null and the command
		// is ignored.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case null: break;
			// A missing argument throws IndexOutOfRangeException; numbers parse with the invariant
			// culture, so "0.5" works under any locale.
			case "wait": Wait(Number(words[1])); break;
			// The tap is seen by the next frame's GUI.Button in screen pixels; a later tap before
			// that frame replaces it.
			case "tap": Input.Tap(Number(words[1]), Number(words[2])); break;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); break;
			// The Fire1 press reaches scripts on the next frame, while the bullet exists at once.
			case "fire": Input.PressButton("Fire1"); Fire(); break;
			// "hit" delivers a body collision, while "near" only passes through the animal's
			// trigger.
			case "hit": Shoot(words[1], true); break;
			case "near": Shoot(words[1], false); break;
			case "show": Show(); break;
			default: output.WriteLine("unknown command: " + line); break;
		}
	}

	public void Wait(float seconds) {
		for (int frames = (int)MathF.Round(seconds / Frame); frames > 0 && !quit; frames--) {
			Application.RunFrame(Frame);
			time += Frame;
			// URLs opened during the frame are printed, then cleared so each prints once.
			foreach (var url in Application.openedURLs) output.WriteLine("open " + url);
			Application.openedURLs.Clear();
			// A quit request wins over a level request in the same frame and stops the loop.
			if (Application.quitAsked) {
				Application.quitAsked = false;
				quit = true;
				output.WriteLine("quit");
			}
			else if (Application.levelAsked != null) Load(Application.levelAsked);
		}
	}

	public void Load(string name) {
		// Clearing the request first keeps the request that caused this load from loading the
		// scene again after the next frame.
		Application.levelAsked = null;
		Application.UnloadScene();
		animals.Clear();
		sources.Clear();
		bullet = null;
		scene = name;
		output.WriteLine("scene " + name);
		// An unknown name still prints its scene line but leaves the scene empty.
		if (name == "MainMenu") MainMenu();
		else if (name == "Levels") Levels();
		else if (name == "GamePlay") GamePlay();
	}

	void MainMenu() {
		var menu = Add("Menu", true).AddComponent<Menu_GUI>();
		menu.bg = Named<Texture>("bg");
		menu.title = Named<Texture>("title");
		menu.btnsound = Named<AudioClip>("btnsound");
		menu.play = Style("play");
		menu.more = Style("more");
		menu.rate = Style("rate");
		menu.soundon = Style("soundon");
		menu.soundoff = Style("soundoff");
		Add("bgmusic", true).AddComponent<bgmusic>().bgmusicaud = Named<AudioClip>("bgmusic");
	}

	void Levels() {
		var levels = Add("LevelSelect", true).AddComponent<LevelSelect>();
		levels.bg = Named<Texture>("bg");
		levels.selecttext = Named<Texture>("selecttext");
		levels.btnsound = Named<AudioClip>("btnsound");
		// Reflection builds the field names LvlStyle1 to LvlStyle10 from the loop number.
		for (int level = 1; level <= 10; level++) Set(levels, "LvlStyle" + level, Style("level" + level));
		levels.Lockedstyle = Style("locked");
		levels.backbtn = Style("back");
	}

	// A hilly terrain, the player at 0,0,0, the mission's GUI and counter, and one of each animal.
	void GamePlay() {
		// Heights stay between -7 and 7; at x=0, z=0 the height is 3.
		Terrain.activeTerrain = new Terrain { heightAt = (x, z) => 4 * MathF.Sin(x / 25) + 3 * MathF.Cos(z / 30) };
		var player = Add("Player");
		player.tag = "Player";
		player.AddComponent<FPSInputController>();
		var gui = Add("GUI").AddComponent<GUI_Controller>();
		gui.startbtn = Style("start");
		gui.nextbtn = Style("next");
		gui.replaybtn = Style("replay");
		gui.completetexture = Named<Texture>("missioncomplete");
		gui.failedtexture = Named<Texture>("missionfailed");
		// Eleven matches the number of animals placed below.
		gui.gameObject.AddComponent<BearCounter>().totalBear = 11;
		// The chargers start 130 m from the player: more than 10 s at their 10 m/s.
		Set(Animal<BearAttack>(0, -130), "target", player.transform);
		Set(Animal<BearIdle>(-130, 0), "target", player.transform);
		Set(Animal<TigerScript1>(130, 0), "target", player.transform);
		Animal<TigerController2>(60, 60);
		Animal<ZebraController_2>(-60, 60);
		// BearWAlk gets a "player" field as well as its four waypoints.
		Set(Patrol(Animal<BearWAlk>(0, 200)), "player", player.transform);
		Patrol(Animal<Stag_Controller>(200, 200));
		Patrol(Animal<TigerController3>(-200, 200));
		Patrol(Animal<ZebraController_1>(200, -200));
		Patrol(Animal<PantherController1>(-200, -200));
		Patrol(Animal<PantherRun>(0, -250));
	}

	MonoBehaviour Animal<T>(float x, float z) where T : MonoBehaviour, new() {
		// The object takes the script type's name, so commands address animals as, for example,
		// "hit BearAttack".
		var animal = Add(typeof(T).Name);
		animal.transform.position = new Vector3(x, 0, z);
		// Animation and Collider are added before the script because AddComponent runs Awake at
		// once, and Awake can then find them.
		animal.AddComponent<Animation>();
		animal.AddComponent<Collider>();
		var script = animal.AddComponent<T>();
		// Set after Awake but before Start, which runs on the next frame.
		Set(script, "myTransform", animal.transform);
		// SendMessage follows component order, so the animal's script handles a hit before
		// Hit_Body does.
		animal.AddComponent<Hit_Body>().myTransform = animal.transform;
		// Two animals of the same type would share a key, and the later one would replace the
		// earlier.
		animals[animal.name] = animal;
		return script;
	}

	// Four waypoints on the terrain, the corners of a 30 m square around where the animal stands.
	MonoBehaviour Patrol(MonoBehaviour script) {
		string[] targets = { "starttarget", "target2", "target3", "target4" };
		// For an animal at 200, 200 the waypoints are 185,185, then 215,185, then 215,215, then
		// 185,215.
		float[] dx = { -15, 15, 15, -15 }, dz = { -15, -15, 15, 15 };
		var center = script.transform.position;
		for (int i = 0; i < 4; i++) {
			// Waypoint objects are named after the animal but are not added to animals.
			var point = Add(script.name + " " + targets[i]).transform;
			float x = center.x + dx[i], z = center.z + dz[i];
			point.position = new Vector3(x, Terrain.activeTerrain.heightAt(x, z), z);
			Set(script, targets[i], point);
		}
		return script;
	}

	void Fire() {
		// Destroy takes effect only at the end of the next frame; the null-conditional lets Remove
		// take null when there was no bullet.
		if (bullet != null) UnityEngine.Object.Destroy(bullet);
		sources.Remove(bullet?.GetComponent<AudioSource>());
		bullet = Add("Bullet", true);
		bullet.tag = "Bullet";
		bullet.AddComponent<Collider>();
		// bulletfly is assigned after AddComponent returns, so it is set by Start but not by
		// Awake.
		bullet.AddComponent<bulletsound>().bulletfly = Named<AudioClip>("bulletfly");
	}

	// The bullet in flight (a new one if none) hits the animal's body, or passes through its alert trigger.
	void Shoot(string name, bool body) {
		// An unknown name creates no bullet.
		if (!animals.TryGetValue(name, out var animal)) {
			output.WriteLine("no animal " + name);
			return;
		}
		// This bullet comes without a Fire1 press, so FPSInputController does not raise gunfire
		// for it.
		if (bullet == null) Fire();
		if (body) animal.SendMessage("OnCollisionEnter", new Collision(bullet));
		else animal.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
		// The bullet leaves the audio report and the host's reference, so the next shot makes a
		// new bullet.
		sources.Remove(bullet.GetComponent<AudioSource>());
		bullet = null;
	}

	void Show() {
		output.WriteLine(Invariant($"time {time:0.00}  scene {scene}"));
		// These lists hold what the last frame's OnGUI drew, with rects already in screen pixels.
		foreach (var (name, r) in GUI.buttons) output.WriteLine(Invariant($"button {name} {r.x:0} {r.y:0} {r.width:0} {r.height:0}"));
		foreach (var (name, r) in GUI.textures) output.WriteLine(Invariant($"texture {name} {r.x:0} {r.y:0} {r.width:0} {r.height:0}"));
		foreach (var source in sources) {
			// Distinct and Clear together report each clip once, and only clips played since the
			// previous show.
			output.WriteLine($"audio {source.name} playing={source.isPlaying} oneshots={string.Join(",", source.oneShots.Distinct())}");
			source.oneShots.Clear();
		}
		if (scene == "GamePlay") {
			foreach (var animal in animals.Values) {
				var p = animal.transform.position;
				output.WriteLine(Invariant($"animal {animal.name} {p.x:0.00} {p.y:0.00} {p.z:0.00} {animal.GetComponent<Animation>().playingClip}"));
			}
			output.WriteLine($"mission start={GUI_Controller.start} complete={GUI_Controller.missioncomplete} failed={GUI_Controller.missionfailed} killed={BearCounter.killedBear} gunfire={FPSInputController.gunfire}");
		}
		// Keys never set read as 0.
		output.WriteLine($"prefs sound={PlayerPrefs.GetInt("sound")} PlayedLevels={PlayerPrefs.GetInt("PlayedLevels")} Ducklevel={PlayerPrefs.GetInt("Ducklevel")}");
	}

	GameObject Add(string name, bool withAudio = false) {
		var gameObject = new GameObject(name);
		// Only objects made with audio appear in the audio lines of show.
		if (withAudio) sources.Add(gameObject.AddComponent<AudioSource>());
		return gameObject;
	}

	static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
	static GUIStyle Style(string name) => new GUIStyle { name = name };
	/// <summary>
	/// Only public fields are found; a misspelt name gives null and a NullReferenceException.
	/// </summary>
	static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);
}
