/*
 * Drives the player through each job a user sees, from the main menu's buttons through the level
 * map to play inside a level, and then reads scene names, UI text, sprite names, saved settings
 * and live objects by name or tag. Each test builds on GameTest's helpers: Level loads a level
 * from saved settings, Quiet destroys the spawner objects, and Hit places a prefab clone and runs
 * one 0.02 s frame so that its collisions take place. The engine, settings and console are static,
 * so the tests depend on the serial run that GameTest sets up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/DESIGN.md, through the scenes that the player builds.
public class JobTests : GameTest {
	[Fact]
	public void PlayOpensTheLevelMap () {
		Play ("tap BtnPlay");
		Assert.Equal ("MapLevel", Engine.scene);
	}

	/// <summary>
	/// The stub's Application.OpenURL only logs "Opened " and the address to Console.Out, so the
	/// tap is wrapped in a redirect that is undone before the captured text is checked.
	/// </summary>
	[Fact]
	public void RateOpensTheStorePage () {
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		Play ("tap BtnRate");
		Console.SetOut (console);
		Assert.Contains ("https://play.google.com/store", output.ToString ());
	}

	/// <summary>
	/// The second tap is made on a freshly loaded main menu, after a trip to the map and back, and
	/// it must bring the volume back to 1, leave the listener unpaused and show the sound-on icon.
	/// </summary>
	[Fact]
	public void SoundMutesAndUnmutesWithItsIcon () {
		Play ("tap BtnSound");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("sound-off", Find ("BtnSound").GetComponent<Image> ().sprite.name);
		Play ("tap BtnPlay", "tap BtnBack", "tap BtnSound");
		Assert.Equal (1, AudioListener.volume);
		Assert.False (AudioListener.pause);
		Assert.Equal ("sound-on", Find ("BtnSound").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void QuitAndEscapeShowTheExitPopup () {
		bool quit = false;
		Action onQuit = () => quit = true;
		// In the stub input a key-down lasts only one frame, so a wait follows the escape key;
		// BtnNo must close the popup, and escape must open it again.
		Play ("tap BtnQuit", "wait 0.1", "tap BtnNo");
		Assert.Null (Find ("PopupExit"));
		Play ("key escape", "wait 0.1");
		Assert.NotNull (Find ("PopupExit"));
		// Application.quitting is static, so the handler is attached only around the Yes tap and
		// detached afterwards, which keeps it out of later tests; the stub's Quit raises this
		// event after logging.
		Application.quitting += onQuit;
		Play ("tap BtnYes");
		Application.quitting -= onQuit;
		Assert.True (quit);
	}

	[Fact]
	public void MapShowsLockedPlayedAndOpenLevels () {
		PlayerPrefs.SetInt ("MaxLevel", 3);
		PlayerPrefs.SetInt ("levelgame", 2);
		Play ("tap BtnPlay");
		Transform levels = Find ("Levels").transform;
		// The map's children must be named "1" to "30" in order; the stub's Transform enumerates a
		// copy of its children list, so that order is the order in which they were added.
		Assert.Equal (Enumerable.Range (1, 30).Select (i => i.ToString ()), levels.Cast<Transform> ().Select (t => t.name));
		Assert.Equal ("4", levels.FindChild ("4").FindChild ("4").GetComponent<Text> ().text);
		// With MaxLevel 3 and saved level 2, levels 1 and 3 count as reached ("current-lv"), level
		// 2 is the saved one ("currentPlay"), and level 4 lies past MaxLevel ("lock").
		Assert.Equal (new[] { "current-lv", "currentPlay", "current-lv", "lock" },
			new[] { "1", "2", "3", "4" }.Select (n => levels.FindChild (n).GetComponent<Image> ().sprite.name));
	}

	/// <summary>
	/// MaxLevel 2 leaves level 3 locked, so tapping it keeps the map; level 2 is open and loads
	/// Lever1, the one scene that every level uses, whose TextLevel shows the chosen number.
	/// </summary>
	[Fact]
	public void AnUnlockedLevelStartsALockedOneDoesNothing () {
		PlayerPrefs.SetInt ("MaxLevel", 2);
		Play ("tap BtnPlay", "tap 3");
		Assert.Equal ("MapLevel", Engine.scene);
		Play ("tap 2");
		Assert.Equal ("Lever1", Engine.scene);
		Assert.Equal ("2", Text ("TextLevel"));
	}

	[Fact]
	public void BackAndEscapeReturnToTheMainMenu () {
		Play ("tap BtnPlay", "tap BtnBack");
		Assert.Equal ("Main Menu", Engine.scene);
		// In the stubs a key-down lasts one frame and a scene load takes effect at the end of a
		// frame, so one 0.02 s frame runs before the scene is checked.
		Play ("tap BtnPlay", "key escape", "wait 0.02");
		Assert.Equal ("Main Menu", Engine.scene);
	}

	[Fact]
	public void EnemiesFlyToTheirPlacesThenSwoopAndFire () {
		Level (1);
		// With the gun off, nothing shoots the enemies, so all six of level 1 stay alive through
		// 1440 frames of 0.02 s, 28.8 s in all.
		Ship.transform.FindChild ("Gun").gameObject.SetActive (false);
		// level1.txt: "1,1,1" then "0,0,0".
		HashSet<GameObject> placed = new HashSet<GameObject> (), swooped = new HashSet<GameObject> ();
		bool fired = false;
		for (int frame = 0; frame < 1440; frame++) {
			Play ("wait 0.02");
			foreach (GameObject e in Tagged ("enemyShip")) {
				EnemyShip ship = e.GetComponent<EnemyShip> ();
				// An enemy counts as placed once it is within 0.01 of its slot, and as swooping
				// only if it later strays more than 1 from that slot; for Col 2, Row 1 the slot is
				// (-0.3, 2.05).
				float off = (e.transform.position - Slot (ship)).magnitude;
				if (off < 0.01f) {
					placed.Add (e);
				} else if (off > 1 && placed.Contains (e)) {
					swooped.Add (e);
				}
			}
			fired |= Tagged ("DanEnemy").Length > 0;
		}
		Assert.Equal (6, placed.Count);
		// Layout value 1 gives an enemy with 2 health and value 0 one with 1, so the rows "1,1,1"
		// and "0,0,0" give 2,2,2,1,1,1 once sorted.
		Assert.Equal (new[] { 2, 2, 2, 1, 1, 1 }, placed.Select (e => e.GetComponent<EnemyShip> ().healthEnemy).OrderByDescending (h => h));
		Assert.NotEmpty (swooped);
		Assert.True (fired);
	}

	/// <summary>
	/// Through the stub camera, (720, 640) maps to (2.8125, 0) and (0, 0) to (-2.8125, -5), so the
	/// ship stopping at 2.5 and at (-2.5, -3.9) shows that it is held inside those bounds; after
	/// release, one frame brings back the upright sprite.
	/// </summary>
	[Fact]
	public void TheShipFollowsTheTouchInsideTheBoundsAndLeans () {
		Level (1);
		Play ("touch 720 640", "wait 0.5");
		Assert.Equal (2.5f, Ship.transform.position.x, 2);
		Assert.Equal (0f, Ship.transform.position.y, 2);
		Assert.Equal ("rightPlayer", SpriteName ("Player"));
		Play ("touch 0 0", "wait 0.5");
		Assert.Equal (-2.5f, Ship.transform.position.x, 2);
		Assert.Equal (-3.9f, Ship.transform.position.y, 2);
		Assert.Equal ("leftPlayer", SpriteName ("Player"));
		Play ("release", "wait 0.02");
		Assert.Equal ("player", SpriteName ("Player"));
	}

	/// <summary>
	/// Each Level call reloads the scene from saved settings, and the count taken right after it
	/// must show one type-2 bullet for each weapon level.
	/// </summary>
	[Fact]
	public void TheShipFiresOneToFourBulletsByWeaponLevelAndType () {
		for (int status = 1; status <= 4; status++) {
			Level (1, status);
			Assert.Equal (status, Count ("DanPlayer2(Clone)"));
		}
		// Type 2 flies straight ahead, type 0 fans out.
		Assert.All (Tagged ("DanPlayer"), b => Assert.Equal (Quaternion.identity, b.transform.rotation));
		Level (1, 4, 0);
		Assert.All (Tagged ("DanPlayer"), b => Assert.NotEqual (Quaternion.identity, b.transform.rotation));
	}

	[Fact]
	public void BulletsHurtByTheirOwnDamageAndADeadEnemyScores () {
		Level (1);
		Quiet ();
		Vector3 at = new Vector3 (-2, 2);
		GameObject enemy = Ships[2].Spawn (at, Quaternion.identity);
		Bullets[2].Spawn (at, Quaternion.identity);
		Bullets[0].Spawn (new Vector3 (2, -4), Quaternion.identity);
		Play ("wait 0.02");
		// One type-2 bullet leaves this enemy at 1 health.
		Assert.Equal (1, enemy.GetComponent<EnemyShip> ().healthEnemy);
		// Two bullets meet it in one frame: it dies and scores once.
		Bullets[0].Spawn (at, Quaternion.identity);
		Hit (Bullets[0], at);
		// This uses the stub's == operator, under which a destroyed object equals null.
		Assert.True (enemy == null);
		Assert.Equal (30, PlayerControler.Ins.ScorePlayer);
		Assert.Equal ("30", Text ("TextScore"));
		// The explosion clone must appear at the enemy's x, which is -2.
		Assert.Contains (Engine.ActiveObjects (), o => o.name == "Explosion(Clone)" && o.transform.position.x == at.x);
	}
}

/// <summary>
/// Covers play inside a level: pickups, lives and the lost popup, the win and its saved progress,
/// the next level, pause, the boss, enemy bullets and timed effects.
/// </summary>
public class LevelJobTests : GameTest {
	[Fact]
	public void PickupsChangeTheWeaponScoreFireRocketsRefillAndShield () {
		Level (1);
		// The gift spawner's component is taken before Quiet destroys its object, because its
		// refill, shield and rocket prefabs are placed by hand later.
		VatPhamQuaTang gifts = Find ("VatPhamQuaTang").GetComponent<VatPhamQuaTang> ();
		Quiet ();
		Vector3 at = Ship.transform.position;
		Hit (ShipPrefab.itemVatPhamDan[0], at);
		// From the default of type 2 at level 1, one type-0 pickup switches the type and keeps
		// level 1; two more pickups bring level 3 and keep type 0.
		Assert.Equal ((0, 1), (PlayerControler.Ins.id, PlayerControler.Ins.status));
		Hit (ShipPrefab.itemVatPhamDan[0], at);
		Hit (ShipPrefab.itemVatPhamDan[3], at);
		Assert.Equal ((0, 3), (PlayerControler.Ins.id, PlayerControler.Ins.status));
		Hit (ShipPrefab.StarDiem, at);
		Assert.Equal ("5", Text ("TextScore"));
		// The 4.1 s wait outlasts the starting shield, so the enemy bullet does damage and the
		// refill has something to restore.
		Play ("wait 4.1");
		Hit (ShipPrefab.DanEnemy, at);
		Hit (gifts.TangMau, at);
		Assert.Equal (1, Find ("HealthBar").GetComponent<UnityEngine.UI.Image> ().fillAmount);
		Assert.Equal (100, ManagerController.Instance.cur_Health);
		Hit (gifts.TangBaove, at);
		Assert.True (Health.statusBaoVe && Health.Baoveobj.activeSelf);
		// The picked-up shield is gone after 4.1 s; the rocket pickup gives six rockets within a
		// second and turns its object off again by 8.1 s.
		Play ("wait 4.1");
		Assert.False (Health.statusBaoVe || Health.Baoveobj.activeSelf);
		Hit (gifts.Rocket, at);
		Play ("wait 1");
		Assert.Equal (6, Tagged ("Rocket").Length);
		Play ("wait 7.1");
		Assert.False (Health.Rocketobj.activeSelf);
	}

	[Fact]
	public void BulletsAndCrashesCostLivesUntilTheLostPopup () {
		PlayerPrefs.SetInt ("HighScore", 77);
		Level (1, lives: 2);
		Quiet ();
		Play ("wait 4.1");
		// With the starting shield gone, one enemy bullet halves the bar and a second destroys the
		// ship, so Find no longer sees it.
		Hit (ShipPrefab.DanEnemy, Ship.transform.position);
		Assert.Equal (0.5f, Find ("HealthBar").GetComponent<UnityEngine.UI.Image> ().fillAmount);
		Hit (ShipPrefab.DanEnemy, Ship.transform.position);
		Assert.Null (Ship);
		Assert.Equal ("1", Text ("TextMang"));
		Play ("wait 1.1");
		// After 1.1 s a new ship stands at (0, -2.5) with its shield up; 4 s later the shield is
		// down, and crashing into an enemy costs the last life.
		Assert.Equal (new Vector3 (0, -2.5f), Ship.transform.position);
		Assert.True (Health.statusBaoVe && Health.Baoveobj.activeSelf);
		Play ("wait 4");
		Hit (Ships[0], Ship.transform.position);
		Assert.Null (Ship);
		Assert.Equal ("0", Text ("TextMang"));
		// The lost popup shows this run's score of 0 next to the saved high score of 77, which
		// stays as it was.
		Assert.Equal ("0", Text ("TextScoreLost"));
		Assert.Equal ("77", Text ("TextHighScoreLost"));
	}

	[Fact]
	public void KillingEveryEnemyWins () {
		Level (1);
		Play ("wait 2.5");
		// After 2.5 s, for up to 10 frames, a type-2 bullet is placed on each live enemy until
		// none is left.
		for (int frame = 0; frame < 10 && Tagged ("enemyShip").Length > 0; frame++) {
			foreach (GameObject enemy in Tagged ("enemyShip")) {
				Bullets[2].Spawn (enemy.transform.position, Quaternion.identity);
			}
			Play ("wait 0.02");
		}
		// The win popup appears only 1.5 s after the last kill; with no saved high score, the
		// run's score is also the high score that is shown.
		Assert.Null (Find ("PopUpWin"));
		Play ("wait 1.6");
		Assert.NotNull (Find ("PopUpWin"));
		Assert.Equal (2, PlayerPrefs.GetInt ("MaxLevel"));
		string score = PlayerControler.Ins.ScorePlayer.ToString ();
		Assert.True (PlayerControler.Ins.ScorePlayer >= 90);
		Assert.Equal (score, Text ("TextScoreWin"));
		Assert.Equal (score, Text ("TextHighScoreWin"));
	}

	/// <summary>
	/// Level 1 starts at type 0, weapon level 1 and three lives; after three pickups and one lost
	/// life, the next level must carry on at level 2 with weapon level 2, type 1 and two lives.
	/// Restarting a won level keeps level 2 but resets to weapon level 1, type 2 and four lives,
	/// and the lost popup's map button saves those same defaults.
	/// </summary>
	[Fact]
	public void NextLevelKeepsTheWeaponAndLivesRestartAndMapResetThem () {
		Level (1, 1, 0, 3);
		Quiet ();
		Hit (ShipPrefab.itemVatPhamDan[3], Ship.transform.position);
		Hit (ShipPrefab.itemVatPhamDan[3], Ship.transform.position);
		Hit (ShipPrefab.itemVatPhamDan[1], Ship.transform.position);
		LoseLife ();
		Win ();
		Play ("tap BtnNextLevel");
		Assert.Equal ((2, 2, 1, 2), (PlayerPrefs.GetInt ("levelgame"), PlayerControler.Ins.status, PlayerControler.Ins.id, Health.mang));
		Quiet ();
		Win ();
		Play ("tap BtnRestartWin");
		Assert.Equal ((2, 1, 2, 4), (PlayerPrefs.GetInt ("levelgame"), PlayerControler.Ins.status, PlayerControler.Ins.id, Health.mang));
		Quiet ();
		LoseLife ();
		LoseLife ();
		LoseLife ();
		LoseLife ();
		Assert.NotNull (Find ("PopUpLost"));
		Play ("tap BtnMapLost");
		Assert.Equal ("MapLevel", Engine.scene);
		Assert.Equal ((1, 2, 4), (PlayerPrefs.GetInt ("statusDan"), PlayerPrefs.GetInt ("idDan"), PlayerPrefs.GetInt ("mang")));
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheLevel () {
		Level (3);
		Play ("wait 1", "tap BtnPause");
		// The enemy's position is sampled after the pause and must stay the same through the next
		// second, while Time.timeScale is 0.
		Vector3 enemy = Tagged ("enemyShip")[0].transform.position;
		Play ("wait 1");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("Level: 3", Text ("TextShowLevel"));
		Assert.Equal (enemy, Tagged ("enemyShip")[0].transform.position);
		Play ("tap BtnResume");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("PopUpPause"));
		// Escape pauses the game just as the pause button does.
		Play ("key escape", "wait 0.02");
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("PopUpPause"));
	}

	[Fact]
	public void TheBossFliesFiresLaunchesFiveEscortsAndItsDeathWins () {
		Level (8, lives: 99);
		// With 99 lives the boss's bullets can't end the run, and with the gun off only the
		// bullets placed here can hurt the boss.
		Ship.transform.FindChild ("Gun").gameObject.SetActive (false);
		GameObject boss = Tagged ("Boss_1").Single ();
		Play ("wait 1.2");
		Transform bar = Find ("MauBoss").transform.Cast<Transform> ().Single ();
		// By 1.2 s the boss has fired 14 bullets and left its starting point (0, 3.5).
		Assert.Equal (14, Tagged ("DanEnemy").Length);
		Assert.NotEqual (new Vector3 (0, 3.5f), boss.transform.position);
		Play ("wait 11.3");
		Assert.Equal (5, Tagged ("enemyShip").Length);
		// By 12.5 s five escorts are out, and the boss's bar, the only child of MauBoss, sits at
		// the boss's position plus (-1, 0.7).
		Assert.True ((boss.transform.position + new Vector3 (-1, 0.7f) - bar.position).magnitude < 0.05f);
		UnityEngine.UI.Image fill = bar.FindChild ("healthBarBoss").GetComponent<UnityEngine.UI.Image> ();
		float before = fill.fillAmount;
		GameObject bullet = Bullets[2];
		bullet.Spawn (boss.transform.position, Quaternion.identity);
		Bullets[0].Spawn (new Vector3 (2, -4), Quaternion.identity);
		Play ("wait 0.02");
		// One type-2 bullet lowers the fill by 0.02, so the loop below stops once the fill is 0.03
		// or less, within its 60 hits.
		Assert.Equal (before - 0.02f, fill.fillAmount, 3);
		for (int hit = 0; hit < 60 && fill.fillAmount > 0.03f; hit++) {
			Hit (bullet, boss.transform.position);
		}
		// The last two bullets meet it in one frame: it dies and scores once.
		bullet.Spawn (boss.transform.position, Quaternion.identity);
		Hit (bullet, boss.transform.position);
		Assert.True (boss == null);
		Assert.Equal (0, fill.fillAmount);
		Play ("wait 1.6");
		Assert.NotNull (Find ("PopUpWin"));
		Assert.Equal (500, PlayerControler.Ins.ScorePlayer);
	}

	[Fact]
	public void EnemyBulletsAreShotDownRocketedAndBlownUpAtTheWin () {
		Level (1);
		Quiet ();
		Vector3 at = new Vector3 (-2, 2);
		// The boss prefab's strong bullet survives two type-0 bullets and falls to the third,
		// while a single rocket removes a new one.
		GameObject strong = Ships[3].GetComponent<Boss_1> ().DanEnemy2.Spawn (at, Quaternion.identity);
		Hit (Bullets[0], strong.transform.position);
		Hit (Bullets[0], strong.transform.position);
		Assert.True (strong != null);
		Hit (Bullets[0], strong.transform.position);
		Assert.True (strong == null);
		GameObject rocket = Ship.transform.FindChild ("Rocket").GetComponent<DanRocket> ().rocket;
		strong = Ships[3].GetComponent<Boss_1> ().DanEnemy2.Spawn (at, Quaternion.identity);
		Hit (rocket, at);
		Assert.True (strong == null);
		ShipPrefab.DanEnemy.Spawn (new Vector3 (2, 4), Quaternion.identity);
		ShipPrefab.DanEnemy.Spawn (new Vector3 (-2, 4), Quaternion.identity);
		Win ();
		Play ("wait 0.02");
		// One frame after the win popup, the two plain enemy bullets are gone and at least two
		// laserGreenShot clones exist.
		Assert.Empty (Tagged ("DanEnemy"));
		Assert.True (Count ("laserGreenShot(Clone)") >= 2);
	}

	[Fact]
	public void SceneryMovesAndEffectsGoInTime () {
		float angle = Find ("Earth").transform.localEulerAngles.z;
		Play ("wait 1");
		// In 1 s the Earth turns back 30 degrees, which reads as 330 forward modulo 360: from 10
		// it reads 340.
		Assert.Equal ((angle + 330) % 360, Find ("Earth").transform.localEulerAngles.z, 1);
		Level (1);
		Quiet ();
		// The background's texture offset in y runs at half the game clock.
		Assert.Equal (Time.time * 0.5f, Find ("Background").GetComponent<Renderer> ().material.mainTextureOffset.y);
		GameObject explosion = ShipPrefab.ExplosionEnemy.Spawn (new Vector3 (2, 0), Quaternion.identity);
		// The explosion plays its sound once and is still there at 0.9 s but gone by 1.1 s.
		Play ("wait 0.9");
		Assert.Equal (1, explosion.GetComponent<AudioSource> ().plays);
		Assert.True (explosion != null);
		Play ("wait 0.2");
		Assert.True (explosion == null);
		// A bullet at y 5.5, past the camera's top edge at 5, is gone within 0.1 s.
		GameObject bullet = Bullets[0].Spawn (new Vector3 (2, 5.5f), Quaternion.identity);
		Play ("wait 0.1");
		Assert.True (bullet == null);
		Win ();
		// Win waits 1.6 s, 0.1 s after the popup appears, so its scale is still growing and
		// reaches 1 within 0.35 s more.
		Assert.InRange (Find ("PopUpWin").transform.localScale.x, 0.5f, 0.9f);
		Play ("wait 0.35");
		Assert.Equal (1, Find ("PopUpWin").transform.localScale.x);
	}
}
