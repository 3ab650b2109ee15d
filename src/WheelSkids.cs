using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skid-mark trail of one wheel. Wheel.skidWheel switches emit on with emitTime 1 while the wheel
/// skids, and off with emitTime 0. While emitting it records this object's track each frame.
/// </summary>
[Serializable]
public class WheelSkids : MonoBehaviour {
  public bool emit = false;
  public float emitTime = 0;
  public List<Point> points = new List<Point>();

  bool wasEmitting = false;

  public void Update() {
    if (emit) {
      Point p = new Point();
      p.position = transform.position;
      p.timeCreated = Time.time;
      // the first point of each new skid starts a new line
      p.lineBreak = !wasEmitting;
      points.Add(p);

      emitTime -= Time.deltaTime;
      if (emitTime <= 0) emit = false;
    }
    wasEmitting = emit;
  }
}
