using UnityEngine;
using System.Collections;

[System.Serializable]
public class menu_Timed_Change_In : MonoBehaviour
{
	public Transform menuTimed;
	public Transform menuMain;

	public void OnMouseUp ()
	{
		if (!(GameManager.opt_gameoptions) && !(GameManager.flying)) {
			StartCoroutine(fly_back());
		}
	}

	public IEnumerator fly_back ()
	{
		GameManager.flying = true;
		GameManager.instance.playMenuSound("Swoosh");
		while (this.menuTimed.localPosition.x > -1f) {
			Vector3 position = this.menuTimed.localPosition;
			position.x = Mathf.Lerp(position.x, -3f, Time.deltaTime * 2);
			this.menuTimed.localPosition = position;
			yield return null;
		}
		{
			Vector3 position = this.menuTimed.localPosition;
			position.x = -1f;
			this.menuTimed.localPosition = position;
		}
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
		GameManager.instance.playMenuSound("Smack");
		GameManager.flying = false;
	}
}
