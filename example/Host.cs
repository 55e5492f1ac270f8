/*
 * Builds each level's objects by hand with fixed field values into the engine's shared object
 * list, then drives it one frame at a time at a fixed length. Load throws on a name it does not
 * know, and otherwise replaces every object. Command turns a typed line into input axes, a
 * one-frame key press, paired trigger calls or a quit, and runs frames through Frame. Frame
 * rebuilds whatever level was asked for during that frame. Status reads the current objects back
 * into one printed line.
 */
using UnityEngine;

/// <summary>
/// Plays Unity's part for the scripts in src/: builds each level's objects with the Inspector
/// values that its scene would give them (the scenes are not written; this code stands for them),
/// runs the frames, feeds the input and reports the trigger contacts.
/// </summary>
public class Host {
	/// <summary>
	/// Each frame advances time by this, so n frames last n/60 seconds: "left 30" covers half a
	/// second.
	/// </summary>
	public const float FrameLength = 1f / 60;
	public string level;
	/// <summary>Set once a quit went ahead.</summary>
	public bool quit;

	public Host(string level) {
		Load(level);
	}

	/// <summary>
	/// Returns the first object with that name in the shared list, which holds only the level
	/// loaded last, or null when there is none, as with Player in Credits.
	/// </summary>
	public static GameObject Find(string name) => GameObject.all.Find(o => o.name == name);

	static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	/// <summary>Lets the current objects go and builds the level.</summary>
	public void Load(string name) {
		int chapter = 0;
		// Substring(6) drops "Level-": "Level-12" gives chapter 12, while "Level-x" or a bare
		// "Level-" fail the parse and, not being Credits, throw.
		bool isLevel = name.StartsWith("Level-") && int.TryParse(name.Substring(6), out chapter);
		if (!isLevel && name != "Credits") {
			throw new ArgumentException("no level " + name);
		}
		// Clearing first drops every object of the previous level, so lookups, frames and quits
		// see only the new one.
		GameObject.all.Clear();
		level = name;
		// Credits builds only a Music object, whose half-second clip starts at once while the
		// ending clip is handed to its script.
		if (!isLevel) {
			AudioSource music = Make("Music").AddComponent<AudioSource>();
			music.clip = Clip("thanks", 0.5f);
			music.Play();
			music.gameObject.AddComponent<EndingSongController>().endingSong = Clip("ending", 30);
			return;
		}
		GameObject player = Make("Player", "Player");
		player.AddComponent<Collider2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		ChapterMechanics mechanics = player.AddComponent<ChapterMechanics>();
		mechanics.chapter = chapter;
		mechanics.gravity = 30; // units a second, each second: 0.5 a frame at 60 frames a second
		mechanics.jumpForce = 10;
		mechanics.hup = Clip("hup", 0.3f);
		mechanics.scenario = Make("Scenario");
		foreach (string tag in new[] { "Ground", "Hole", "CorrectAnswer", "WrongAnswer" }) {
			Make(tag, tag).AddComponent<Collider2D>();
		}
		GameObject portal = Make("Portal");
		// The portal stays inactive while its fields are set, because SetActive sends OnEnable
		// only on an inactive-to-active change, and that call should find them filled.
		portal.SetActive(false);
		portal.AddComponent<Collider2D>();
		Portal gate = portal.AddComponent<Portal>();
		gate.myAudio = portal.AddComponent<AudioSource>();
		gate.myAudio.loop = true;
		gate.portal = Clip("portal", 2);
		gate.something = Clip("closing", 1);
		gate.totalPlayers = 1;
		portal.SetActive(true);
		GameObject sign = Make("Sign");
		sign.AddComponent<Collider2D>();
		sign.AddComponent<Placa>().totalRotation = 2;
		GameObject eye = Make("Eye");
		eye.AddComponent<SpriteRenderer>();
		PlacaPare blink = eye.AddComponent<PlacaPare>();
		blink.openEye = new Sprite { name = "open" };
		blink.closedEye = new Sprite { name = "closed" };
	}

