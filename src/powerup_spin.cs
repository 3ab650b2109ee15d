using UnityEngine;

[System.Serializable]
public class powerup_spin : MonoBehaviour
{
	public void Update ()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * 80f);
	}
}
