// The host's part that Unity's scene and prefab files would play: the three scenes and the prefabs,
// built in code with the stand-in engine. Art and sound are blank named placeholders.
using UnityEngine;

/// <summary>
/// Start registers builders and factories here, but a scene's builder runs later, when a frame step
/// loads that scene through Engine.Build. Awake is held back until the builder returns, so every
/// field a builder assigns is already set when the components wake.
/// </summary>
public static class Scenes {

	// Effect clips by Const.SE index (1 is the button, 6 and 7 the item taps), then the music.
	static readonly string[] SE_NAMES = { "se_splash", "se_button", "se_mark_spawn", "se_judge_normal", "se_judge_damage", "se_rotate", "se_eye_drop", "se_speed_down", "se_break", "se_result", "se_sp_ok", "se_get", "se_st01_comp", "se_pop" };
	/// <summary>
	/// Music clip names, indexed like the effect names; splash gives each music clip a length of
	/// 600 seconds.
	/// </summary>
	static readonly string[] BGM_NAMES = { "bgm_home", "bgm_play" };

	/// <summary>
	/// Registers the scenes and resources and loads the splash scene.
	/// </summary>
	public static void Start() {
		Engine.scenes[Const.SCENE_SPLASH] = splash;
		Engine.scenes[Const.SCENE_HOME] = home;
		Engine.scenes[Const.SCENE_GAME] = game;
		// Each Prefab gets a factory that builds a fresh object. The two mark prefabs differ only
		// in their hidden damage sprites: four directional ones for CMark, one for CircleMark.
		Engine.resources[Const.C_MARK_PATH] = new Prefab("CMark", () => mark(new[] { "damage_up", "damage_down", "damage_left", "damage_right" }));
		Engine.resources[Const.CIRCLE_MARK_PATH] = new Prefab("CircleMark", () => mark(new[] { "damage" }));
		Engine.resources[Const.POINT_PATH] = new Prefab("Point", () => make("Point").AddComponent<TextMesh>().gameObject);
		Engine.resources[Const.CUTIN_HYPER_EYE_PATH] = new Prefab("HyperEye", hyperEye);
		Engine.resources[Const.EFFECT_STAR_PATH] = new Prefab("EffectStar", effectStar);
		Engine.resources[Const.IMAGE_C2_PATH] = new Sprite("c2");
		// LoadLevel only records the name. The zero-length Step that follows advances no time and
		// loads the splash scene at the end of that frame.
		Application.LoadLevel(Const.SCENE_SPLASH);
		Engine.Step(0);
	}

	/// <summary>
	/// The position is set after parenting, so x and y are relative to the parent; z is always 0.
	/// </summary>
	static GameObject make(string name, float x = 0, float y = 0, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Passing false for shown leaves the renderer disabled, as for the hidden stars, the New badge
	/// and the damage sprites.
	/// </summary>
	static SpriteRenderer sprite(string name, float x = 0, float y = 0, GameObject parent = null, bool shown = true) {
		SpriteRenderer sr = make(name, x, y, parent).AddComponent<SpriteRenderer>();
		sr.enabled = shown;
		return sr;
	}

	/// <summary>
	/// The box is centred on the object and scaled by its local scale, so a 60 by 60 box on an
	/// unscaled object is 60 units wide.
	/// </summary>
	static GameObject collider(GameObject go, float width, float height, float depth = 1) {
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, depth);
		return go;
	}

