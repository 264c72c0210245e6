// The three scenes and their prefabs, as the Unity editor's scene files would hold them: objects,
// components, public fields and the Buttons wired to public methods.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes are built in code. Register maps each scene name to a builder, and Engine runs that
/// builder when the scene is loaded. Every builder starts with Common and then adds its own
/// objects, prefabs and wiring.
/// </summary>
public static class Scenes {
	// Waypoints (x, y, x, y, ...), every one inside the border.
	static readonly float[][] EnemyPaths = {
		new[] { -2.5f, 4.5f, -2.5f, 0, -1, -1, -0.8f, 1.5f, -1.5f, 3.5f },
		new[] { 2.5f, 4.5f, 2.5f, 0, 1, -1, 0.8f, 1.5f, 1.5f, 3.5f },
		new[] { -2.5f, 2, -0.8f, 0, -2.5f, -1.5f, -1.5f, 3 },
		new[] { 2.5f, 2, 0.8f, 0, 2.5f, -1.5f, 1.5f, 3 },
		new[] { -1, 4.5f, -2.5f, 1, -1, -2, -1, 3 },
		new[] { -2.5f, -1, -0.8f, 2, -2.5f, 3, -1, 3.5f },
		new[] { 2.5f, -1, 0.8f, 2, 2.5f, 3, 1, 3.5f },
		new[] { -2.5f, 4, -2.5f, -3, -0.8f, -4, -0.8f, 3 },
		new[] { 2.5f, 4, 2.5f, -3, 0.8f, -4, 0.8f, 3 },
		new[] { 1, 4.5f, 2.5f, 1, 1, -2, 1, 3 },
	};
	/// <summary>
	/// Like EnemyPaths, each array holds x, y pairs and must have an even length, because Lever1
	/// reads path[i + 1] for every even i.
	/// </summary>
	static readonly float[][] BossPaths = {
		new float[] { -2, 3, -2, 1, 2, 1, 2, 3, 0, 3 },
		new float[] { 2, 2, 0, 0, -2, 2, 0, 3 },
		new[] { -2.5f, 4, -2.5f, 0, 2.5f, 0, 2.5f, 4 },
	};