	/// <summary>One frame; a level asked for in it is built after it.</summary>
	void Frame(Action physics = null) {
		// Time is static and keeps running across loads and across Host instances.
		string asked = UnityEngine.Time.Frame(FrameLength, physics);
		if (asked != null) {
			Load(asked);
		}
	}

	/// <summary>Carries out one typed command and returns the line to print.</summary>
	public string Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.FirstOrDefault() ?? "";
		switch (verb) {
			case "right":
			case "left":
			case "wait":
				// With no count the command runs one frame; "right -3" parses but runs none, and
				// still prints the status.
				if (!int.TryParse(words.ElementAtOrDefault(1) ?? "1", out int frames)) {
					return "not a number of frames: " + line;
				}
				Input.SetAxis("Horizontal", verb == "right" ? 1 : verb == "left" ? -1 : 0);
				for (int i = 0; i < frames; i++) {
					Frame();
				}
				// Resetting the axis keeps later frames, such as those of "space" or "touch", free
				// of sideways input.
				Input.SetAxis("Horizontal", 0);
				break;
			case "space":
			case "keypad0":
				// The frame clears the pressed keys when it ends, so the press counts for this
				// frame alone.
				Input.PressKey(verb == "space" ? KeyCode.Space : KeyCode.Keypad0);
				Frame();
				break;
			case "touch":
			case "leave":
				GameObject player = Find("Player");
				GameObject other = Find(words.ElementAtOrDefault(1) ?? "");
				// Both objects must exist and differ, and the other must carry a collider: "touch
				// Eye", "touch Player" and any touch in Credits are refused without running a
				// frame.
				if (player == null || other == null || other == player || other.GetComponent<Collider2D>() == null) {
					return level + " holds no " + words.ElementAtOrDefault(1) + " for the player to " + verb;
				}
				string method = verb == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				// The calls run inside the frame after Start and before Update, and each side gets
				// the other's collider.
				Frame(() => {
					player.SendMessage(method, other.GetComponent<Collider2D>());
					other.SendMessage(method, player.GetComponent<Collider2D>());
				});
				break;
			case "quit":
				// On a cancelled quit a frame still runs, so any level asked for during
				// OnApplicationQuit gets loaded.
				quit = Application.Quit();
				if (quit) {
					return "quit";
				}
				Frame();
				break;
			default:
				return "unknown command: " + line;
		}
		return Status();
	}

	static string Playing(AudioSource source) => source.isPlaying ? source.clip.name : "nothing";

	public string Status() {
		string time = $"{level} t={UnityEngine.Time.time:0.000}";
		GameObject player = Find("Player");
		// Only Credits lacks a Player, so its status reports just the Music clip.
		if (player == null) {
			return $"{time} playing {Playing(Find("Music").GetComponent<AudioSource>())}";
		}
		ChapterMechanics p = player.GetComponent<ChapterMechanics>();
		Animator anim = player.GetComponent<Animator>();
		GameObject portal = Find("Portal");
		Sprite eye = Find("Eye").GetComponent<SpriteRenderer>().sprite;
		return $"{time} player ({player.transform.position.x:0.000}, {player.transform.position.y:0.000}) vSpeed={p.vSpeed:0.###} jumpCount={p.jumpCount}"
			+ $" facing {(p.facingRight ? "right" : "left")}{(player.transform.localScale.y < 0 ? " upside down" : "")} Walk={anim.GetBool("Walk")} Jump={anim.GetBool("Jump")} Dead={anim.GetBool("Dead")}"
			+ $" cleared={p.checkClearCondition} gravity={p.gravity:0.#####} | portal scale {portal.transform.localScale.x:0.000} playing {Playing(portal.GetComponent<AudioSource>())}"
			+ $" | scenario turned {Find("Scenario").transform.rotation.z} | sign {Find("Sign").transform.localScale.x} | eye {eye?.name ?? "none"}";
	}
}
