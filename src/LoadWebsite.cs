/*
 * On mouse press, plays the menu sound and opens the portal site in a browser, unless
 * GameManager.opt_gameoptions is true.
 */
using UnityEngine;

[System.Serializable]
public class LoadWebsite : MonoBehaviour

{
	public void OnMouseDown(){
		if( GameManager.opt_gameoptions == false ){
			GameManager.instance.playMenuSound("Normal");
			Application.OpenURL("http://arcade-portal.example/");
		}
	}
}