	/// <summary>
	/// This must run before SceneManager.LoadScene, and the keys must match the names passed to it.
	/// </summary>
	public static void Register () {
		Engine.scenes["Main Menu"] = MainMenu;
		Engine.scenes["MapLevel"] = MapLevel;
		Engine.scenes["Lever1"] = Lever1;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to the parent; with no
	/// parent the object stays at the root. z is always 0.
	/// </summary>
	static GameObject Obj (string name, float x = 0, float y = 0, GameObject parent = null) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent?.transform);
		go.transform.localPosition = new Vector3 (x, y);
		return go;
	}

	/// <summary>
	/// Without onClick, no listener is added here.
	/// </summary>
	static Button Btn (string name, GameObject parent, Action onClick = null) {
		Button button = Obj (name, 0, 0, parent).AddComponent<Button> ();
		if (onClick != null) {
			button.onClick.AddListener (onClick);
		}
		return button;
	}

	static Text Label (string name, GameObject parent = null) {
		return Obj (name, 0, 0, parent).AddComponent<Text> ();
	}

	/// <summary>
	/// The object is returned so that a deactivated object can be assigned in the same expression
	/// that stores it.
	/// </summary>
	static GameObject Inactive (GameObject go) {
		go.SetActive (false);
		return go;
	}

	// A prefab: outside the scene until it is cloned. A size gives it a sprite and a collider.
	static GameObject Prefab (string name, string tag = "Untagged", float width = 0, float height = 0) {
		// Engine.Prefab runs last, after the components are added. It takes the object and all of
		// its children out of the scene list. A width of 0 leaves the prefab without a sprite or
		// collider, and a set size gives the sprite and the collider the same dimensions.
		GameObject go = Obj (name);
		go.tag = tag;
		if (width > 0) {
			go.AddComponent<SpriteRenderer> ().sprite = new Sprite (name, width, height);
			go.AddComponent<Collider2D> ().size = new Vector2 (width, height);
		}
		Engine.Prefab (go);
		return go;
	}

	static GameObject Falling (string name, string tag = "Untagged", float size = 0.4f) {
		GameObject go = Prefab (name, tag, size, size);
		// Each falling prefab is square, of the given size, and gets a StarDiem whose _Starroi is
		// Vector3.down.
		go.AddComponent<StarDiem> ()._Starroi = Vector3.down;
		return go;
	}

	/// <summary>
	/// Loading a scene destroys every root object, so each scene builder calls this to rebuild the
	/// camera, the sound object and the ads object.
	/// </summary>
	static void Common () {
		Obj ("Main Camera").AddComponent<Camera> ();
		GameObject sound = Obj ("ManagerSound");
		sound.AddComponent<ManagerSound> ();
		// The AudioSource sits on the same object as ManagerSound, where PlaySoundButton looks it
		// up with GetComponent.
		sound.AddComponent<AudioSource> ();
		Obj ("ManagerAds").AddComponent<ManagerAds> ();
	}

	static void MainMenu () {
		Common ();
		Obj ("Earth").AddComponent<earthxoay> ().speed = 0.5f;
		GameObject home = Obj ("HomeButton");
		HomeButton homeButton = home.AddComponent<HomeButton> ();
		homeButton.BtnPlay = Btn ("BtnPlay", home);
		homeButton.BtnRate = Btn ("BtnRate", home);
		homeButton.BtnSound = Btn ("BtnSound", home);
		homeButton.BtnSound.gameObject.AddComponent<Image> ();
		homeButton.BtnQuit = Btn ("BtnQuit", home);
		GameObject popup = Obj ("PopupExit");
		ActionBtnPopup actions = popup.AddComponent<ActionBtnPopup> ();
		actions.BtnYes = Btn ("BtnYes", popup);
		actions.BtnNo = Btn ("BtnNo", popup);
		// The popup is deactivated only after its buttons are built and assigned.
		homeButton.PopupExit = Inactive (popup);
	}

	static void MapLevel () {
		Common ();
		GameObject back = Obj ("ActionBtnMapLevel");
		back.AddComponent<ActionBtnMapLevel> ().BtnBack = Btn ("BtnBack", back);
		GameObject levels = Obj ("Levels");
		levels.AddComponent<LevelControler> ();
		// This builds 30 items in a grid of 5 columns and 6 rows.
		for (int i = 0; i < 30; i++) {
			// i / 5 is integer division, done before the multiplication. For i = 7: x = 7 % 5 − 2
			// = 0 and y = 4 − 1 × 1.5 = 2.5. For i = 29: x = 2 and y = 4 − 5 × 1.5 = −3.5.
			GameObject item = Obj ("Level", i % 5 - 2, 4 - i / 5 * 1.5f, levels);
			item.AddComponent<Image> ();
			item.AddComponent<Button> ();
			item.AddComponent<levelitem> ();
			// Each level item carries a child label named "Text".
			Label ("Text", item);
		}
	}

	static void Lever1 () {
		Common ();
		GameObject background = Obj ("Background");
		background.AddComponent<Renderer> ();
		background.AddComponent<ScrollingBackground> ();
		// This creates two holders, "PathsEnemy" and "Pathsboss", each with one "Path" child per
		// waypoint array.
		foreach ((string name, float[][] paths) in new[] { ("PathsEnemy", EnemyPaths), ("Pathsboss", BossPaths) }) {
			GameObject holder = Obj (name);
			foreach (float[] path in paths) {
				DOTweenPath tweenPath = Obj ("Path", 0, 0, holder).AddComponent<DOTweenPath> ();
				// Consecutive floats become one waypoint with z 0. For example, { -2, 3, -2, 1 }
				// gives (-2, 3) and (-2, 1).
				for (int i = 0; i < path.Length; i += 2) {
					tweenPath.wps.Add (new Vector3 (path[i], path[i + 1]));
				}
			}
		}
		Obj ("MauBoss");
		// AddComponent returns the Destroyobj, and its gameObject is the Border itself, so the
		// collider lands on the same object. The collider is centred at the origin and spans x
		// from −3.25 to 3.25 and y from −5.75 to 5.75.
		Obj ("Border").AddComponent<Destroyobj> ().gameObject.AddComponent<Collider2D> ().size = new Vector2 (6.5f, 11.5f);

		// Prefabs
		GameObject hit = Prefab ("laserGreenShot");
		// Like Explosion and ExplosionPopup, this prefab has no size, so it has no sprite and no
		// collider.
		hit.AddComponent<laserGreenShot> ();
		GameObject explosion = Prefab ("Explosion");
		explosion.AddComponent<explosions_script> ();
		explosion.AddComponent<AudioSource> ();
		GameObject popupExplosion = Prefab ("ExplosionPopup");
		popupExplosion.AddComponent<explosion_popup> ();
		List<GameObject> bullets = new List<GameObject> ();
		// This creates three player bullets with damages 1, 1 and 2. All share the tag
		// "DanPlayer", the size 0.1 × 0.3 and a speed of 8.
		foreach (int damage in new[] { 1, 1, 2 }) {
			// bullets.Count is read before Add, so the names are DanPlayer0, DanPlayer1 and
			// DanPlayer2.
			GameObject bullet = Prefab ("DanPlayer" + bullets.Count, "DanPlayer", 0.1f, 0.3f);
			DanControler danControler = bullet.AddComponent<DanControler> ();
			danControler.speed = 8;
			danControler.scoreDan = damage;
			bullets.Add (bullet);
		}
		// The rocket has its own tag, "Rocket", is slower than the bullets at speed 6, and does 2
		// damage.
		GameObject rocket = Prefab ("RocketDan", "Rocket", 0.15f, 0.4f);
		DanControler rocketControler = rocket.AddComponent<DanControler> ();
		rocketControler.speed = 6;
		rocketControler.scoreDan = 2;
		GameObject[] enemyBullets = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			enemyBullets[i] = Prefab ("DanEnemy" + i, "DanEnemy", 0.15f, 0.3f);
			DanEnemy danEnemy = enemyBullets[i].AddComponent<DanEnemy> ();
			danEnemy.ExplosionDan = hit;
			// For i = 0, 1, 2 this gives healthDanEnemy values of 0, 0 and 2.
			danEnemy.healthDanEnemy = i == 2 ? 2 : 0;
		}
		GameObject star = Falling ("StarDiem", "StarDiem", 0.3f);
		List<GameObject> items = new List<GameObject> ();
		for (int i = 0; i < 4; i++) {
			GameObject item = Prefab ("ItemDan" + i, "ItemQua", 0.4f, 0.4f);
			// The names run from ItemDan0 to ItemDan3, and each ID equals its index.
			item.AddComponent<itemDanControl> ().ID = i;
			items.Add (item);
		}
		GameObject tangRocket = Falling ("TangRocket");
		GameObject tangMau = Falling ("TangMau");
		tangMau.AddComponent<TangMau> ();
		// TangBaove is tagged "MangBaove", while TangRocket and TangMau stay "Untagged".
		GameObject tangBaove = Falling ("TangBaove", "MangBaove");
		tangBaove.AddComponent<MangBaoVe> ();
		List<GameObject> ships = new List<GameObject> ();
		for (int i = 0; i < 3; i++) {
			// This creates three ships with health 1, 2 and 3, worth 10, 20 and 30 points.
			GameObject ship = Prefab ("EnemyShip" + i, "enemyShip", 0.6f, 0.5f);
			EnemyShip enemyShip = ship.AddComponent<EnemyShip> ();
			// Every ship fires DanEnemy0, the first enemy bullet prefab.
			enemyShip.DanEnemy = enemyBullets[0];
			enemyShip.StarDiem = star;
			enemyShip.healthEnemy = i + 1;
			enemyShip.ExplosionEnemy = explosion;
			enemyShip.ScoreValue = 10 * (i + 1);
			// All three ships hold the same List object, not copies of it.
			enemyShip.itemVatPhamDan = items;
			ships.Add (ship);
		}
		// The boss uses all three enemy bullet prefabs, has the first ship as enemyboss, and is
		// worth 500.
		GameObject boss = Prefab ("Boss", "Boss_1", 1.6f, 1.2f);
		Boss_1 boss1 = boss.AddComponent<Boss_1> ();
		boss1.enemyboss = ships[0];
		boss1.DanEnemy = enemyBullets[0];
		boss1.DanEnemy1 = enemyBullets[1];
		boss1.DanEnemy2 = enemyBullets[2];
		boss1.ScoreValue = 500;
		GameObject bossBar = Obj ("ThanhMauBoss");
		Obj ("healthBarBoss", 0, 0, bossBar).AddComponent<Image> ();
		// Taking bossBar out of the scene list also takes out its child healthBarBoss, so both
		// exist only as a prefab.
		Engine.Prefab (bossBar);

		// The HUD and the popups
		GameObject hud = Obj ("HUD");
		// The HealthBar Image is later handed to healthBar through its gameObject.
		Image bar = Obj ("HealthBar", 0, 0, hud).AddComponent<Image> ();
		Text textMang = Label ("TextMang", hud), textLevel = Label ("TextLevel", hud), textScore = Label ("TextScore", hud);
		// The Pause component must exist before BtnPause is created, because pause.PauseScreen is
		// bound to that instance as the listener.
		GameObject pauseObject = Obj ("Pause");
		Pause pause = pauseObject.AddComponent<Pause> ();
		// BtnPause is parented to the HUD, not to the popup it controls.
		Btn ("BtnPause", hud, pause.PauseScreen);
		GameObject managerObject = Obj ("ManagerController");
		ManagerController manager = managerObject.AddComponent<ManagerController> ();
		// PopUpPause is not passed through Inactive here, unlike PopUpWin and PopUpLost.
		pause.popUpPause = Obj ("PopUpPause", 0, 0, pauseObject);
		pause.ShowLevel = Label ("TextShowLevel", pause.popUpPause);
		Btn ("BtnResume", pause.popUpPause, pause.btnResume);
		// The restart and map buttons on all three popups call the same two ManagerController
		// methods.
		Btn ("BtnRestartPause", pause.popUpPause, manager.btnRestartLevel);
		Btn ("BtnMapPause", pause.popUpPause, manager.btnLoadMapLever);
		GameObject popUpWin = Obj ("PopUpWin");
		popUpWin.AddComponent<PopUpWinDoMove> ();
		// PopUpWin starts at half scale.
		popUpWin.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		manager.ScorePlayer = Label ("TextScoreWin", popUpWin);
		manager.HightScore = Label ("TextHighScoreWin", popUpWin);
		Btn ("BtnNextLevel", popUpWin, manager.btnNextLevel);
		Btn ("BtnRestartWin", popUpWin, manager.btnRestartLevel);
		Btn ("BtnMapWin", popUpWin, manager.btnLoadMapLever);
		GameObject popUpLost = Obj ("PopUpLost");
		Text scoreLost = Label ("TextScoreLost", popUpLost), highScoreLost = Label ("TextHighScoreLost", popUpLost);
		Btn ("BtnRestartLost", popUpLost, manager.btnRestartLevel);
		Btn ("BtnMapLost", popUpLost, manager.btnLoadMapLever);

		manager.Paths = new List<DOTweenPath> ();
		manager.Pathsboss = new List<DOTweenPath> ();
		// The ships are copied first, and the collection initializer then appends the boss, giving
		// four entries with the boss last.
		manager.listQuaiPrefab = new List<GameObject> (ships) { boss };
		// PopUpWin is deactivated only after its labels and buttons are built.
		manager.popUpWIn = Inactive (popUpWin);
		manager.thanhmauBoss = bossBar;
		manager.explosion_win = explosion;
		manager.ExplosionDan = hit;
		// Enemies spawn from (0, 3.5). Gifts spawn from (0, 5.2), with spawnValues of 2.5 on x.
		SpawnEnemyPath spawn = Obj ("SpawnEnemyPath", 0, 3.5f).AddComponent<SpawnEnemyPath> ();
		spawn.enemy = ships[0];
		spawn.listobj = new List<GameObject> ();
		VatPhamQuaTang gifts = Obj ("VatPhamQuaTang", 0, 5.2f).AddComponent<VatPhamQuaTang> ();
		gifts.spawnValues = new Vector2 (2.5f, 0);
		gifts.Rocket = tangRocket;
		gifts.TangMau = tangMau;
		gifts.TangBaove = tangBaove;

		GameObject player = Obj ("Player", 0, -2.5f);
		player.tag = "Player";
		// The "as" cast gives null when the loaded asset is not a Sprite.
		Sprite sprite = Resources.Load ("player", typeof (Sprite)) as Sprite;
		player.AddComponent<SpriteRenderer> ().sprite = sprite;
		// The player's collider takes the sprite's bounds, so a null sprite from the line above
		// makes this line throw.
		player.AddComponent<Collider2D> ().size = sprite.bounds.size;
		PlayerControler controler = player.AddComponent<PlayerControler> ();
		// The four limit objects are root objects at y = ±5 and x = ±2.8.
		controler.top = Obj ("Top", 0, 5).transform;
		controler.bottom = Obj ("Bottom", 0, -5).transform;
		controler.left = Obj ("Left", -2.8f).transform;
		controler.right = Obj ("Right", 2.8f).transform;
		// The Gun sits 0.4 above the player and holds all three bullet prefabs.
		Obj ("Gun", 0, 0.4f, player).AddComponent<DanPlayer> ().dan = bullets;
		healthBar health = player.AddComponent<healthBar> ();
		// The Rocket and Shield children sit at the player's own position.
		health.Rocketobj = Obj ("Rocket", 0, 0, player);
		health.Rocketobj.AddComponent<DanRocket> ().rocket = rocket;
		health.Baoveobj = Obj ("Shield", 0, 0, player);
		health.Bar = bar.gameObject;
		health.mangText = textMang;
		health.level = textLevel;
		health.ScorePlayer = textScore;
		health.ScorePlayerLost = scoreLost;
		health.highScore = highScoreLost;
		health.popUpLost = Inactive (popUpLost);
		// The chained assignment gives all three fields the same Explosion prefab.
		health.ExplosionEnemy = health.ExplosionPlayer = health.ExplosionLost = explosion;
		health.ExplosionStar = health.ExplosionItem = popupExplosion;
		health.ExplosionDinhDan = hit;
	}
}
