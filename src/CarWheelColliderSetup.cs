using UnityEngine;

[System.Serializable]
public class CarWheelColliderSetup : MonoBehaviour

{		
	public Collider w_FL;
	public Collider w_FR;
	public Collider w_BL;
	public Collider w_BR;
		
	/// <summary>
	/// Stops the body collider from hitting its own four wheels; every wheel slot must be assigned
	/// or Start throws.
	/// </summary>
	public void Start()
	{
		// Both colliders must be active when this runs for the ignore to take effect.
		Physics.IgnoreCollision( (Collider) w_FL.collider, (Collider) collider );
		Physics.IgnoreCollision( (Collider) w_FR.collider, (Collider) collider );
		Physics.IgnoreCollision( (Collider) w_BL.collider, (Collider) collider );
		Physics.IgnoreCollision( (Collider) w_BR.collider, (Collider) collider );
	}
}
