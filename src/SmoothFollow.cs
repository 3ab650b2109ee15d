/*
 * Drives a chase camera with four modes, read from GameManager.opt_def_camera in Start and
 * switched in LateUpdate by keys or buttons. Each mode sets its follow parameters, the camera's
 * own sphere collider radius and its rigidbody mass. Modes 1 and 2 orbit behind targetCam with
 * damped yaw and height, mode 3 copies targetPOV, and mode 4 eases toward targetLock. A linecast
 * to targetCam that hits an object whose name contains "evel" makes the collider a trigger; a
 * coroutine makes it solid again two seconds after a later hit. LateUpdate does nothing until
 * Start has set amReady.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
  /// <summary>
  /// Followed object; its rigidbody velocity sets the wanted yaw in the orbit modes, and mode 4
  /// looks at it.
  /// </summary>
  public Transform target;
  /// <summary>
  /// Orbit modes aim at this point and offset from it, and the occlusion linecast ends here.
  /// </summary>
  public Transform targetCam;
  public Transform targetLock;
  /// <summary>
  /// Mode 3 copies both the position and the rotation of this transform.
  /// </summary>
  public Transform targetPOV;
  public int cam;
  /// <summary>
  /// Raised by any mode input so that mode's parameters are applied once, then cleared.
  /// </summary>
  bool cam_change;
  public float targetHeight = 0;
  public float distance = 3.5f;
  public float height = 1.4f;
  /// <summary>
  /// While true, mode 1 stops resetting its distance, height and damping each frame.
  /// </summary>
  public bool cam_trigger;
  public float heightDamping = 6;
  public float rotationDamping = 6;
  /// <summary>
  /// Degrees added to the wanted yaw per unit of raw Horizontal input.
  /// </summary>
  public float turnFromInput = 25;
  /// <summary>
  /// Extra camera height: each level collision adds 1, and it decays toward 0 each frame.
  /// </summary>
  float hDiff;
  
  RaycastHit hit;
  
  /// <summary>
  /// -1 sets every bit, so the occlusion linecast tests all layers.
  /// </summary>
  public LayerMask mask = -1;
  
  /// <summary>
  /// Latches once GameManager.can_start is set; before that, the collider is forced solid every
  /// frame.
  /// </summary>
  bool starting;
  /// <summary>
  /// Stops a second makemeaCollider coroutine from starting while one is waiting.
  /// </summary>
  bool checkingTrigger;
  
  public SphereCollider mySphereCollider;
  public MotionBlur myMotionBlur;
  public Car carLogic;

  bool amReady;
  
  /// <summary>
  /// Cached in Awake; it hides the inherited transform property.
  /// </summary>
  new Transform transform;
  
  public void Awake () {
		transform = GetComponent<Transform>();
	}
  
  // Use this for initialization
  public void Start() {	  
    cam = GameManager.opt_def_camera;
    
    mySphereCollider = gameObject.GetComponent(typeof (SphereCollider)) as SphereCollider;
    myMotionBlur = gameObject.GetComponent(typeof (MotionBlur)) as MotionBlur;
    
    // Mode 1 is the close chase view: stiff damping and a wide collider.
    if (cam == 1){
  	  targetHeight = 1;
  	  distance = 4;
  	  height = 1.5f;
  	  heightDamping = 10;
  	  rotationDamping = 10;
	  turnFromInput = 25;
	  
	  mySphereCollider.radius = 1;
	  rigidbody.mass = 50;
	}
    if (cam == 2){
  	  targetHeight = 1.5f;
  	  distance = 6f;
  	  height = 8;
  	  heightDamping = 4;
  	  rotationDamping = 4;
	  turnFromInput = 25;
	  
	  mySphereCollider.radius = 0.5f;
	  rigidbody.mass = 50;
	}
    // Modes 3 and 4 place the camera directly, so the collider shrinks to nothing and the body is
    // made nearly weightless.
    if (cam == 3){
	  mySphereCollider.radius = 0;
	  rigidbody.mass = 0.001f;
	}
    if (cam == 4){
	  mySphereCollider.radius = 0;
	  rigidbody.mass = 0.001f;
	}
	
    amReady = true;
  }

  // Update is called once per frame
  public void LateUpdate() {
	if (amReady){

			
			// Button 4 cycles the modes, wrapping from 4 back to 1. The direct picks below run
			// afterwards, so one made in the same frame wins.
			if (Input.GetKeyDown("joystick button 4")) {
				cam += 1;
				if (cam > 4) cam = 1;
				cam_change = true;
				GameManager.instance.playMenuSound("Switch");
			}
			
			if (Input.GetKeyUp("1")  
			|| Input.GetKeyUp(KeyCode.Keypad1) 
			|| Input.GetButtonUp("Camera Normal")) {
				cam = 1;
				cam_change = true;
				GameManager.instance.playMenuSound("Switch");
			}
			
			if (Input.GetKeyUp("2") 
			|| Input.GetKeyUp(KeyCode.Keypad2) 
			|| Input.GetButtonUp("Camera Top Down")) {
				cam = 2;
				cam_change = true;
				GameManager.instance.playMenuSound("Switch");
			}
			
			if (Input.GetKeyUp("3") 
			|| Input.GetKeyUp(KeyCode.Keypad3) 
			|| Input.GetButtonUp("Camera POV")) {
				cam = 3;
				cam_change = true;
				GameManager.instance.playMenuSound("Switch");
			}
			
			if (Input.GetKeyUp("4") 
			|| Input.GetKeyUp(KeyCode.Keypad4) 
			|| Input.GetButtonUp("Camera Locked Behind")) {
				cam = 4;
				cam_change = true;
				GameManager.instance.playMenuSound("Switch");
			}
    	
		
			// Applies the new mode's parameters once; the orbit blocks below keep adjusting some
			// of them every frame.
			if (cam_change){
				if (cam == 1){
				  targetHeight = 1;
				  distance = 4;
				  height = 1.5f;
				  heightDamping = 10;
				  rotationDamping = 10;
				  turnFromInput = 25;
				  
				  mySphereCollider.radius = 1;
				  rigidbody.mass = 10;
				  
				  cam_change = false;
				}
				if (cam == 2){
				  targetHeight = 1.5f;
				  distance = 6;
				  height = 8;
				  heightDamping = 4;
				  rotationDamping = 4;
				  turnFromInput = 25;
				  
				  mySphereCollider.radius = 0.5f;
				  rigidbody.mass = 10;

				  cam_change = false;
				}
				if (cam == 3){
				  mySphereCollider.radius = 0;
				  rigidbody.mass = 0.001f;
				  cam_change = false;
				}
				if (cam == 4){
				  mySphereCollider.radius = 0;
				  rigidbody.mass = 0.001f;
				  cam_change = false;
				}
			}
			
			if (!starting) collider.isTrigger = false;
			if (GameManager.can_start && !starting) starting = true;
			// Motion blur only. Example: myRM 20 gives blur 0.4 and FOV 80; myRM 100 clamps to
			// blur 0.7 and FOV 110. Mode 2 keeps the last values.
			if (GameManager.opt_motionblur  && GameManager.opt_motionblurscale){
				if (cam == 1 || cam == 3 || cam == 4){
					myMotionBlur.blurAmount = Mathf.Clamp((carLogic.myRM * 0.02f), 0.2f, 0.7f);
					Camera.main.fieldOfView = 70 + Mathf.Clamp(carLogic.myRM * 0.5f, 0, 40);
				}
			}
			// Lerp toward 0 by Time.deltaTime: at 0.02 s a frame, 1 becomes 0.98.
			if (hDiff > 0) hDiff = Mathf.Lerp(hDiff, 0f, Time.deltaTime);
		
		  // Snaps the camera 3.5 back on world z and 1.4 up from the target. Both flags are then
		  // cleared, so the snap happens once.
		  if (GameManager.teleporting){
		  	if (GameManager.teleportingCam){
		  		transform.position = target.position;
		  		Vector3 teleportPos = transform.position;
		  		teleportPos.z -= 3.5f;
		  		teleportPos.y += 1.4f;
		  		transform.position = teleportPos;
		  		
		  		GameManager.teleporting = false;
		  		GameManager.teleportingCam = false;
		  	}
		  }
		
		  if (cam == 1){
			    if (!cam_trigger) {
			    	if (GameManager.opt_camerarotdampening){
			    		// Damping drifts toward the camera body's own angular speed.
			    		rotationDamping = Mathf.Lerp(rotationDamping, Mathf.Abs(rigidbody.angularVelocity.magnitude), Time.deltaTime);
			    	}		    	
			      distance = 4;
			      height = 1.5f + hDiff;
			    }
		  }
		  else if (cam == 2) {
		      distance = 6;
			  height = 8;
		  }
		  
		  if (cam < 3){  
			    
			    // check if there is something inbetween the cam and the car  
			    if (Physics.Linecast(transform.position, targetCam.position, out hit, mask.value)) {
			    	// Only hits on names containing "evel" make the camera pass through.
			    	if (hit.transform.name.IndexOf("evel") > -1){
			    		collider.isTrigger = true;
			    	}else if ((collider.isTrigger) && !checkingTrigger) StartCoroutine(makemeaCollider());
			    }
		  
			    // Calculate the current rotation angles
			    float wantedRotationAngle = 0;
			    // While the target's rigidbody sleeps, the yaw falls back to 0 plus input.
			    if (!target.rigidbody.IsSleeping()) wantedRotationAngle = Quaternion.LookRotation(target.rigidbody.velocity).eulerAngles.y;
			    wantedRotationAngle += Input.GetAxisRaw("Horizontal") * turnFromInput;
			    
			    var wantedHeight = target.position.y + height;
			
			    var currentRotationAngle = transform.eulerAngles.y;
			    var currentHeight = transform.position.y;
			
			    // Damp the rotation around the y-axis
			    currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			    // Pan is added after damping, so it takes effect instantly at 15 degrees per unit.
			    currentRotationAngle += Input.GetAxisRaw("camPAN") * 15;
			    
			    
			    // Damp the height
			    currentHeight = Mathf.Lerp (currentHeight, wantedHeight + hDiff, heightDamping * Time.deltaTime);
			
			    // Convert the angle into a rotation
			    var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			    
			    // Set the position of the camera on the x-z plane to:
			    // distance meters behind the target
			    Vector3 lookAtVector = targetCam.position;
			
			    // Point distance units behind targetCam along the damped yaw, raised by
			    // targetHeight. At yaw 0 and distance 4, it sits 4 units toward -z.
			    Vector3 heightVector = targetCam.position;
			    heightVector.y += targetHeight;
			    heightVector -= currentRotation * Vector3.forward * distance;
			    
			    transform.position = Vector3.Lerp(transform.position, heightVector, Time.deltaTime * 6);
			     
			    // Set the height of the camera
			    Vector3 cameraPos = transform.position;
			    // y is replaced by the damped height, so the Lerp above moves only x and z.
			    cameraPos.y = currentHeight;
			    transform.position = cameraPos;
			
			    // Always look at the target
			    transform.LookAt (lookAtVector);
		   }
		   
		   else if (cam == 3){
	    	transform.position = targetPOV.position;
	    	transform.rotation = targetPOV.rotation;
		   }
		   
		   else if (cam == 4){
	    	// Eases 12 times deltaTime of the remaining gap each frame.
	    	transform.position = Vector3.Lerp(transform.position, targetLock.position, Time.deltaTime * 12);
	    	transform.LookAt(target);
		   }
  		}
	}
	
	/// <summary>
	/// Keeps the collider a trigger for two more seconds, then makes it solid.
	/// </summary>
	public IEnumerator makemeaCollider() {
		checkingTrigger = true;
		yield return new WaitForSeconds(2);
		collider.isTrigger = false;
		checkingTrigger = false;
	}
  
  /// <summary>
  /// Each contact with an "evel" collider lifts the orbit height by one unit.
  /// </summary>
  public void OnCollisionEnter(Collision collision) {
  	if (collision.collider.name.IndexOf("evel") > -1){
  		hDiff += 1;
  	}
  }
}
