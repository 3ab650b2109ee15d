/*
 * Draws the Bonus500p.png gizmo icon at this object's position.
 */
using System;
using UnityEngine;

[Serializable]
public class wp_Bonus_500p : MonoBehaviour {

  public void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "Bonus500p.png");
  }
}
