using UnityEngine;

/// <summary>
/// Loads the player's saved best score into GameManager.highscore, 0 when none is saved.
/// </summary>
public class CheckHS
{
	public static void DoCheckHS()
	{
		GameManager.highscore = PlayerPrefs.GetInt("highscore", 0);
	}
}
