using UnityEngine;

/// <summary>
/// Runs a level's game: takes out what the saved options leave out and counts the bonuses,
/// runs the start countdown and the game clock, ends the game by its mode, pauses on P, and
/// holds the level's teleports (children myTeleport_0 ... myTeleport_N-1) until they are spawned.
/// </summary>
[System.Serializable]
public class gameTimer : MonoBehaviour
{
	private int levelBonuses = 0;

	public void Start()
	{
		foreach (Collider c in FindObjectsOfType(typeof(Collider)))
		{
			string n = c.name;
			bool bonus = n.IndexOf("bonus") > -1 && (n.IndexOf("100p") > -1 || n.IndexOf("500p") > -1 || n.IndexOf("5000p") > -1);
			bool powerup = n.IndexOf("bonus") > -1 && !bonus;
			bool cone = c.transform.parent != null && c.transform.parent.name == "Cone";
			if ((bonus && !GameManager.opt_gamebonus) || (powerup && !GameManager.opt_gamepowerups) || ((n == "Crate" || cone) && !GameManager.opt_gameadd))
				Destroy(cone ? c.transform.parent.gameObject : c.gameObject);
			else if (bonus)
				levelBonuses++;
		}
		GameManager.num_bonuses = levelBonuses;
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			GameManager.pausing = !GameManager.pausing;
			Time.timeScale = (GameManager.pausing ? 0f : 1f);
		}
		// ESC ends a crazy game on the high scores list; the other modes go back to the menu
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GameManager.gameMode != "crazy") GameManager.gameRunning = false;
			leave(GameManager.gameMode == "crazy" ? "_HighScores" : "_title");
			return;
		}
		if (GameManager.pausing) return;

		if (!GameManager.can_start)
		{
			GameManager.countdowntogo -= Time.deltaTime;
			if (GameManager.countdowntogo <= 0)
			{
				GameManager.countdowntogo = 0;
				GameManager.can_start = true;
			}
			return;
		}

		if (GameManager.gameMode == "timed")
		{
			GameManager.gameTimer -= Time.deltaTime;
			if (GameManager.gameTimer <= 0)
			{
				GameManager.gameTimer = 0;
				leave("_HighScores");
			}
		}
		else
		{
			GameManager.gameTimer += Time.deltaTime;
			if ((GameManager.gameMode == "1to21" && GameManager.bubbleCount >= 21)
				|| (GameManager.gameMode == "Trick" && GameManager.superSpin >= 20 && GameManager.hangTime >= 10 && GameManager.Wheelie >= 10)
				|| (GameManager.gameMode == "speed" && GameManager.speedScore >= 1000000)
				|| (GameManager.gameMode == "bonus" && levelBonuses > 0 && levelBonuses - GameManager.num_bonuses >= levelBonuses * 0.8f))
				leave("_HighScores");
		}
	}

	private void leave(string scene)
	{
		Time.timeScale = 1f;
		GameManager.pausing = false;
		Application.LoadLevel(scene);
	}

	public void spawnTeleports()
	{
		int n = 0;
		Transform t = transform.Find("myTeleport_" + n);
		while (t != null)
		{
			t.gameObject.SetActiveRecursively(true);
			n++;
			t = transform.Find("myTeleport_" + n);
		}
		GameManager.numTeleports = n;
	}
}
