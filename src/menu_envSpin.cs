using UnityEngine;

[System.Serializable]
public class menu_envSpin : MonoBehaviour
{
	public void Update ()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * 2f);
	}
}
