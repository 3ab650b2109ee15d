/*
 * Draws the Bonus5000p.png gizmo icon at this object's position.
 */
using System;
using UnityEngine;

[Serializable]
public class wp_Bonus_5000p : MonoBehaviour {

  public void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "Bonus5000p.png");
  }
}
