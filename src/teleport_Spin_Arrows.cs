using UnityEngine;

[System.Serializable]
public class teleport_Spin_Arrows : MonoBehaviour
{
	public void Update ()
	{
		// The arrows turn about the x axis at 10 degrees per second, in the opposite direction to
		// the middle piece, which turns at 60.
		transform.Rotate(Time.deltaTime * -10f, 0, 0);
	}
}
