// The scenes. Unity's scene files are not in the project: each builder makes what the scene holds and
// gives every field and Find that its scripts read a value, objects named after the field.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using MeshSplitting.Splitables;
using MeshSplitting.Splitters;

public static class Scenes {
	/// <summary>
	/// Registration order gives each scene its index for Application.loadedLevel and
	/// LoadLevel(int): MainMenu 0, LevelSelection 1, GamePlay 2, Sniper 3, and the empty names 4 to
	/// 8.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("MainMenu", MainMenuScene);
		Engine.RegisterScene("LevelSelection", LevelSelectionScene);
		Engine.RegisterScene("GamePlay", GamePlayScene);
		Engine.RegisterScene("Sniper", SniperScene);
		// These names have no builder, so loading one clears the world (except kept objects) and
		// leaves it empty.
		foreach (string empty in new[] { "CharacterSelection", "VehicleSelection", "ModeSelection", "0_MainMenu", "1_Levels" })
			Engine.RegisterScene(empty, null);
	}

	/// <summary>
	/// Builders run while Engine.building is set, so SetActive here wakes nothing; Load wakes the
	/// active roots once the builder returns, and an inactive object waits for a script's
	/// SetActive(true).
	/// </summary>
	static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T New<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() =>
		New(name, parent, active, tag).AddComponent<T>();

	/// <summary>
	/// Names count from 1: Many("Lock", 8, ...) makes Lock1 to Lock8.
	/// </summary>
	static GameObject[] Many(string prefix, int count, GameObject parent, bool active) =>
		Enumerable.Range(1, count).Select(i => New(prefix + i, parent, active)).ToArray();

	static void Music() {
		New<AudioSource>("Music", tag: "Music").gameObject.AddComponent<BgSoundController>();
	}

	static void MainMenuScene() {
		Music();
		MainMenu menu = New<MainMenu>("Menu");
		GameObject m = menu.gameObject;
		menu.btnSound = New<AudioSource>("btnSound", m);
		menu.exitPanel = New("exitPanel", m, false);
		menu.loading = New("loading", m, false);
		menu.storePanel = New("storePanel", m, false);
		// mediKitPack is itself active but lies under the inactive storePanel, so it is not active
		// in hierarchy, and Find misses it, until storePanel is shown; missilePack stays off even
		// then.
		menu.mediKitPack = New("mediKitPack", menu.storePanel);
		menu.missilePack = New("missilePack", menu.storePanel, false);
		menu.removeAdsBtn = New("removeAdsBtn", m);
		menu.policyPanelOn = true;
	}

	static void LevelSelectionScene() {
		Music();
		LevelSelection selection = New<LevelSelection>("LevelSelection");
		GameObject s = selection.gameObject;
		selection.btnSound = New<AudioSource>("btnSound", s);
		selection.locks = Many("Lock", 8, s, true);
		selection.selectionBtn = New("selectionBtn", s, false);
		selection.storeDialog = New("storeDialog", s, false);
		selection.storePanel = New("storePanel", s, false);
		selection.loading = New("loading", s, false);
		selection.loadslider = New<Slider>("loadslider", selection.loading);
	}

	static void GamePlayScene() {
		Music();
		GamePlayManager gpm = New<GamePlayManager>("GamePlayManager");
		GameObject g = gpm.gameObject;
		gpm.listener = g.AddComponent<AudioListener>();
		gpm.BtnSound = New<AudioSource>("BtnSound", g);
		gpm.mainCanvas = New("mainCanvas", g);
		gpm.playerScore = New<Text>("playerScore", g);
		gpm.healthBar = New<Slider>("healthBar", g);
		gpm.healthBar.value = 100;
		gpm.rewardText = New<Text>("rewardText", g);
		gpm.pausePanel = New("pausePanel", g, false);
		gpm.levelFailPanel = New("levelFailPanel", g, false);
		gpm.levelCompletePanel = New("levelCompletePanel", g, false);
		gpm.nextBtn = New("nextBtn", gpm.levelCompletePanel);
		gpm.confirmPanel = New("confirmPanel", g, false);
		gpm.rateUsPanel = New("rateUsPanel", g, false);
		gpm.loadingPanel = New("loadingPanel", g, false);
		// One Text, named text, is shared by all three checkpoints below.
		Text checkPointText = New<Text>("text", g);

		// DialogScript sits on an inactive root, so it gets no Awake or Start until something
		// activates it; gpm reaches it through its field.
		DialogScript dialog = New<DialogScript>("DialogScript", active: false);
		dialog.objBox = New("objBox", dialog.gameObject, false);
		dialog.objText = New<Text>("objText", dialog.objBox);
		gpm.dialogScript = dialog;
		New<RewardedVideo>("RewardedVideo");

		LevelManager lm = New<LevelManager>("LevelManager");
		// LevelManager and GamePlayManager point at each other, and both links are set before
		// either script wakes.
		lm.gpm = gpm;
		gpm.lm = lm;
		// Level1 to Level8 start inactive, while the eight start points are active.
		lm.levels = Many("Level", 8, lm.gameObject, false);
		lm.startingPoints = Many("StartPoint", 8, lm.gameObject, true);
		// Start points lie 100 apart on x, each turned 45 degrees more about y: StartPoint3 (i =
		// 2) sits at (200, 0, 0) facing 90 degrees.
		for (int i = 0; i < 8; i++) {
			lm.startingPoints[i].transform.position = new Vector3(100 * i, 0, 0);
			lm.startingPoints[i].transform.rotation = Quaternion.Euler(0, 45 * i, 0);
		}

		GameObject player = New("Player", tag: "Player");
		gpm.player = player;
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		AnimationLoader loader = player.AddComponent<AnimationLoader>();
		loader.gpm = gpm;
		loader.gorilla = New<Animation>("gorilla", player).gameObject;
		loader.runbutton = New("runbutton", g);
		// LoadPlayer gets three active children, Character1 to Character3, as objectsToRender.
		player.AddComponent<LoadPlayer>().objectsToRender = Many("Character", 3, player, true);

		GarbageTruck truck = New<GarbageTruck>("GarbageTruck");
		GameObject t = truck.gameObject;
		t.transform.position = new Vector3(0, 0, 20);
		t.AddComponent<Animator>();
		truck.gpm = gpm;
		truck.hooks = New("hooks", t);
		truck.trashCan = New("trashCan", t);
		truck.truckBody = New("truckBody", t);
		truck.garbage = New("garbage", t);
		truck.nextDestination = New("nextDestination");
		MyWayPoint walk = New<MyWayPoint>("Civilian");
		walk.gameObject.AddComponent<Animator>();
		// The waypoints are roots at z 30, 26 and 22, and the civilian starts on the last of them,
		// Waypoint3, at z 22.
		walk.waypoints = Many("Waypoint", 3, null, true).Select(w => w.transform).ToArray();
		for (int i = 0; i < 3; i++) walk.waypoints[i].position = new Vector3(0, 0, 30 - 4 * i);
		walk.transform.position = walk.waypoints[2].position;
		truck.civilian = walk.gameObject;

		// Four targets share one set-up and differ only in name and tag; each has its own inactive
		// booms and its own explosion sound.
		foreach (var (name, tag) in new[] { ("Barrel", "barrel"), ("Car", "car"), ("Container", "container"), ("Crate", "environment") }) {
			barrelHit hit = New<barrelHit>(name, tag: tag);
			hit.gameObject.AddComponent<Rigidbody>();
			hit.gameObject.AddComponent<Collider>();
			hit.gpm = gpm;
			hit.barrelBoom = New("barrelBoom", hit.gameObject, false);
			hit.carBoom = New("carBoom", hit.gameObject, false);
			hit.explode = New<AudioSource>("explode", hit.gameObject);
		}

		BearAnimator bear = New<BearAnimator>("Bear");
		// The bear stands at z 8, within its maxRange of 10 from the player, which stays at the
		// origin.
		bear.transform.position = new Vector3(0, 0, 8);
		bear.gameObject.AddComponent<NavMeshAgent>();
		bear.gameObject.AddComponent<Animator>();
		bear.gameObject.AddComponent<Rigidbody>();
		bear.gameObject.AddComponent<Collider>();
		bear.targetWolf = player;
		bear.gpm = gpm;
		bear.maxRange = 10;

		// Only CheckPoint starts active; both Finish objects share the tag Finish and start
		// inactive.
		CheckPoints[] points = {
			New<CheckPoints>("CheckPoint", tag: "checkPoint"),
			New<CheckPoints>("Finish", active: false, tag: "Finish"),
			New<CheckPoints>("Finish2", active: false, tag: "Finish")
		};
		for (int i = 0; i < 3; i++) {
			points[i].gameObject.AddComponent<Collider>();
			points[i].gpm = gpm;
			points[i].text = checkPointText;
			// Each point's nextCheckPoint is the following one, wrapping round: CheckPoint to
			// Finish, Finish to Finish2, and Finish2 back to CheckPoint.
			points[i].nextCheckPoint = points[(i + 1) % 3].gameObject;
		}

		New<ChainBreak>("Chain");

		HomingMissile missile = New<HomingMissile>("Missile");
		GameObject ms = missile.gameObject;
		// The missile starts at (0, 5, 60), and its Rigidbody is both the homingMissile field and
		// the object's body.
		ms.transform.position = new Vector3(0, 5, 60);
		missile.homingMissile = ms.AddComponent<Rigidbody>();
		ms.AddComponent<Collider>();
		missile.gpm = gpm;
		missile.missileMod = New("missileMod", ms);
		missile.SmokePrefab = New<ParticleSystem>("SmokePrefab", ms);
		missile.missileClip = new AudioClip { name = "missileClip" };
		missile.explosion = New<AudioSource>("explosion", ms, false).gameObject;

		AnimationSet pole = New<AnimationSet>("Pole", tag: "pole");
		pole.gameObject.AddComponent<Collider>();
		pole.animator = pole.gameObject.AddComponent<Animator>();

		BackLightsEffect lights = New<BackLightsEffect>("BackLights");
		lights.firstLights = Many("FirstLight", 2, lights.gameObject, true).Select(l => l.AddComponent<Light>()).ToArray();
		lights.secondLights = Many("SecondLight", 2, lights.gameObject, true).Select(l => l.AddComponent<Light>()).ToArray();

		jumpEffect jump = New<jumpEffect>("JumpOver", tag: "JumpOver");
		jump.gameObject.AddComponent<Collider>();
		jump.Particles = New("Particles", jump.gameObject, false);

		GameObject arm = New("Arm");
		arm.AddComponent<Animator>();
		// IKTarget and AimTarget are separate roots; because Arm has an Animator, its scripts are
		// sent OnAnimatorIK each frame.
		arm.AddComponent<IKHandling>().IKTarget = New("IKTarget").transform;
		AimScript aim = arm.AddComponent<AimScript>();
		aim.Target = New("AimTarget").transform;
		aim.Target.position = new Vector3(0, 1, 10);
		aim.Offset = new Vector3(0, 90, 0);
		// RightLowerArm sits under RightUpperArm under Arm, because Animator.GetBoneTransform
		// finds bones by name among Arm's descendants; the lower arm is placed at world (0, 1, 0).
		New("RightLowerArm", New("RightUpperArm", arm)).transform.position = new Vector3(0, 1, 0);

		New("Blade").AddComponent<Collider>().gameObject.AddComponent<Splitter>();
		GameObject box = New("Box");
		box.AddComponent<Collider>();
		// Corner i takes x, y and z from its bits 0, 1 and 2, each giving -0.5 or 0.5, so i = 6 is
		// (-0.5, 0.5, 0.5); the 36 indices make 12 triangles, two per face of the unit cube.
		box.AddComponent<MeshFilter>().mesh = new Mesh {
			vertices = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)).ToArray(),
			triangles = new[] { 0, 2, 6, 0, 6, 4, 1, 5, 7, 1, 7, 3, 0, 4, 5, 0, 5, 1, 2, 3, 7, 2, 7, 6, 0, 1, 3, 0, 3, 2, 4, 6, 7, 4, 7, 5 }
		};
		box.AddComponent<Splitable>();
	}

	static void SniperScene() {
		Music();
		New<AudioSource>("AudioSource");
		New("TimerBg");
		Game_Controller controller = New<Game_Controller>("Game_Controller");
		GameObject c = controller.gameObject;
		// The Sniper lists start inactive: ten LPlay, six Terrain, two HackingPoint and four
		// InfoBox objects.
		controller.LPlay = Many("LPlay", 10, c, false);
		controller.Terrain_Objects = Many("Terrain", 6, c, false);
		controller.hackingPoint = Many("HackingPoint", 2, c, false);
		controller.infoBoxes = Many("InfoBox", 4, c, false);
		controller.finalAnimation = New("finalAnimation", c, false);
		controller.UnlockMessage = New("UnlockMessage", c, false);
		// The Player is a root tagged Player, not a child of Game_Controller.
		controller.Player = New("Player", tag: "Player");

		GamePlayScript play = New<GamePlayScript>("GamePlayScript");
		GameObject p = play.gameObject;
		play.player = controller.Player;
		// The five popups are made in this order under GamePlayScript, all inactive, so index 0 is
		// PausePopup and index 4 is TimeOverPopup.
		play.popups = new[] { "PausePopup", "FailPopup", "WinPopup", "FinalWinPopup", "TimeOverPopup" }.Select(n => New(n, p, false)).ToArray();
		play.guns = Many("Gun", 2, p, true);
		foreach (GameObject gun in play.guns) gun.AddComponent<SniperScript>();
		play.crosshair = new[] { new Texture { name = "crosshair" } };
		play.convas = New("convas", p);
		play.pause = New("pause", p);
		play.map = New("map", p);
	}
}
