/*
 * Checks the limits that the jobs depend on: the weapon level's range, the starting shield, when
 * MaxLevel rises, when pause is refused, how layout values pick prefabs, and that swooping enemies
 * return to their own slots.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest {
	[Fact]
	public void TheWeaponLevelStaysBetweenOneAndFour () {
		// At weapon level 4, two more pickups keep it at 4; after four lost lives it reads 1, and
		// five of the nine lives are left.
		Level (1, 4, 0, 9);
		Quiet ();
		Vector3 at = Ship.transform.position;
		Hit (ShipPrefab.itemVatPhamDan[3], at);
		Hit (ShipPrefab.itemVatPhamDan[0], at);
		Assert.Equal ((0, 4), (PlayerControler.Ins.id, PlayerControler.Ins.status));
		for (int life = 0; life < 4; life++) {
			LoseLife ();
		}
		Assert.Equal (1, PlayerControler.Ins.status);
		Assert.Equal (5, Health.mang);
	}

	[Fact]
	public void TheShieldIgnoresBulletsAndShips () {
		// No wait follows the level start, so the starting shield is still up for both the bullet
		// and the crash.
		Level (1);
		Quiet ();
		Hit (ShipPrefab.DanEnemy, Ship.transform.position);
		Hit (Ships[0], Ship.transform.position);
		Assert.Equal (100, ManagerController.Instance.cur_Health);
		Assert.Equal (4, Health.mang);
		Assert.NotNull (Ship);
	}

	[Fact]
	public void OnlyAWinRaisesMaxLevel () {
		// A loss on level 3 keeps MaxLevel at 3 and a win on level 1 doesn't lower it; only
		// winning level 3 raises it to 4.
		PlayerPrefs.SetInt ("MaxLevel", 3);
		Level (3, lives: 1);
		Quiet ();
		LoseLife ();
		Assert.NotNull (Find ("PopUpLost"));
		Assert.Equal (3, PlayerPrefs.GetInt ("MaxLevel"));
		Level (1);
		Quiet ();
		Win ();
		Assert.Equal (3, PlayerPrefs.GetInt ("MaxLevel"));
		Level (3);
		Quiet ();
		Win ();
		Assert.Equal (4, PlayerPrefs.GetInt ("MaxLevel"));
	}

	[Fact]
	public void PauseIsRefusedWhileAPopupShows () {
		Level (1);
		Quiet ();
		Win ();
		Play ("tap BtnPause");
		Assert.Equal (1, Time.timeScale);
		Level (1, lives: 1);
		Quiet ();
		LoseLife ();
		Play ("key escape", "wait 0.02");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("PopUpPause"));
	}

	[Fact]
	public void LayoutValuesIndexThePrefabs () {
		// No saved level reads level 1: "1,1,1" then "0,0,0".
		Level (0);
		Assert.Equal (new[] { 1, 1, 1, 0, 0, 0 }, ManagerController.Instance.listInt.SelectMany (row => row));
		Play ("wait 0.6");
		Assert.Equal (2, Tagged ("enemyShip").Single ().GetComponent<EnemyShip> ().healthEnemy);
		Level (20);
		Assert.Equal (4, ManagerController.Instance.listInt.Count);
		Play ("wait 0.6");
		Assert.Equal ("EnemyShip2(Clone)", Tagged ("enemyShip").Single ().name);
	}

	[Fact]
	public void ASwoopingEnemyComesBackToItsOwnPlace () {
		Level (20, lives: 99);
		Ship.transform.FindChild ("Gun").gameObject.SetActive (false);
		// level20.txt: 4 rows of 5; the last spawns at 6.2 s, the swoops start at 16.2 s and 29.2 s.
		Play ("wait 15.5");
		// The first three rows die, so the swoops meet their dead entries in listobj and remove them.
		GameObject rocket = Ship.transform.FindChild ("Rocket").GetComponent<DanRocket> ().rocket;
		foreach (GameObject e in Tagged ("enemyShip").Where (e => e.GetComponent<EnemyShip> ().Row < 3)) {
			rocket.Spawn (e.transform.position, Quaternion.identity);
		}
		StringWriter errors = new StringWriter ();
		TextWriter console = Console.Error;
		// In the stub, Debug.LogError and LogException write to Console.Error, so capturing it
		// shows whether swooping over dead entries logged anything.
		Console.SetError (errors);
		Play ("wait 18");
		// Sampled while some enemies are away from their slots; 7.7 s later every live enemy must
		// be back within 0.01 of its own slot.
		int swooping = Tagged ("enemyShip").Count (e => !InPlace (e));
		Play ("wait 7.7");
		Console.SetError (console);
		Assert.True (swooping > 0);
		Assert.All (Tagged ("enemyShip"), e => Assert.True (InPlace (e)));
		Assert.Equal ("", errors.ToString ());
	}

	static bool InPlace (GameObject e) {
		return (e.transform.position - Slot (e.GetComponent<EnemyShip> ())).magnitude < 0.01f;
	}
}
