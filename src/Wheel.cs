using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Raycast wheel. It pushes suspension, forward and sideways friction forces into the root
/// rigidbody at the contact point and drives the wheel graphic.
/// </summary>
[Serializable]
public class Wheel : MonoBehaviour {
  public LayerMask mask = 196608;
  public float mass = 1;
  //Specify Wheel Variables
  public float wheelRadius;
  //Specify Suspension Variables
  public float suspensionRange;
  public float suspensionForce;
  public float suspensionDamp;
  public float compressionFrictionFactor;
  //Specify Sideways Variables
  public float sidewaysFriction;
  public float sidewaysDamp;
  public float sidewaysSlipVelocity;
  public float sidewaysSlipForce;
  public float sidewaysSlipFriction;
  public float sidewaysStiffnessFactor;
  //Specify Forward Variables
  public float forwardFriction;
  public float forwardSlipVelocity;
  public float forwardSlipForce;
  public float forwardSlipFriction;
  public float forwardStiffnessFactor;
  //Specify Smoothing
  public float frictionSmoothing = 1;
  //Internal Variables
  RaycastHit hit;
  Rigidbody parent;
  Transform graphic;
  float wheelCircumference;
  float usedSideFriction;
  float usedForwardFriction;
  float sideSlip;
  float forwardSlip;
  public bool wheeloff;
  
  ParticleEmitter wheelieParticlesE;
  
  public Car car;
  
  // System Need
  public bool driven;
  public float speed = 0;
  
  public Transform mySkidMark;
  public WheelSkids mySkidTrail;
  
  int oldWheelie;
  
  new Transform transform;
  
  /// <summary>
  /// Needs graphic to be assigned already; Main sets it.
  /// </summary>
  public void Start(){
  	if (graphic.Find("CarPartiles_Wheels")) wheelieParticlesE = graphic.Find("CarPartiles_Wheels").particleEmitter;
  }
  
  public void FixedUpdate() {

  // While paused or before the start, no forces apply and the wheel graphic stays where it is.
  if (!GameManager.pausing && GameManager.can_start){

  
    var pos = transform.position;

    // draws a debug line of the raycast
    Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.down) * (suspensionRange + wheelRadius), Color.green);

