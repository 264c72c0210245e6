using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the player afresh at "Main Menu", with no saved settings and a seeded Random.
public abstract class GameTest {
	protected GameTest () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Input.Release ();
		Random.InitState (7);
		Program.Start ();
	}

	protected static void Play (params string[] commands) {
		foreach (string command in commands) {
			Program.Command (command);
		}
	}

	// Starts level n the way the next level does: from the saved level, weapon and lives.
	protected static void Level (int n, int status = 1, int id = 2, int lives = 4) {
		PlayerPrefs.SetInt ("levelgame", n);
		PlayerPrefs.SetInt ("statusDan", status);
		PlayerPrefs.SetInt ("idDan", id);
		PlayerPrefs.SetInt ("mang", lives);
		SceneManager.LoadScene ("Lever1");
		Program.Settle ();
	}

	// Stops the enemy waves and the gifts, so that only what a test places meets the ship.
	protected static void Quiet () {
		Object.Destroy (Find ("SpawnEnemyPath"));
		Object.Destroy (Find ("VatPhamQuaTang"));
		Play ("wait 0.02");
	}

	protected static GameObject Find (string name) { return GameObject.Find (name); }
	protected static GameObject[] Tagged (string tag) { return GameObject.FindGameObjectsWithTag (tag); }
	protected static int Count (string name) { return Engine.ActiveObjects ().Count (o => o.name == name); }
	protected static GameObject Ship { get { return Find ("Player"); } }
	protected static healthBar Health { get { return healthBar.Instance; } }
	protected static List<GameObject> Ships { get { return ManagerController.Instance.listQuaiPrefab; } }
	protected static List<GameObject> Bullets { get { return Ship.transform.FindChild ("Gun").GetComponent<DanPlayer> ().dan; } }
	protected static EnemyShip ShipPrefab { get { return Ships[0].GetComponent<EnemyShip> (); } }

	// Places a clone of the prefab at the point; the next frame's triggers meet it.
	protected static GameObject Hit (GameObject prefab, Vector3 at) {
		GameObject clone = prefab.Spawn (at, Quaternion.identity);
		Play ("wait 0.02");
		return clone;
	}

	// With the waves stopped, killing one ship wins; the popup shows 1.5 s later.
	protected static void Win () {
		Ships[0].Spawn (new Vector3 (-2, 2), Quaternion.identity);
		Hit (Bullets[2], new Vector3 (-2, 2));
		Play ("wait 1.6");
	}

	// Two enemy bullets take a life, once the shield is down.
	protected static void LoseLife () {
		Play ("wait 4.1");
		Hit (ShipPrefab.DanEnemy, Ship.transform.position);
		Hit (ShipPrefab.DanEnemy, Ship.transform.position);
		Play ("wait 1.1");
	}

	// An enemy's grid place: columns 0.6 apart from (-1.5, 2.75), rows 0.7 apart.
	protected static Vector3 Slot (EnemyShip ship) { return new Vector3 (-1.5f + 0.6f * ship.Col, 2.75f - 0.7f * ship.Row); }

	protected static string Text (string name) { return Find (name).GetComponent<UnityEngine.UI.Text> ().text; }

	protected static string SpriteName (string name) {
		return Find (name).GetComponent<SpriteRenderer> ().sprite.name;
	}
}
