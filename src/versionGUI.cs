using UnityEngine;
using System.Collections;

/// <summary>
/// The menu's version line and fader. Start_Button and Instructions wait on doFader("OUT")
/// and load their scene themselves.
/// </summary>
[System.Serializable]
public class versionGUI : MonoBehaviour
{
	public GUISkin mySkin;	//base SKIN in inspector

	private float fader;

	public versionGUI()
	{
		fader = 1f;
	}

	public void Start()
	{
		StartCoroutine(doFader("IN"));
	}

	public IEnumerator doFader( string dir ){
		if( dir == "IN" ){
			fader = 1f;
			while( fader > 0 ){
				fader -= Time.deltaTime*2;
				yield return null;
			}
		}else if( dir == "OUT" ){
			fader = 0f;
			while( fader < 1f ){
				fader += Time.deltaTime*2;
				yield return null;
			}
		}
	}

	public void OnGUI(){
		GUI.skin = mySkin;
		GUI.Label( new Rect(Screen.width - 60, Screen.height - 25, 60, 25), "v" + GameManager.version, "labelR" );

		//  FADER  //
		if( fader > 0 ){
			Color newColor = GUI.color;
			newColor.a = fader;
			GUI.color = newColor;
			GUI.Box( new Rect(0,0,Screen.width,Screen.height), "" , "black" );
		}
	}
}