	/// <summary>
	/// The camera sits at z -10 looking along +z, so an object at z 0 is 10 units in front of it.
	/// </summary>
	static void camera() {
		make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// Buttons sit at x 0 and are stacked by y one unit apart. Their 0.8 tall boxes leave a 0.2 gap
	/// between neighbours, so a tap ray meets only one of them.
	/// </summary>
	static T button<T>(string name, float y, GameObject receiver, GameObject parent = null) where T : TouchCtrl, new() {
		T touch = collider(sprite(name, 0, y, parent).gameObject, 2.5f, 0.8f).AddComponent<T>();
		touch._RecvObject = receiver;
		touch._isSEShot = true;
		return touch;
	}

	/// <summary>
	/// AudioCtrl gets one child source per effect clip, so effect index i can play on source i.
	/// Each effect lasts 0.5 s, which is how long isPlaying stays true after Play.
	/// </summary>
	static void splash() {
		camera();
		make("GameCtrl").AddComponent<GameCtrl>()._GameFeatMoreGames = true;

		GameObject audio = make("AudioCtrl");
		AudioCtrl ctrl = audio.AddComponent<AudioCtrl>();
		ctrl._AudioSourceBGM = audio.AddComponent<AudioSource>();
		ctrl._SE = new AudioClip[SE_NAMES.Length];
		ctrl._AudioSourceSE = new AudioSource[SE_NAMES.Length];
		for (int i = 0; i < SE_NAMES.Length; i++) ctrl._SE[i] = new AudioClip(SE_NAMES[i], 0.5f);
		for (int i = 0; i < ctrl._AudioSourceSE.Length; i++) ctrl._AudioSourceSE[i] = make("SE" + i, 0, 0, audio).AddComponent<AudioSource>();
		ctrl._BGM = new AudioClip[BGM_NAMES.Length];
		for (int i = 0; i < BGM_NAMES.Length; i++) ctrl._BGM[i] = new AudioClip(BGM_NAMES[i], 600);

		make("Sc01Splash").AddComponent<Sc01SplashViewCtrl>()._Logo = sprite("Logo").gameObject;
	}

	/// <summary>
	/// BtnTapToStart sits above the menu at y 3, uses TouchDownCtrl and has no receiver.
	/// </summary>
	static void home() {
		camera();
		GameObject view = make("Sc02Home");
		Sc02HomeViewCtrl ctrl = view.AddComponent<Sc02HomeViewCtrl>();
		button<TouchUpCtrl>("BtnPlay", 1, view);
		ctrl._BtnRanking = button<TouchUpCtrl>("BtnRanking", 0, view).GetComponent<SpriteRenderer>();
		ctrl._BtnGameMore = button<TouchUpCtrl>("BtnMoreGames", -1, view).gameObject;
		button<TouchUpCtrl>("BtnHowToPlay", -2, view);
		make("SceneCtrl").AddComponent<SceneCtrl>();
		button<TouchDownCtrl>("BtnTapToStart", 3, null);
	}

	static void game() {
		camera();
		// MainGame goes on the camera object built just above, so camera() must run before this
		// Find.
		MainGame main = GameObject.Find("Main Camera").AddComponent<MainGame>();
		main._header = make("Header", 0, 5);
		main._scoreText = make("Score", 0, 0, main._header).AddComponent<TextMesh>();
		main._scoreText.text = "0.0";

		GameObject eyeDrops = make("EyeDrops", 0, 4.3f);
		main._possessStars = new SpriteRenderer[3];
		// The stars sit at x -1, 0 and 1 under EyeDrops, all hidden at first.
		for (int i = 0; i < 3; i++) main._possessStars[i] = sprite("Star" + (i + 1), i - 1, 0, eyeDrops, false);

		main._gameOverImage = sprite("GameOver", 0, 2, null, false);
		main._gameOverImage.transform.eulerAngles = new Vector3(90, 0, 0);

		// The Animation sends checkNew to Result 0.5 s after it is played. The text's MeshRenderer
		// starts disabled and the New sprite hidden.
		GameObject result = make("Result", 0, 0.5f);
		main._resultText = result.AddComponent<TextMesh>();
		result.AddComponent<MeshRenderer>().enabled = false;
		result.AddComponent<NewRecord>();
		Animation badge = result.AddComponent<Animation>();
		badge.clipLength = 0.5f;
		badge.clipEvent = "checkNew";
		sprite("New", 1.5f, 0.5f, result, false);

		main._resultButtons = make("ResultButtons", 0, -1);
		main._resultButtons.AddComponent<ButtonController>().mainGame = main;
		string[] names = { "Retry", "Title", "Recommend", "Facebook", "Twitter" };
		// Button i sits at local y -i, so the five buttons span world y -1 to -5. The holder is
		// then deactivated, so none can be tapped until it is shown.
		for (int i = 0; i < names.Length; i++) button<TouchUpCtrl>(names[i], -i, main._resultButtons, main._resultButtons);
		main._resultButtons.SetActive(false);

		main._starObj = item("ItemEyeDrop");
		main._speedDownObj = item("ItemSpeedDown");
		main._brokenImage = sprite("Broken");
		sprite("black").color = new Color(0, 0, 0, 0);

		// Slabs just outside the view, each deeper one wider, so that a mark flicked at any depth
		// meets one, and a wall behind the farthest marks for the round ones; under one holder, so
		// that they do not touch each other.
		GameObject walls = make("OutWalls");
		// Each slab ends 19% farther from the camera than it starts, and edge is the half-size of
		// the view at the slab's far face. For example, near 1 gives far 3.09, a distance of
		// 13.09, and an edge of about (4.26, 7.56). The 1000-thick slabs then have inner faces at
		// x ±4.66 and y ±7.96. The last slab may reach past START_Z_POSITON.
		for (float near = 1; near < Const.START_Z_POSITON; ) {
			float far = (near + 10) * 1.19f - 10;
			Vector3 edge = main.camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, far + 10));
			float z = (near + far) / 2;
			wall(walls, new Vector3(edge.x + 500.4f, 0, z), new Vector3(1000, 3 * edge.y, far - near));
			wall(walls, new Vector3(-edge.x - 500.4f, 0, z), new Vector3(1000, 3 * edge.y, far - near));
			wall(walls, new Vector3(0, edge.y + 500.4f, z), new Vector3(3 * edge.x, 1000, far - near));
			wall(walls, new Vector3(0, -edge.y - 500.4f, z), new Vector3(3 * edge.x, 1000, far - near));
			near = far;
		}
		// The box is centred on its z with a half depth of 60, so its front face lies at 2 *
		// START_Z_POSITON - 10.
		wall(walls, new Vector3(0, 0, Const.START_Z_POSITON * 2 + 50), new Vector3(3000, 3000, 120));

