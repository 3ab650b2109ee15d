/*
 * Logs the name of each collider hit, with the current time.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelAI : MonoBehaviour {
  public void OnCollisionEnter(Collision collision) {
    Debug.Log("wheel hit: " + collision.collider.name + "   " + Time.time);
  }
}
