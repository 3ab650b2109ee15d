using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BackToMenu : MonoBehaviour

{
	public GUISkin mySkin;	//base SKIN in inspector
	
	private float fader;
	private bool okToClick;
	/// <summary>
	/// Starts fully black so the scene fades in from black instead of flashing on the first frame.
	/// </summary>
	public BackToMenu()
	{
		fader = 1f;
		okToClick = true;
	}
	public void Start()
	{
		StartCoroutine(doFader("IN"));
	}
	
	/// <summary>
	/// Fades over about half a second at two units per second; "OUT" then loads the title scene,
	/// and any other string does nothing.
	/// </summary>
	public IEnumerator doFader( string dir ){
		if( dir == "IN" ){
			fader = 1f;
			while( fader > 0 ){
				fader -= Time.deltaTime*2;
				yield return null; //return null = wait 1 frame
			}
		
		}else if( dir == "OUT" ){
			fader = 0f;
			while( fader < 1f ){
				fader += Time.deltaTime*2;
				yield return null;
			}
			// Runs only after the overlay is fully opaque, so the scene swap stays hidden.
			Application.LoadLevel("_title");
		}
	}	

	public void OnGUI(){
		GUI.skin = mySkin;

		//  FADER  //
		if( fader > 0 ){
			Color newColor = GUI.color;
			newColor.a = fader;
			GUI.color = newColor;		//set REFERENCE colors just to be safe
			
			// Skipped once fader reaches zero, so no invisible box sits over the screen.
			GUI.Box( new Rect(0,0,Screen.width,Screen.height), "" , "black" );		//guiSKIN must have a BOX class named "black"
		}
	}
	
		public void OnMouseUp(){
		// Latches after the first click so repeated clicks cannot start several fade-outs.
		if( okToClick ){
			okToClick = false;
			GameManager.instance.playMenuSound("Normal");
			StartCoroutine(doFader("OUT"));
		}
	}
}
