/*
 * Starts a game from a menu button: the object's name picks the game mode, shared GameManager
 * state is reset, the versionGUI fade-out runs to completion, and a day or night scene is loaded
 * by GameManager.env_choice. setVariables must run before the mode branches, because it zeroes
 * gameTimer, which the timed modes then set. Clicks are ignored while GameManager.opt_gameoptions
 * is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Start_Button : MonoBehaviour

{
	/// <summary>
	/// Looked up by name in Start; OnMouseUp needs it to exist and carry a versionGUI component
	/// before the fade can run.
	/// </summary>
	private GameObject versionG;
	public void Start(){
		versionG = GameObject.Find("versionGUI");
	}
	
	public IEnumerator OnMouseUp(){
		if( GameManager.opt_gameoptions == false ){
			// In demo builds the three challenge buttons named here do nothing: no reset, no sound
			// and no scene change.
			if( GameManager.DEMO && (name == "menu_challenge_speed" || name == "menu_challenge_bubblebonus" || name == "menu_challenge_bonus") ){
				//DO NOTHING - DEMO USERS
			} else {
				setVariables();
				GameManager.instance.playMenuSound("Start");
				// Each branch matches one button name. A name matching none keeps the previous
				// GameManager.gameMode, and gameTimer stays at the zero that setVariables left.
				if(name == "menu_crazy")
				{
					GameManager.gameMode = "crazy";
					GameManager.gameTimer = 0f;
				}
				if(name == "menu_challenge_bubblebonus")
				{
					GameManager.gameMode = "1to21";
					GameManager.gameTimer = 0f;
				}
				if(name == "menu_challenge_trick")
				{
					GameManager.gameMode = "Trick";
					GameManager.gameTimer = 0f;
				}
				if(name == "menu_challenge_speed")
				{
					GameManager.gameMode = "speed";
					GameManager.gameTimer = 0f;
				}
				if(name == "menu_challenge_bonus")
				{
					GameManager.gameMode = "bonus";
					GameManager.gameTimer = 0f;
				}
				// Timed modes store the limit in both gameTime and gameTimer, so the 120 button
				// starts with gameTimer at 120 instead of the zero the other modes use.
				if(name == "menu_timed_60")
				{
					GameManager.gameMode = "timed";
					GameManager.gameTime = 60;
					GameManager.gameTimer = 60;
				}
				if(name == "menu_timed_120")
				{
					GameManager.gameMode = "timed";
					GameManager.gameTime = 120;
					GameManager.gameTimer = 120;
				}
				if(name == "menu_timed_180")
				{
					GameManager.gameMode = "timed";
					GameManager.gameTime = 180;
					GameManager.gameTimer = 180;
				}
				if(name == "menu_timed_360")
				{
					GameManager.gameMode = "timed";
					GameManager.gameTime = 360;
					GameManager.gameTimer = 360;
				}
				// Demo builds always start with environment 1 and car 1, whatever was chosen.
				if( GameManager.DEMO == true ){
					GameManager.env_choice= 1;
					GameManager.car_choice = 1;					
				}
					// Set only after setVariables, which cleared it to false.
					GameManager.gameRunning = true;
					// Waiting on the coroutine lets the fade-out finish before the scene loads.
					yield return StartCoroutine(versionG.GetComponent<versionGUI>().doFader("OUT"));
				// A value of 0 selects the day scenes; any other value selects the _Night variant
				// of the same level number. For example, env_choice 3 with opt_nighttime 1 loads
				// _Level3_Night. Only env_choice values 1 to 11 have a scene here.
				switch( GameManager.opt_nighttime ){
					case 0:
					switch( GameManager.env_choice ){
						case 1: Application.LoadLevel("_Level1"); break;
						case 2: Application.LoadLevel("_Level2"); break;
						case 3: Application.LoadLevel("_Level3"); break;
						case 4: Application.LoadLevel("_Level4"); break;
						case 5: Application.LoadLevel("_Level5"); break;
						case 6: Application.LoadLevel("_Level6"); break;
						case 7: Application.LoadLevel("_Level7"); break;
						case 8: Application.LoadLevel("_Level8"); break;
						case 9: Application.LoadLevel("_Level9"); break;
						case 10: Application.LoadLevel("_Level10"); break;
						case 11: Application.LoadLevel("_Level11"); break;
					}
			
				break;
				default:
					switch( GameManager.env_choice ){
						case 1: Application.LoadLevel("_Level1_Night"); break;
						case 2: Application.LoadLevel("_Level2_Night"); break;
						case 3: Application.LoadLevel("_Level3_Night"); break;
						case 4: Application.LoadLevel("_Level4_Night"); break;
						case 5: Application.LoadLevel("_Level5_Night"); break;
						case 6: Application.LoadLevel("_Level6_Night"); break;
						case 7: Application.LoadLevel("_Level7_Night"); break;
						case 8: Application.LoadLevel("_Level8_Night"); break;
						case 9: Application.LoadLevel("_Level9_Night"); break;
						case 10: Application.LoadLevel("_Level10_Night"); break;
						case 11: Application.LoadLevel("_Level11_Night"); break;
					}
			
				break;
				}
			
		
			}
		}
	}	
	
	/// <summary>
	/// Returns every per-run counter and flag to its starting value. Most go to zero or false, but
	/// countdowntogo starts at 3, nitro at 1 and nitroTime at 50.
	/// </summary>
	public void setVariables(){
		GameManager.rotScore = 0;
		GameManager.bonScore = 0;
		GameManager.bon100 = 0;
		GameManager.bon500 = 0;
		GameManager.bon5000 = 0;
		GameManager.bubbleScore = 0;
		GameManager.bubbleCount = 0;
		GameManager.hangTime = 0;
		GameManager.oneWheel = 0;
		GameManager.twoWheel = 0;
		GameManager.Wheelie = 0;
		GameManager.gameTimer = 0;
		GameManager.superSpin = 0;
		GameManager.speedScore = 0;
		GameManager.pausing = false;
		GameManager.colliding = false;
		GameManager.jumping = false;
		GameManager.resetting = false;
		GameManager.teleporting = false;
		GameManager.teleportingCam = false;
		GameManager.mirroring = false;
		GameManager.wheelsoff = 0;
		GameManager.countdowntogo = 3;
		GameManager.gameRunning = false;
		GameManager.speedoRPM = 0f;
		GameManager.camcolliding = 0;
		GameManager.nitro = 1;
		GameManager.nitroTime = 50;
		GameManager.nitroEnabled = false;
		GameManager.mirrorEnabled = false;
		GameManager.superjumpEnabled = false;
		GameManager.gravityEnabled = false;
		GameManager.teleportEnabled = false;
		GameManager.sliderEnabled = false;
		GameManager.can_start = false;
		GameManager.flying = false;
		GameManager.hardtoreach = false;
		GameManager.hardtoreach_num = 0;
		GameManager.num_bonuses = 0;
		GameManager.scores_saved = false;
		
		// Only the vertical gravity is reset to -9.81; x and z keep whatever Physics.gravity held,
		// since the modified copy is written back whole.
		Vector3 newGravity = Physics.gravity;
		newGravity.y = -9.81f;
		
		Physics.gravity = newGravity;
		GameManager.camcolliding = 0;
	}

}
