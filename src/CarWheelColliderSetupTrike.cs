/*
 * Three-wheel form of the wheel setup: once, at Start, stops this object's collider from colliding
 * with each wheel collider.
 */
using UnityEngine;

[System.Serializable]
public class CarWheelColliderSetupTrike : MonoBehaviour

{		
	public Collider w_FL;
	public Collider w_FR;
	public Collider w_M;
		
	public void Start()
	{
		Physics.IgnoreCollision( w_FL.collider, collider );
		Physics.IgnoreCollision( w_FR.collider, collider );
		Physics.IgnoreCollision( w_M.collider, collider );
	}
}
