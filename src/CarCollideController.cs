/*
 * Tracks whether the car touches anything outside its own object hierarchy by setting
 * car.col_onGround from the three collision callbacks, logging each contact with its time.
 */
using UnityEngine;

[System.Serializable]
public class CarCollideController : MonoBehaviour

{
	public Car car;
	
	public void OnCollisionEnter(Collision  collision ){
		
		Debug.Log( "I hit : " + collision.collider.name + "    " + Time.time );
		// Contacts whose root matches this object's root belong to the car itself and leave the
		// flag unchanged.
		if( collision.collider.transform.root != transform.root){
			car.col_onGround = true;
		}
	}
	
	public void OnCollisionStay(Collision  collision ){
		
		Debug.Log( "I am still hitting : " + collision.collider.name + "    " + Time.time );
		if( collision.collider.transform.root != transform.root){
			car.col_onGround = true;
		}
	}
	
	public void OnCollisionExit(Collision  collision ){
		
		Debug.Log( "I left : " + collision.collider.name + "    " + Time.time );
		if( collision.collider.transform.root != transform.root){
			car.col_onGround = false;
		}
	}

}