		make("GameScene").AddComponent<Sc03GameViewCtrl>();
	}

	static GameObject item(string name) {
		GameObject go = collider(sprite(name, Const.itemStartPositionX).gameObject, 1, 1);
		go.tag = "Item";
		return go;
	}

	/// <summary>
	/// OutWalls is left at the origin, so the local position given here is also the world position.
	/// Sharing that root keeps Engine.Collide from pairing two walls.
	/// </summary>
	static void wall(GameObject walls, Vector3 position, Vector3 size) {
		GameObject go = make("OutWall", 0, 0, walls);
		go.transform.localPosition = position;
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<OutWall>();
	}

	/// <summary>
	/// The spawn clip is 10 s long, so the mark's source reports playing for 10 s after Play. The
	/// sprite boxes share the mark's root, so Collide never pairs them with the mark's own body.
	/// </summary>
	static GameObject mark(string[] damages) {
		GameObject go = make("CMark");
		go.AddComponent<AudioSource>().clip = new AudioClip(SE_NAMES[Const.SE.MARK_SPAWN], 10);
		// A small body for the walls to meet; the sprites' colliders take the taps.
		collider(go, 1, 1);
		collider(sprite("CMarkSprite", 0, 0, go).gameObject, 60, 60, 10);
		collider(sprite("runMan", 0, 0, go).gameObject, 60, 60, 10);
		foreach (string name in damages) sprite(name, 0, 0, go, false);
		go.AddComponent<CMark>();
		return go;
	}

	/// <summary>
	/// The Animator starts disabled. Each enable plays its 1.5 s clip and then sends animationFin
	/// to this object.
	/// </summary>
	static GameObject hyperEye() {
		GameObject go = make("HyperEye");
		go.AddComponent<SpriteRenderer>().enabled = false;
		Animator cutIn = go.AddComponent<Animator>();
		cutIn.clipLength = 1.5f;
		cutIn.clipEvent = "animationFin";
		cutIn.enabled = false;
		go.AddComponent<HyperEye>();
		return go;
	}

	/// <summary>
	/// The particle system keeps the default 1 s duration, so IsAlive turns false one second after
	/// Play.
	/// </summary>
	static GameObject effectStar() {
		GameObject go = make("EffectStar");
		go.AddComponent<ParticleSystem>();
		go.AddComponent<CFX_ShurikenThreadFix>();
		go.AddComponent<CFX_AutoDestructShuriken>();
		go.AddComponent<CFX2_AutoRotate>();
		return go;
	}
}
