using UnityEngine;
using System.Collections;

[System.Serializable]
public class menu_Challenge_Change_In : MonoBehaviour
{
	public Transform menuChallenge;
	public Transform menuMain;

	public void OnMouseUp ()
	{
		// GameManager.flying blocks a second slide from starting while one is still running, and
		// no slide starts while the game options are open.
		if (!(GameManager.opt_gameoptions) && !(GameManager.flying)) {
			StartCoroutine(fly_back());
		}
	}

	public IEnumerator fly_back ()
	{
		GameManager.instance.playMenuSound("Swoosh");
		GameManager.flying = true;
		// The lerp aims at -3 but the loop stops at -1, so the panel passes the exit point in
		// finite time. Aiming exactly at -1 would only approach it.
		while (this.menuChallenge.localPosition.x > -1f) {
			Vector3 position = this.menuChallenge.localPosition;
			position.x = Mathf.Lerp(position.x, -3f, Time.deltaTime * 2);
			this.menuChallenge.localPosition = position;
			yield return null;
		}
		{
			// Snaps the panel to exactly -1 after the overshooting lerp.
			Vector3 position = this.menuChallenge.localPosition;
			position.x = -1f;
			this.menuChallenge.localPosition = position;
		}
		// Same approach for the incoming panel: it aims at 0.2 and stops at 0, then snaps to 0.
		while (this.menuMain.localPosition.x < 0f) {
			Vector3 position = this.menuMain.localPosition;
			position.x = Mathf.Lerp(position.x, 0.2f, Time.deltaTime * 12);
			this.menuMain.localPosition = position;
			yield return null;
		}
		{
			Vector3 position = this.menuMain.localPosition;
			position.x = 0f;
			this.menuMain.localPosition = position;
		}
		// flying is cleared only after both panels are in place. If this coroutine is stopped
		// early, the flag stays set and blocks all further slides.
		GameManager.instance.playMenuSound("Smack");
		GameManager.flying = false;
	}
}
