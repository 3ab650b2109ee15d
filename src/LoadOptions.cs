using UnityEngine;

[System.Serializable]
public class LoadOptions : MonoBehaviour

{
	public void OnMouseUp(){
		// Clicks are ignored while the options panel is open.
		if( GameManager.opt_gameoptions == false ){
			GameManager.instance.playMenuSound("Normal");
			GameManager.opt_gameoptions = true;
		}
	}
}
