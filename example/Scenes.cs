// The host's part: builds what the game's scenes and prefabs hold, with blank named placeholders
// for art and sound. The start and the tests load the same scenes.
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// One sign sprite is made per entry, in this order, and both zombie prefabs share that array
	/// as their gestures.
	/// </summary>
	public static readonly string[] Signs = { "v", "two", "three", "five", "six", "seven", "nine" };

	/// <summary>Registers the scenes in build order: 0 Home, 1 HowTo, 2 Play.</summary>
	public static void Register() {
		// Registration order sets the level numbers that Host.Load and Application.LoadLevel use,
		// so reordering these lines renumbers the scenes.
		Host.AddScene("Home", Home);
		Host.AddScene("HowTo", HowTo);
		Host.AddScene("Play", Play);
	}

	/// <summary>
	/// The object joins the scene as soon as it is made, and it is parented before SetActive. While
	/// a scene is being built, waking is held off, so Awake runs only after the whole scene exists.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent, bool active = true) {
		return Obj(name, parent, active).AddComponent<Text>();
	}

	/// <summary>
	/// Music plays automatically and is flat; the other sounds are 3D. Each sound gets its own
	/// randomizeArray on the same object.
	/// </summary>
	static PlayAudioClips Sound(string name, GameObject parent, bool music, params AudioClip[] clips) {
		GameObject g = Obj(name, parent);
		PlayAudioClips p = g.AddComponent<PlayAudioClips>();
		p.rdma = g.AddComponent<randomizeArray>();
		p.libAudio = clips;
		p.playAuto = music;
		p.sound3D = !music;
		return p;
	}

	/// <summary>
	/// Clips("groan", 3, 1f) gives groan0, groan1 and groan2, one second each.
	/// </summary>
	static AudioClip[] Clips(string name, int count, float length) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + i, length);
		return clips;
	}

	static Texture[] Textures(string name) {
		return new[] { new Texture(name + "0"), new Texture(name + "1"), new Texture(name + "2") };
	}

	static LDBandACHI Boards() { return Obj("LDBandACHI").AddComponent<LDBandACHI>(); }

	static void Home() {
		HomeControl home = Obj("HomeControl").AddComponent<HomeControl>();
		home._Loading = Obj("Loading", null, false);
		home.ldb = Boards();
		for (int i = 1; i <= 3; i++) {
			GameObject z = Obj("ZombieHome" + i);
			z.AddComponent<Animation>();
			ZombieHome zh = z.AddComponent<ZombieHome>();
			zh.myTexture = Textures("zombieSkin");
			zh.myBodyRender = Obj("Body", z).AddComponent<Renderer>();
			// With i from 1 to 3, the zombies stand at x = -2, 0 and 2.
			z.transform.position = new Vector3(i * 2f - 4f, 0f, 0f);
		}
		Sound("Music", null, true, Clips("homeMusic", 2, 60f));
	}

	static void HowTo() {
		HowTo how = Obj("HowTo").AddComponent<HowTo>();
		how._Loading = Obj("Loading", null, false);
		how._TuTo0 = Obj("Overlay1", null, false);
		how._TuTo1 = Obj("Overlay2", null, false);
		how._HT = new GameObject[3];
		for (int i = 0; i < how._HT.Length; i++) how._HT[i] = Obj("Page" + (i + 1), null, false);
		how.title = Label("Title", null);

		GameObject marker = Obj("ExpDraw");
		marker.AddComponent<LineRenderer>();
		ExpDraw demo = marker.AddComponent<ExpDraw>();
		// These are the demo stroke's three corners in world units. Each becomes a Point transform
		// in posi, in the same order.
		Vector3[] stroke = { new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f), new Vector3(-0.4f, -1.5f, 0f) };
		demo.posi = new Transform[stroke.Length];
		for (int i = 0; i < stroke.Length; i++) {
			demo.posi[i] = Obj("Point" + i).transform;
			demo.posi[i].position = stroke[i];
		}
	}

	/// <summary>
	/// Effects are taken out of the scene at once, so they get no Awake or Update and serve only as
	/// templates for Instantiate.
	/// </summary>
	static GameObject Effect(string name) {
		return Host.Prefab(Obj(name));
	}

	/// <summary>
	/// The zombie prefab is an inactive root tagged Zombie, with a solid 0.8 by 2 by 0.8 collider
	/// and with Body, Sign and three sound children. Copies keep the root inactive, so a copy's
	/// Awake waits until it is activated.
	/// </summary>
	static GameObject Zombie(string name, Sprite[] signs, GameObject dieFX, GameObject boomFX) {
		GameObject z = Obj(name, null, false);
		z.tag = "Zombie";
		z.AddComponent<Collider>().size = new Vector3(0.8f, 2f, 0.8f);
		z.AddComponent<Animation>();
		ZControl zc = z.AddComponent<ZControl>();
		zc.myTexture = Textures(name + "Skin");
		zc.myBodyRender = Obj("Body", z).AddComponent<Renderer>();
		zc.gSign = Obj("Sign", z);
		zc.gShow = zc.gSign.AddComponent<SpriteRenderer>();
		zc.myGesture = signs;
		zc.dieEffect = dieFX;
		zc.explodeEff = boomFX;
		zc.sfx_groan = Sound("Groan", z, false, Clips("groan", 3, 1f));
		zc.sfx_atk = Sound("AttackSound", z, false, Clips("attack", 2, 0.5f));
		zc.sfx_hit = Sound("HitSound", z, false, Clips("hit", 2, 0.5f));
		// Prefab also removes every child from the scene, so none of them is updated or found by
		// name.
		return Host.Prefab(z);
	}

	static void Play() {
		Obj("Camera").AddComponent<Camera>();
		LDBandACHI ldb = Boards();
		admobOnly ad = Obj("Ads").AddComponent<admobOnly>();
		PlayAudioClips music = Sound("Music", null, true, Clips("playMusic", 3, 60f));

		GameControl gc = Obj("GameControl").AddComponent<GameControl>();
		gc._AD = ad;
		gc.theBGM = music;
		gc._loading = Obj("Loading");
		gc._pause = Obj("Pause", null, false);
		gc.bloodWall = Effect("BloodWall");

		ZSpawn spawn = Obj("ZSpawn").AddComponent<ZSpawn>();
		gc.zControl = spawn;
		spawn.gControl = gc;
		spawn.contain_current = Obj("Zombies");
		spawn.contain_pool = Obj("Pool");
		spawn.appearFX = Effect("AppearFX");
		Sprite[] signs = new Sprite[Signs.Length];
		for (int i = 0; i < signs.Length; i++) signs[i] = new Sprite(Signs[i]);
		GameObject dieFX = Effect("DieFX"), boomFX = Effect("ExplodeFX");
		spawn.prfMale = Zombie("ZombieMale", signs, dieFX, boomFX);
		spawn.prfFemale = Zombie("ZombieFemale", signs, dieFX, boomFX);

		GameObject draw = Obj("DrawPanel");
		gc._gstControl = draw;
		GesReg ges = draw.AddComponent<GesReg>();
		ges.theSpawn = spawn;
		ges.showGes = Obj("Sign", draw);
		ges.ldraw = Obj("Line", draw);
		ges.ldraw.AddComponent<LineRenderer>();

		// PlayUI starts inactive, so the hearts, skill loaders and wave text under it are inactive
		// in the hierarchy. Program.Show lists them only after PlayUI is shown.
		GameObject playUI = Obj("PlayUI", null, false);
		gc._playUI = playUI;
		spawn.waveText = Label("WaveText", playUI);
		gc.hth = new Image[5];
		for (int i = 0; i < gc.hth.Length; i++) gc.hth[i] = Obj("Heart" + (i + 1), playUI).AddComponent<Image>();
		gc.sLoader = new SkillLoader[3];
		for (int i = 0; i < gc.sLoader.Length; i++) {
			SkillLoader sl = Obj("SkillLoader" + (i + 1), playUI).AddComponent<SkillLoader>();
			sl.sIcon = sl.gameObject.AddComponent<Image>();
			// The Charge child carries both an Image and a RectTransform: Program.Show reads the
			// charge from its height and readiness from the Image's alpha. The inactive Timer
			// beside it is read for its sprite and its width out of 360.
			GameObject fill = Obj("Charge" + (i + 1), sl.gameObject);
			fill.AddComponent<Image>();
			sl.backFill = fill.AddComponent<RectTransform>();
			sl.uiDisplay = Obj("Timer" + (i + 1), playUI, false);
			sl.uiIcon = sl.uiDisplay.AddComponent<Image>();
			sl.uiScale = sl.uiDisplay.AddComponent<RectTransform>();
			sl.spawnControl = spawn;
			sl.ldb = ldb;
			gc.sLoader[i] = sl;
		}

		GameObject choose = Obj("ChooseSkill", null, false);
		gc._ChooseSkill = choose;
		ChooseSkill cs = choose.AddComponent<ChooseSkill>();
		cs.sColor = new[] { Color.white, new Color(0.4f, 1f, 0.4f, 1f) };
		cs.startButton = Obj("StartButton", choose, false);
		// There are nine choices, Skill0 to Skill8, each pointing back to this ChooseSkill,
		// matching the nine skill prefabs built below.
		cs.skills = new GameObject[9];
		for (int i = 0; i < cs.skills.Length; i++) {
			cs.skills[i] = Obj("Skill" + i, choose);
			cs.skills[i].AddComponent<Image>();
			cs.skills[i].AddComponent<SkillItem>().cControl = cs;
		}

		GameObject over = Obj("GameOver", null, false);
		gc._gameover = over;
		EndGame end = over.AddComponent<EndGame>();
		end.txtScore = Label("ScoreText", over);
		end.zpa = spawn;
		end.ldb = ldb;
		end._AD = ad;

		SkillPrefabs();
	}

	/// <summary>Resources "Skills/skill0" to "skill8", in the order of the skill achievements in ACV.</summary>
	static void SkillPrefabs() {
		// Ids match the resource numbers: 0 wind, 1 teleport, 2 lightning, 3 earth, 4 mind, 5
		// fire, 6 invisible, 7 slow, 8 water.
		Kill(0, "wind", 0, false, 3);
		Skill1_Tele tele = Skill<Skill1_Tele>(1, "teleport");
		tele.myRefillTime = 4f;
		tele.sfx = Effect("TeleportFX");
		Skill2_Light light = Skill<Skill2_Light>(2, "lightning");
		light.myRefillTime = 5f;
		light.sfx = Effect("LightningFX");
		light.rdma = light.gameObject.AddComponent<randomizeArray>();
		light.gameObject.AddComponent<AudioSource>().clip = new AudioClip("thunder", 1f);
		Kill(3, "earth", 1, true, 5);
		Skill4_Mind mind = Skill<Skill4_Mind>(4, "mind");
		mind.myRefillTime = 6f;
		mind.gameObject.AddComponent<AudioSource>().clip = new AudioClip("thriller", 4f);
		Kill(5, "fire", 2, false, 5);
		Skill<Skill_invi>(6, "invisible").myRefillTime = 8f;
		Skill7_Slow slow = Skill<Skill7_Slow>(7, "slow");
		slow.myRefillTime = 4f;
		slow.sfx = Effect("SlowFX");
		Skill8_control trap = Skill<Skill8_control>(8, "water");
		trap.myRefillTime = 8f;
		// The water is an inactive child of skill8 at z = -4 with a trigger box. A zombie's
		// collider overlaps it when within 7.4 on x, 2 on y and 0.9 on z.
		trap.myWater = Obj("Water", trap.gameObject, false);
		trap.myWater.transform.position = new Vector3(0f, 0f, -4f);
		Collider water = trap.myWater.AddComponent<Collider>();
		water.isTrigger = true;
		water.size = new Vector3(14f, 2f, 1f);
		trap.myWater.AddComponent<Skill8_Water>();
		// Host.Find sees only live objects, so this must run while the skill objects are still
		// active in the scene; Resource then takes each one out together with its children. The
		// lowercase names do not clash with the ChooseSkill items, because name matching is
		// case-sensitive.
		for (int i = 0; i < 9; i++) Host.Resource("Skills/skill" + i, Host.Find("skill" + i));
	}

	/// <summary>
	/// Every skill type needs a public field named myIcon, or GetField gives null and SetValue
	/// throws. The icon is a sprite named after the skill, such as teleportIcon.
	/// </summary>
	static T Skill<T>(int id, string name) where T : MonoBehaviour, new() {
		GameObject g = Obj("skill" + id);
		T skill = g.AddComponent<T>();
		typeof(T).GetField("myIcon").SetValue(skill, new Sprite(name + "Icon"));
		return skill;
	}

	/// <summary>
	/// For a Skill_Kill, the refill is 8 seconds when it kills all and 5 otherwise, and its effect
	/// is named after the skill, such as windFX.
	/// </summary>
	static void Kill(int id, string name, int achiID, bool killAll, int zAmount) {
		Skill_Kill k = Skill<Skill_Kill>(id, name);
		k.myRefillTime = killAll ? 8f : 5f;
		k.sfx = Effect(name + "FX");
		k.rdma = k.gameObject.AddComponent<randomizeArray>();
		k.achiID = achiID;
		k.killAll = killAll;
		k.zAmount = zAmount;
	}
}
