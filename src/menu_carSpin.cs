using UnityEngine;

[System.Serializable]
public class menu_carSpin : MonoBehaviour
{
	public void Update ()
	{
		// The rotation is read from and written back to GameManager, so the car's spin angle is
		// kept there rather than on this object.
		transform.rotation = GameManager.car_spin;
		transform.Rotate(Vector3.up * Time.deltaTime * 25f);
		GameManager.car_spin = transform.rotation;
	}
}
