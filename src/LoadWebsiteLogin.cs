/*
 * Fetches the server's version string at Start and shows a download prompt in this object's
 * GUIText only when the reply differs; clicking opens the login page unless
 * GameManager.opt_gameoptions is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class LoadWebsiteLogin : MonoBehaviour

{
	
	public IEnumerator Start(){
		WWW w = new WWW("http://arcade-portal.example/checkversion.asp?game=2");
		// Yielding the request suspends Start until the download finishes or fails.
		yield return w;
		if (w.error != null) {
			guiText.text = "";
		} else {
			if( w.data.ToString() == GameManager.version.ToString() || w.data.ToString() == "N/A" ){
				guiText.text = "";
			} else { 
				guiText.text = "New version available - Click here to download";
			}
		}
	}
	
	public void OnMouseDown(){
		if( GameManager.opt_gameoptions == false ){
			Application.OpenURL("http://arcade-portal.example/login.aspx");
		}
	}
}
