using UnityEngine;

[System.Serializable]
public class teleport_Spin_MIddle : MonoBehaviour
{
	public void Update ()
	{
		transform.Rotate(Time.deltaTime * 60f, 0, 0);
	}
}
