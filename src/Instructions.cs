/*
 * On click, plays the menu sound, waits for the versionGUI object's fade-out to finish, then loads
 * the instructions scene; clicks do nothing while GameManager.opt_gameoptions is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Instructions : MonoBehaviour

{
	private GameObject versionG;
	public void Start(){
		versionG = GameObject.Find("versionGUI");
	}
	

	public IEnumerator OnMouseUp(){
		if( GameManager.opt_gameoptions == false ){
			GameManager.instance.playMenuSound("Normal");
			yield return StartCoroutine(versionG.GetComponent<versionGUI>().doFader("OUT"));
			Application.LoadLevel("_Instructions");
		}
	}	
		
}
