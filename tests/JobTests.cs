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

	[Fact]
	public void RateOpensTheStorePage () {
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		Play ("tap BtnRate");
		Console.SetOut (console);
		Assert.Contains ("https://play.google.com/store", output.ToString ());
	}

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
		Play ("tap BtnQuit", "wait 0.1", "tap BtnNo");
		Assert.Null (Find ("PopupExit"));
		Play ("key escape", "wait 0.1");
		Assert.NotNull (Find ("PopupExit"));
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
		Assert.Equal (Enumerable.Range (1, 30).Select (i => i.ToString ()), levels.Cast<Transform> ().Select (t => t.name));
		Assert.Equal ("4", levels.FindChild ("4").FindChild ("4").GetComponent<Text> ().text);
		Assert.Equal (new[] { "current-lv", "currentPlay", "current-lv", "lock" },
			new[] { "1", "2", "3", "4" }.Select (n => levels.FindChild (n).GetComponent<Image> ().sprite.name));
	}

	[Fact]
	public void AnUnlockedLevelStartsALockedOneDoesNothing () {
		PlayerPrefs.SetInt ("MaxLevel", 2);
		Play ("tap BtnPlay", "tap 3");
		Assert.Equal ("MapLevel", Engine.scene);
		Play ("tap 2");
		Assert.Equal ("Lever1", Engine.scene);
		Assert.Equal ("2", Find ("TextLevel").GetComponent<Text> ().text);
	}

	[Fact]
	public void BackAndEscapeReturnToTheMainMenu () {
		Play ("tap BtnPlay", "tap BtnBack");
		Assert.Equal ("Main Menu", Engine.scene);
		Play ("tap BtnPlay", "key escape", "wait 0.02");
		Assert.Equal ("Main Menu", Engine.scene);
	}

	[Fact]
	public void EnemiesFlyToTheirPlacesThenSwoopAndFire () {
		Level (1);
		Ship.transform.FindChild ("Gun").gameObject.SetActive (false);
		// level1.txt: "1,1,1" then "0,0,0"; columns 0.6 apart from (-1.5, 2.75), rows 0.7 apart.
		HashSet<GameObject> placed = new HashSet<GameObject> (), swooped = new HashSet<GameObject> ();
		bool fired = false;
		for (int frame = 0; frame < 1440; frame++) {
			Play ("wait 0.02");
			foreach (GameObject e in Tagged ("enemyShip")) {
				EnemyShip ship = e.GetComponent<EnemyShip> ();
				float off = (e.transform.position - new Vector3 (-1.5f + 0.6f * ship.Col, 2.75f - 0.7f * ship.Row)).magnitude;
				if (off < 0.01f) {
					placed.Add (e);
				} else if (off > 1 && placed.Contains (e)) {
					swooped.Add (e);
				}
			}
			fired |= Tagged ("DanEnemy").Length > 0;
		}
		Assert.Equal (6, placed.Count);
		Assert.Equal (new[] { 2, 2, 2, 1, 1, 1 }, placed.Select (e => e.GetComponent<EnemyShip> ().healthEnemy).OrderByDescending (h => h));
		Assert.NotEmpty (swooped);
		Assert.True (fired);
	}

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
		Assert.Equal (1, enemy.GetComponent<EnemyShip> ().healthEnemy);
		Hit (Bullets[0], at);
		Assert.True (enemy == null);
		Assert.Equal (30, PlayerControler.Ins.ScorePlayer);
		Assert.Equal ("30", Find ("TextScore").GetComponent<Text> ().text);
		Assert.Contains (Engine.ActiveObjects (), o => o.name == "Explosion(Clone)" && o.transform.position.x == at.x);
	}
}
