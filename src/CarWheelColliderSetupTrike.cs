using UnityEngine;

[System.Serializable]
public class CarWheelColliderSetupTrike : MonoBehaviour

{		
	public Collider w_FL;
	public Collider w_FR;
	public Collider w_M;
		
	/// <summary>
	/// Three-wheel variant of the setup: the body ignores its two front wheels and the single
	/// middle wheel.
	/// </summary>
	public void Start()
	{
		Physics.IgnoreCollision( (Collider) w_FL.collider, (Collider) collider );
		Physics.IgnoreCollision( (Collider) w_FR.collider, (Collider) collider );
		Physics.IgnoreCollision( (Collider) w_M.collider, (Collider) collider );
	}
}
