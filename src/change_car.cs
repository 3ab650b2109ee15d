/*
 * Runs a car picker in which nine inspector-assigned textures and car objects are indexed by
 * GameManager.car_choice from 1 to 9. Start hides every car and shows the one already chosen. A
 * click on an object named car_left or car_right steps the choice with wraparound, shows the new
 * car and stores the choice in PlayerPrefs. In demo builds the notInDemo object is shown for any
 * car other than 1.
 */
using UnityEngine;

[System.Serializable]
public class change_car : MonoBehaviour

{
	
	public Texture2D car1; 	
	public Texture2D car2;
	public Texture2D car3; 	
	public Texture2D car4;
	public Texture2D car5; 	
	public Texture2D car6;
	public Texture2D car7; 	
	public Texture2D car8;
	public Texture2D car9;
	
	public GameObject carGO1; 	
	public GameObject carGO2;
	public GameObject carGO3; 	
	public GameObject carGO4;	
	public GameObject carGO5; 	
	public GameObject carGO6;
	public GameObject carGO7; 	
	public GameObject carGO8;
	public GameObject carGO9;
	
	/// <summary>
	/// GUITexture whose texture is swapped to the chosen car's picture.
	/// </summary>
	public GUITexture car_gui;
	
	/// <summary>
	/// Shown only in demo builds while a car other than 1 is chosen.
	/// </summary>
	public GameObject notInDemo;
	/// <summary>
	/// Sets up the picker from the stored choice when the scene opens, before any click.
	/// </summary>
	public void Start(){
		
		//turn off all cars
		carGO1.SetActiveRecursively(false);
		carGO2.SetActiveRecursively(false);
		carGO3.SetActiveRecursively(false);
		carGO4.SetActiveRecursively(false);
		carGO5.SetActiveRecursively(false);
		carGO6.SetActiveRecursively(false);
		carGO7.SetActiveRecursively(false);
		carGO8.SetActiveRecursively(false);
		carGO9.SetActiveRecursively(false);

		// Because all nine were hidden first, exactly one car is active afterwards; a car_choice
		// outside 1 to 9 matches no case, so every car stays hidden and the texture is unchanged.
		switch( GameManager.car_choice){
			case 1: 
				car_gui.texture = car1; 
				carGO1.SetActiveRecursively(true);
			break;
			case 2: 
				car_gui.texture = car2;
				carGO2.SetActiveRecursively(true);
			break;
			case 3: 
				car_gui.texture = car3; 
				carGO3.SetActiveRecursively(true);
			break;
			case 4: 
				car_gui.texture = car4;
				carGO4.SetActiveRecursively(true);
			break;
			case 5: 
				car_gui.texture = car5; 
				carGO5.SetActiveRecursively(true);
			break;
			case 6: 
				car_gui.texture = car6;
				carGO6.SetActiveRecursively(true);
			break;
			case 7: 
				car_gui.texture = car7; 
				carGO7.SetActiveRecursively(true);
			break;
			case 8: 
				car_gui.texture = car8;
				carGO8.SetActiveRecursively(true);
			break;
			case 9: 
				car_gui.texture = car9;
				carGO9.SetActiveRecursively(true);
			break;
			
		}
		
		// Outside demo builds the notice is always hidden; in demo builds it shows for choices 2
		// to 9.
		if( GameManager.DEMO == true ){
			if( GameManager.car_choice > 1 ){
				notInDemo.active = true;
			}else{
				notInDemo.active = false;
			} 
		} else {
			notInDemo.active = false;
		}
	}
	/// <summary>
	/// A clicked object named anything other than car_left or car_right leaves car_choice as it is,
	/// but still redraws and saves it.
	/// </summary>
	public void OnMouseUp () {
		if( GameManager.opt_gameoptions == false ){
			GameManager.instance.playMenuSound("Normal");
			if( name == "car_left" ){
				GameManager.car_choice = GameManager.car_choice - 1;
			}
			if( name == "car_right" ){
				GameManager.car_choice = GameManager.car_choice + 1;
			}
			// Wraps the choice around the nine cars: left from 1 gives 0, which becomes 9, and
			// right from 9 gives 10, which becomes 1.
			if( GameManager.car_choice < 1 ){
				GameManager.car_choice = 9;
			}
			if( GameManager.car_choice > 9 ){
				GameManager.car_choice = 1;
			}
			// Outside demo builds the notice is left as Start set it, which is hidden.
			if( GameManager.DEMO == true ){
				if( GameManager.car_choice > 1 ){
					notInDemo.active = true;
				}else{
					notInDemo.active = false;
				} 
			}
			// All cars are hidden before the chosen one is reactivated, which turns off the car
			// shown before.
			carGO1.SetActiveRecursively(false);
			carGO2.SetActiveRecursively(false);
			carGO3.SetActiveRecursively(false);
			carGO4.SetActiveRecursively(false);
			carGO5.SetActiveRecursively(false);
			carGO6.SetActiveRecursively(false);
			carGO7.SetActiveRecursively(false);
			carGO8.SetActiveRecursively(false);
			carGO9.SetActiveRecursively(false);
			switch( GameManager.car_choice ){
			case 1: 
				car_gui.texture = car1;
				carGO1.SetActiveRecursively(true);
				// The newly shown car's whole hierarchy is sent a swap message;
				// DontRequireReceiver means no error is raised if nothing handles it.
				carGO1.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 2: 
				car_gui.texture = car2; 
				carGO2.SetActiveRecursively(true);
				carGO2.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 3: 
				car_gui.texture = car3;
				carGO3.SetActiveRecursively(true);
				carGO3.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 4: 
				car_gui.texture = car4; 
				carGO4.SetActiveRecursively(true);
				carGO4.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 5: 
				car_gui.texture = car5; 
				carGO5.SetActiveRecursively(true);
				carGO5.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 6: 
				car_gui.texture = car6; 
				carGO6.SetActiveRecursively(true);
				carGO6.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 7: 
				car_gui.texture = car7; 
				carGO7.SetActiveRecursively(true);
				carGO7.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 8: 
				car_gui.texture = car8; 
				carGO8.SetActiveRecursively(true);
				carGO8.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			case 9: 
				car_gui.texture = car9;
				carGO9.SetActiveRecursively(true);
				carGO9.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
			break;
			}
			// Stored under the key car_choice so the selection persists in PlayerPrefs across
			// sessions.
			PlayerPrefs.SetInt("car_choice",GameManager.car_choice);
		}
	}	

}
