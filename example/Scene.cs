/*
 * Creates by hand, in the host, every object the game's scripts look up by name, attaches their
 * components and fills their editor fields. Make registers each object with Host, and Trigger
 * gives it a trigger collider so Host.Touch sends OnTrigger messages. Main and Main Camera stay
 * inactive until the end. Activating them then runs their Awake with the whole scene and their
 * fields already in place. Order matters elsewhere too: components that another script's Awake
 * reads are added before that script on an active object.
 */
using System.Linq;
using System.Reflection;
using DigitalRuby.SimpleLUT;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "Main" as the editor would: every object the scripts find by name, with the
/// components they read and the editor fields they need.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Events run on contact rather than through a launcher. Build gives these trigger objects no
	/// launcher and no Interactif.
	/// </summary>
	public static readonly int[] AutoEvents = { 2, 3, 6, 8, 9, 11, 13, 15 };

	public static void Build()
	{
		// Inactive until the end, so that their Awake finds the rest of the scene and their fields set.
		GameObject main = Make("Main", active: false);
		// The MainCamera tag is what Camera.main searches for, once the object is active.
		GameObject camera = Make("Main Camera", 0f, -1.5f, "MainCamera", active: false);
		// Make always puts z at 0, so the camera's depth is set afterwards.
		camera.transform.position = new Vector3(0f, -1.5f, -10f);

		Make("Evenements");
		Make("SunStates");
		Make("ListLevelsActifs");
		Make("Spawn", 0f, -10f);

		GameObject player = Make("Player", 0f, -10f, "Player");
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Rigidbody2D>().gravityScale = 2f;
		Player hero = player.AddComponent<Player>();
		// Player is active, so its Awake already ran inside AddComponent. These fields are set
		// before its Start, which only runs on the first Step.
		hero.anim = player.AddComponent<Animator>();
		hero.collider = player.AddComponent<PolygonCollider2D>();
		hero.sonPerso = player.AddComponent<AudioSource>();
		hero.sonMarche = Resources.Load("Sounds/0 - All/Ch_FootstepsGrass_1") as AudioClip;

		GameObject cursor = Make("MouseCursor", 0f, -10f);
		cursor.AddComponent<SpriteRenderer>();
		cursor.AddComponent<BoxCollider2D>().isTrigger = true;
		MouseCursor mouse = cursor.AddComponent<MouseCursor>();
		mouse.curseur = cursor;
		mouse.player = player;

		GameObject halo = Make("halo-player-interact");
		halo.AddComponent<SpriteRenderer>().enabled = false;
		halo.AddComponent<HaloPlayer>();

		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>();
		GameObject parallax = Make("CameraParallax");
		// The parallax camera is untagged, so Camera.main still returns Main Camera.
		parallax.AddComponent<Camera>().orthographicSize = 14f;
		parallax.AddComponent<Animator>();
		parallax.AddComponent<SimpleLUT>();
		parallax.AddComponent<NextHueFX>();

		GameObject sun = Make("Soleil", 0f, -10f);
		sun.AddComponent<SpriteRenderer>();
		sun.AddComponent<Soleil>();
		Make("Soleil2").AddComponent<SpriteRenderer>();
		Make("halo").AddComponent<SpriteRenderer>();

		GameObject canvasStart = Make("CanvasStart");
		GameObject canvasPersos = Make("CanvasPersos");
		foreach (string name in new[] { "PersoParle", "PnjParle", "BulleParle", "BulleParle_bg" })
		{
			GameObject o = Make(name);
			// Setting the parent keeps the world position, here the origin, so the children sit at
			// the canvas's own place.
			o.transform.parent = canvasPersos.transform;
			o.AddComponent<Image>().enabled = false;
			o.AddComponent<Animator>();
		}
		// Inactive, so GameObject.Find cannot see it. Scripts reach it through Config.menuP.
		GameObject menuPause = Make("MenuPause", active: false);

		GameObject sound = Make("SoundManager");
		sound.AddComponent<SoundManager>();
		SnapshotSwitcher snapshots = sound.AddComponent<SnapshotSwitcher>();
		AudioMixer music = (AudioMixer)Resources.Load("Audio_Mixers/Music_Mixer");
		// Unlike the music mixer, which is loaded from Resources, the sound mixer is built here
		// with the single group "Master".
		AudioMixer sounds = new AudioMixer("Sound_Mixer", new[] { "Master" });
		snapshots.musicPaused = new AudioMixerSnapshot(music, "Paused");
		snapshots.musicUnpaused = new AudioMixerSnapshot(music, "Unpaused");
		snapshots.soundPaused = new AudioMixerSnapshot(sounds, "Paused");
		snapshots.soundUnpaused = new AudioMixerSnapshot(sounds, "Unpaused");

		GameObject config = Make("Config");
		Config settings = config.AddComponent<Config>();
		settings.menuSt = canvasStart;
		settings.menuP = menuPause;
		settings.sonUI = config.AddComponent<AudioSource>();
		settings.sonPopMenu = new AudioClip { name = "pop" };
		settings.sonClicBtn = new AudioClip { name = "clic" };

		// The story events: a trigger each, clicked through its launcher or run on contact.
		for (int n = 0; n < 16; n++)
		{
			// One trigger per event, spaced 20 apart on x. For example, trigEvent3 sits at (60,
			// -10) and carries the "Interactif" tag.
			GameObject trig = Trigger("trigEvent" + n, 20f * n, -10f, "Interactif");
			TriggerEvent trigEvent = trig.AddComponent<TriggerEvent>();
			trigEvent.eventN = n;
			trigEvent.isAuto = AutoEvents.Contains(n);
			trigEvent.playerHd = new Sprite { name = "playerHd" };
			trigEvent.pnjHd = new Sprite { name = "pnjHd" + n };
			// Auto events stop here. For example, event 2 gets neither a launcher nor an
			// Interactif.
			if (trigEvent.isAuto) continue;
			// The launcher sits 2 above its trigger and starts inactive, so Find does not see it
			// until a script activates it through Interactif.launcher.
			GameObject launcher = Trigger("launcherEvent" + n, 20f * n, -8f, "LaucherEvent", active: false);
			Interactif interactif = trig.AddComponent<Interactif>();
			interactif.launcher = launcher;
			interactif.enabled = n != 1; // dialogue 0 unlocks boarding
		}
		// The names follow "sonEvent<event>-<index>". The scripts find these sources by name.
		foreach (string name in new[] { "sonEvent0-0", "sonEvent0-1", "sonEvent0-2", "sonEvent1-0", "sonEvent2-0", "sonEvent3-0",
			"sonEvent4-0", "sonEvent4-1", "sonEvent5-0", "sonEvent5-1", "sonEvent7-0", "sonEvent12-0", "sonEvent13-0", "sonEvent14-0", "sonEvent14-1" })
			Make(name).AddComponent<AudioSource>();
		foreach (string name in new[] { "cleanboat", "cleanboat_level2", "cleanboat_level3", "cleanboat_2", "autruche", "autruche2", "2 mur - pont levis" })
			Make(name).AddComponent<SpriteRenderer>().enabled = name == "cleanboat_level3" || name == "autruche" || name == "2 mur - pont levis";
		// The wall was created active just above, so Find can fetch it to add its tag and solid
		// collider.
		GameObject wall = GameObject.Find("2 mur - pont levis");
		wall.tag = "Wall";
		wall.AddComponent<BoxCollider2D>();
		GameObject.Find("autruche").AddComponent<AnimatorSounds>();
		foreach (string name in new[] { "Anim_Player_sautInBoat", "Anim_Player_sautOutBoat", "Anim_Player_sautInBoat2", "Anim_Player_sautOutBoat_2",
			"Anim_Player_sautInEmeu", "Anim_Player_sautOutEmeu", "anim_passe_rocher_UP", "levieranim" })
		{
			GameObject o = Make(name);
			o.AddComponent<SpriteRenderer>().enabled = false;
			o.AddComponent<Animator>();
		}
		// Both plant sets plus the other animated props get a bare Animator each, for the events
		// that play them.
		foreach (string name in Plants(1).Concat(Plants(2)).Concat(new[] { "pont", "geant", "eye1", "eye2", "eye3", "eye4", "eye5", "eye6",
			"brume1", "brume2", "brume3", "brume4" }))
			Make(name).AddComponent<Animator>();
		Make("targetCamEvent11", 300f, 0f);
		// Six ogres, ogre1 to ogre6, each with a colour effect going from dark grey to pink.
		for (int n = 1; n <= 6; n++)
		{
			GameObject ogre = Make("ogre" + n);
			ogre.AddComponent<SpriteRenderer>();
			changeColorFX fx = ogre.AddComponent<changeColorFX>();
			fx.c = new Color(0.2f, 0.2f, 0.2f);
			fx.targetC = new Color(1f, 0.4f, 0.8f);
		}

		// Triggers for levels, sun, music, mixer, camera and teleports.
		for (int n = 0; n < 6; n++) Trigger("trigLevel" + n, 100f * n, -10f).AddComponent<TriggerLevel>().newLevelCurr = n;
		for (int n = 0; n < 9; n++) Trigger("trigSun" + n, 50f * n, -10f).AddComponent<TriggerSun>().iSun = n;
		for (int n = 0; n < 4; n++) Trigger("trigMusic" + n, 150f * n, -10f).AddComponent<TriggerMusic>().id = n;
		Trigger("trigMixer", 500f, -10f).AddComponent<TriggerMixer>().switchMixer = true;
		// With stopY only set, newCap keeps its default. trigCamFree below sets only newCap, to
		// 0.5.
		Trigger("trigCamStop", 10f, -10f).AddComponent<TriggerCam>().stopY = true;
		TriggerCam free = Trigger("trigCamFree", 30f, -10f).AddComponent<TriggerCam>();
		free.newCap = 0.5f;
		// Three teleports: a plain one to (60, -5), a forced one to (120, 0), and an animated one
		// to (90, -10) that waits 1 second in player state 5.
		TP tp = Trigger("tp", 40f, -10f).AddComponent<TP>();
		tp.posX = 60f;
		tp.posY = -5f;
		TP tpForce = Trigger("tpForce", 70f, -10f).AddComponent<TP>();
		tpForce.posX = 120f;
		tpForce.posY = 0f;
		tpForce.forceTp = true;
		TP tpAnim = Trigger("tpAnim", 80f, -10f).AddComponent<TP>();
		tpAnim.posX = 90f;
		tpAnim.posY = -10f;
		tpAnim.isAnim = true;
		tpAnim.seconds = 1f;
		tpAnim.state = 5;

		// The waves, and the test objects of the sound and move scripts.
		for (int n = 1; n <= 3; n++) Make("Ball" + n, 10f * n, -12f, "Ball").AddComponent<Animator>();
		Make("MoveTest", 0f, 5f).AddComponent<MoveTest>();
		GameObject mixerTest = Make("MixerTest");
		for (int n = 0; n < 4; n++)
		{
			GameObject track = Make("MixerTest_" + n);
			track.transform.parent = mixerTest.transform;
			track.AddComponent<AudioSource>();
		}
		// Added after the four child tracks exist. MixerTest is active, so the script's Awake runs
		// right here and can already find them.
		mixerTest.AddComponent<MixerSubscribeTest>();

		// The decor and its effects.
		Decor<AnimSpeedFX>("moth", 5f, -8f);
		Decor<AnimSpeedFX>("moth2", 6f, -8f).reverse = true;
		Decor<AnimSpeedFX>("Dragonfly", 8f, -7f);
		for (int n = 0; n < 2; n++) Decor<PickRandomAnimFX>("plant" + n, 3f + 2f * n, -11f);
		Decor<BirdRandomAnimation>("bird", 12f, -6f);
		Decor<FlyingFX>("bat", 5f, 2f);
		followPlayerFX shadow = Decor<followPlayerFX>("shadow", 2f, -11f);
		shadow.marginMin = -5f;
		shadow.marginMax = 5f;
		shadow.mediane = 4f;
		SpriteFloater hive = Decor<SpriteFloater>("hive", 10f, 5f);
		// These fields are private, so they are set through reflection. SetSerialized throws if
		// the field name does not exist as a private instance field.
		SetSerialized(hive, "speedMin", 1f);
		SetSerialized(hive, "speedMax", 3f);

		// Activating the camera runs CameraFollow's Awake now, before Main exists.
		camera.SetActive(true);
		// Main is added while its object is inactive, so its Awake waits until SetActive(true)
		// below, after both canvases are assigned.
		Main game = main.AddComponent<Main>();
		game.canvasStart = canvasStart;
		game.canvasPersos = canvasPersos;
		main.SetActive(true);
	}

	/// <summary>The plants that events 3 (set 1) and 6 (set 2) grow.</summary>
	public static string[] Plants(int set)
	{
		// Set 1 is fleur0–4, herbe1_1–4 and herbe2_1–10, 19 names in all. Any other value gives
		// set 2: fleur5–10, blé1–24, blé26, blé28, bambou1–18, herbe3_1–17 and herbe4_1–15, 82
		// names.
		if (set == 1)
			return Names("fleur", 0, 4).Concat(Names("herbe1_", 1, 4)).Concat(Names("herbe2_", 1, 10)).ToArray();
		return Names("fleur", 5, 10).Concat(Names("blé", 1, 24)).Concat(new[] { "blé26", "blé28" }).Concat(Names("bambou", 1, 18))
			.Concat(Names("herbe3_", 1, 17)).Concat(Names("herbe4_", 1, 15)).ToArray();
	}

	/// <summary>
	/// Both bounds are inclusive. For example, Names("fleur", 0, 4) gives fleur0 to fleur4, five
	/// names.
	/// </summary>
	static string[] Names(string prefix, int from, int to) => Enumerable.Range(from, to - from + 1).Select(i => prefix + i).ToArray();

	static GameObject Make(string name, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true)
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0f);
		// Only the Transform exists at this point. Any script added later to an inactive object is
		// not awoken until the object is activated.
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Animator and SpriteRenderer come first, so the effect script, awoken at once on this active
	/// object, can find them.
	/// </summary>
	static T Decor<T>(string name, float x, float y) where T : Component
	{
		GameObject o = Make(name, x, y);
		o.AddComponent<Animator>();
		o.AddComponent<SpriteRenderer>();
		return o.AddComponent<T>();
	}

	/// <summary>Sets a [SerializeField] private field, as the editor does.</summary>
	public static void SetSerialized(Object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

	static GameObject Trigger(string name, float x, float y, string tag = "Untagged", bool active = true)
	{
		GameObject o = Make(name, x, y, tag, active);
		// A trigger collider makes Host.Contact send OnTrigger messages instead of OnCollision
		// messages.
		o.AddComponent<BoxCollider2D>().isTrigger = true;
		return o;
	}
}
