/*
 * Once, at Start, stops this object's collider from colliding with each of four wheel colliders
 * assigned in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class CarWheelColliderSetup : MonoBehaviour

{		
	public Collider w_FL;
	public Collider w_FR;
	public Collider w_BL;
	public Collider w_BR;
		
	public void Start()
	{
		Physics.IgnoreCollision( w_FL.collider, collider );
		Physics.IgnoreCollision( w_FR.collider, collider );
		Physics.IgnoreCollision( w_BL.collider, collider );
		Physics.IgnoreCollision( w_BR.collider, collider );
	}
}