    // if something is in the range of the raycast do following
    if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, suspensionRange + wheelRadius, mask.value) && hit.collider.transform.root != transform.root ) {

      // Touching ground named with "Level" clears the jump, reset and mirror states.
      if (hit.transform.name.IndexOf("Level") > -1){
      	if (GameManager.jumping) GameManager.jumping = false;
      	if (GameManager.resetting) GameManager.resetting = false;
      	if (GameManager.mirroring) GameManager.mirroring = false;
      	
      	if(mySkidMark){
	      	mySkidMark.localPosition = new Vector3(0,0,0);
	      	Vector3 skidPos = mySkidMark.position;
	      	// Raised 0.01 above the contact so the skid mark sits on the surface, not inside it.
	      	skidPos.y = hit.point.y + 0.01f;
	      	mySkidMark.position = skidPos;
      	}
      }
      
      // The tyre sound plays once, on the first grounded step after being airborne.
      if (wheeloff){
      	wheeloff = false;
      	car.playTyreSound();
      }
      	    

      // velocity of the tip of the wheel in world coordinates
      Vector3 attachPointVelocity = parent.GetPointVelocity(hit.point);

      // the length of a frame in terms of seconds, if the length of a frame becomes irregular minier physics are better than a
      // static lerp factor
      float lerpFactor = Time.deltaTime / frictionSmoothing;

      // compression factor is a number that increases or decreases the forces depending on how compressed the
      // spring is
      float compressionFactor = 1 - hit.distance / (suspensionRange + wheelRadius);

      // the spring force
      Vector3 suspensionForceVector = -transform.TransformDirection(Vector3.down) * compressionFactor * suspensionForce;

      // local velocity of the tip of the wheel
      Vector3 localAttachPointVelocity = transform.InverseTransformDirection(attachPointVelocity);

      // x and z is horizontal and y is vertical relative to the wheel
      Vector3 localAttachPointVelocityVertical = localAttachPointVelocity;
      // Only the vertical part is kept, so damping resists spring travel and not rolling or
      // sliding.
      localAttachPointVelocityVertical.z = localAttachPointVelocityVertical.x = 0;
      Vector3 attachPointVelocityVertical = transform.TransformDirection(localAttachPointVelocityVertical);
      Vector3 suspensionDamping = attachPointVelocityVertical * -suspensionDamp;

      // the velocity difference between the forward wheel velocity(speed) and
      // the forward movement of the chassis
      float normalizedForwardSpeed = localAttachPointVelocity.z - speed;

      // Choose between wheel-spin friction and normal friction
      float wantedForwardFriction = Mathf.Lerp(forwardFriction, forwardSlipFriction, forwardSlip * forwardSlip);

      // multiplayer by the compression factor
      wantedForwardFriction = Mathf.Lerp(wantedForwardFriction, wantedForwardFriction * compressionFactor, compressionFrictionFactor);

      // smoothen the value to prevent physics chaos
      usedForwardFriction = Mathf.Lerp(usedForwardFriction, wantedForwardFriction, lerpFactor);

      // Forward Friction calculation
      Vector3 forwardFrictionVector = transform.TransformDirection(new Vector3(0, 0, -normalizedForwardSpeed)) * usedForwardFriction;

      // Slip blends a force ratio with a velocity ratio. The square of it picks slip friction on
      // the next step.
      forwardSlip = Mathf.Lerp((forwardFrictionVector.magnitude / forwardSlipForce), (normalizedForwardSpeed / forwardSlipVelocity), forwardStiffnessFactor);

      float sidewaysSpeed = localAttachPointVelocity.x;
      float wantedSideFriction = Mathf.Lerp(sidewaysFriction, sidewaysSlipFriction, sideSlip * sideSlip);
      wantedSideFriction = Mathf.Lerp(wantedSideFriction, wantedSideFriction * compressionFactor, compressionFrictionFactor);

      if (frictionSmoothing > 0) usedSideFriction = Mathf.Lerp(usedSideFriction, wantedSideFriction, Time.deltaTime / frictionSmoothing);
      else usedSideFriction = wantedSideFriction;

      Vector3 sidewaysFrictionVector = transform.TransformDirection(new Vector3(-sidewaysSpeed, 0, 0)) * usedSideFriction;

      sideSlip = Mathf.Lerp((sidewaysFrictionVector.magnitude / sidewaysSlipForce), (sidewaysSpeed / sidewaysSlipVelocity), sidewaysStiffnessFactor);

      Vector3 sidewaysDampingVector = attachPointVelocityVertical * -sidewaysDamp;
      // Nitro scales only the forward friction force.
      parent.AddForceAtPosition(suspensionForceVector + suspensionDamping + forwardFrictionVector*GameManager.nitro + sidewaysFrictionVector + sidewaysDampingVector, hit.point);

      if (driven) car.AddForceOnMotor(normalizedForwardSpeed * usedForwardFriction * Time.deltaTime);
      else speed += normalizedForwardSpeed;

      // The graphic's centre sits one radius above the hit point, so the rim touches the ground.
      graphic.position = pos + transform.TransformDirection(Vector3.down) * (hit.distance - wheelRadius);
    }else{
      skidWheel(false);
      // When airborne, the graphic hangs at full suspension extension.
      graphic.position = pos + transform.TransformDirection(Vector3.down) * suspensionRange;
      wheeloff = true;
    }

    //x axis wheel rotation
    graphic.Rotate(360 * (speed / wheelCircumference) * Time.deltaTime, 0, 0);
    
    // Any rise in the wheelie counter fires one burst, even if it rose by more than one.
    if (GameManager.Wheelie > oldWheelie){
    	oldWheelie = GameManager.Wheelie;
    	if (wheelieParticlesE) StartCoroutine(wheelieParticles());
    }
  }
}

	/// <summary>
	/// A 0.4 s burst, only when car effects are enabled.
	/// </summary>
	public IEnumerator wheelieParticles(){
		if (GameManager.opt_carfx) {
			car.playWheelie();
			wheelieParticlesE.emit = true;
			yield return new WaitForSeconds(0.4f);
			wheelieParticlesE.emit = false;
		}
	}
  
  public void skidWheel (bool on) {
  	if (mySkidTrail){
	  	if (on){
			mySkidTrail.emitTime = 1;
			mySkidTrail.emit = true;
		}else{
	        mySkidTrail.emit = false;
	        mySkidTrail.emitTime = 0;
		}
  	}
  }

  public void Main() {
    //specify initial variables
  	transform = GetComponent<Transform>();
    parent = transform.root.rigidbody;
    graphic = transform.FindChild("Graphic");
    // Example: radius 0.4 gives a circumference of about 2.513.
    wheelCircumference = wheelRadius * 3.1415927f * 2;
  }
}
