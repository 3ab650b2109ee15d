/*
 * Drives a player vehicle in a Unity physics scene: it reads keyboard and axis input, pushes the
 * rigidbody with forces and torques, runs a simple motor model and feeds the resulting speed to
 * the Wheel components, which are told which car they belong to. Awake links the wheel scripts,
 * Start sets up effects, GUI objects and collision filtering, Update handles per-frame actions
 * such as jump, reset, mirror turn, brakes, airborne detection and trick scoring, and FixedUpdate
 * runs wheelies, air control, steering and the motor each physics step. State is shared heavily
 * through static GameManager fields (mode, scores, pickups, and the pausing and can_start flags
 * that gate most work here). Trigger and collision callbacks award pickups and bonus points and
 * pick crash sounds, while coroutines show timed GUI overlays.
 */
using System;
using System.Collections;

[Serializable]
public class Car : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUISkin mySkin;
	public UnityEngine.ParticleEmitter exhaust_l;
	public UnityEngine.ParticleEmitter exhaust_r;
	public UnityEngine.Light exlight_l;
	public UnityEngine.Light exlight_r;
	public UnityEngine.GameObject nitrolight_l;
	public UnityEngine.GameObject nitrolight_r;
	public UnityEngine.ParticleEmitter teleport_particle;
	public UnityEngine.ParticleEmitter pink_particles;
	public UnityEngine.ParticleEmitter green_particles;
	public UnityEngine.ParticleEmitter yellow_particles;
	public UnityEngine.ParticleEmitter blue_particles;
	public UnityEngine.ParticleEmitter red_particles;
	public UnityEngine.ParticleEmitter ss_particles;
	public UnityEngine.AudioSource audio_engine;
	public UnityEngine.AudioSource audio_spinout;
	public UnityEngine.AudioSource audio_hangtime;
	public UnityEngine.AudioSource audio_brakes;
	public UnityEngine.AudioSource audio_jump;
	public UnityEngine.AudioSource audio_skid;
	public UnityEngine.AudioSource audio_bump;
	public UnityEngine.AudioSource audio_crash;
	public UnityEngine.AudioSource audio_bonus;
	public UnityEngine.AudioSource audio_tyre;
	public UnityEngine.AudioSource audio_reset;
	public UnityEngine.AudioSource audio_wheelie;
	public UnityEngine.AudioSource audio_speedTick;
	public UnityEngine.AudioSource audio_pickupMirror;
	public UnityEngine.AudioClip[] tyreSounds;
	public UnityEngine.AudioClip[] crashSoundsBig;
	public UnityEngine.AudioClip[] crashSoundsMed;
	public UnityEngine.AudioClip[] crashSoundsSmall;
	public UnityEngine.AudioClip teleportAudio;
	public UnityEngine.AudioClip bonusGreen;
	public UnityEngine.AudioClip bonusYellow;
	public UnityEngine.AudioClip bonusPink;
	public UnityEngine.AudioClip pickupSuperjump;
	public UnityEngine.AudioClip pickupGravity;
	public UnityEngine.AudioClip pickupMirror;
	public UnityEngine.AudioClip pickupNitro;
	public UnityEngine.AudioClip pickupTeleport;
	public UnityEngine.AudioClip pickupSlider;
	public UnityEngine.AudioClip jumpNormal;
	public UnityEngine.AudioClip jumpSuper;
	public UnityEngine.AudioClip bubbleCollect;
	public UnityEngine.AudioClip bubbleError;
	public UnityEngine.GameObject headlightL;
	public UnityEngine.GameObject headlightR;
	/// <summary>
	/// Allows the hang-time bonus to be counted once per flight; cleared when it is awarded and set
	/// again on landing.
	/// </summary>
	private bool canHT = true;
	private int count_1to41 = 0;
	private UnityEngine.GameObject superspinout;
	private UnityEngine.GameObject trickmaster;
	private UnityEngine.GameObject collectedError;
	private UnityEngine.GUIText nextBubble;
	private UnityEngine.GameObject rev_mirror;
	public UnityEngine.GameObject arrow;
	private UnityEngine.Transform arrowTarget;
	public UnityEngine.Transform camPOV;
	public UnityEngine.Transform camLOCK;
	public UnityEngine.Transform camTARGET;
	public SmoothFollow camMAIN;
	public UnityEngine.Transform wheelFL;
	public UnityEngine.Transform wheelFR;
	public UnityEngine.Transform wheelBL;
	public UnityEngine.Transform wheelBR;
	public UnityEngine.TrailRenderer wheelFL_trail;
	public UnityEngine.TrailRenderer wheelFR_trail;
	public UnityEngine.TrailRenderer wheelBL_trail;
	public UnityEngine.TrailRenderer wheelBR_trail;
	/// <summary>
	/// Seconds spent airborne in the current flight; reset to 0 every frame the car counts as
	/// grounded.
	/// </summary>
	private float flyTime = 0;
	private float wheelTime = 0;
	/// <summary>
	/// Seconds both front wheels have been off the ground while a wheelie is being held; 0.5 s of
	/// it scores one wheelie.
	/// </summary>
	private float wheelieTime = 0;
	public bool frontWheelSteering = false;
	public bool rearWheelSteering = false;
	public bool frontWheelDrive = false;
	public bool rearWheelDrive = false;
	public float minSteeringAngle = 0;
	public float maxSteeringAngle = 0;
	public float highSpeed = 0;
	public float motorMass = 1;
	public float motorDrag = 0;
	public float maxAcceleration = 0;
	public float maxMotorSpeed = 0;
	public float minTorque = 0;
	public float maxTorque = 0;
	public UnityEngine.Vector3 centerOfMass;
	private UnityEngine.RaycastHit hit;
	/// <summary>
	/// True while the car counts as airborne: all checked wheels report off and speed is above 1.
	/// Starts true, so ground-only actions wait for the first Update to settle it.
	/// </summary>
	private bool offGround = true;
	/// <summary>
	/// Set from wheel contact and speed each Update; OnCollisionExit can clear it, but the next
	/// Update recomputes it.
	/// </summary>
	public bool col_onGround = false;
	/// <summary>
	/// These next* fields hold Time.fixedTime stamps; an action is allowed only after its stamp has
	/// passed, giving per-action cooldowns.
	/// </summary>
	private float nextJump = 0;
	private float nextReset = 0;
	private float nextMirror = 0;
	private float nextTeleport = 0;
	private float nextWheelie = 0;
	private float nextHit = 0;
	/// <summary>
	/// Seconds of continuous fast airborne spin; reaching 0.8 s triggers the super spin overlay.
	/// </summary>
	private float spinner = 0;
	/// <summary>
	/// Cleared by showSuperSpin for its whole two-second run so overlapping super spins are not
	/// counted.
	/// </summary>
	private bool cansuperspin = false;
	private int old_superspin = 0;
	private int old_hangtime = 0;
	private Wheel scriptWheelFL;
	private Wheel scriptWheelFR;
	private Wheel scriptWheelBL;
	private Wheel scriptWheelBR;
	/// <summary>
	/// Smoothed steering value that eases toward the raw Horizontal axis; drives front-wheel
	/// rotation and brake yaw.
	/// </summary>
	public float steeringInput = 0;
	public float motorInput = 0;
	/// <summary>
	/// Recomputed each physics step and clamped to 1..1000, so it is never zero when used as a
	/// divisor.
	/// </summary>
	public float motorTorque = 0;
	public float motorAccel = 0;
	public float motorSpeed = 0;
	public float steeringAngle = 0;
	public gameTimer gTimer;
	public UnityEngine.Transform com_wheelie;
	private UnityEngine.Transform myT;
	private UnityEngine.Rigidbody myR;
	/// <summary>
	/// Linear speed of the rigidbody, refreshed each FixedUpdate and used by most speed thresholds
	/// here.
	/// </summary>
	public float myRM;
	/// <summary>
	/// Angular speed of the rigidbody, refreshed each FixedUpdate; drives super spin detection.
	/// </summary>
	public float RAM;
	/// <summary>
	/// Crash sounds played in the current burst; at 3 further impacts stay silent until a quiet
	/// period passes.
	/// </summary>
	private int numHits = 0;

	public void Awake()
	{
		// Caches the transform and rigidbody so later per-frame code avoids repeated component
		// lookups.
		this.myT = this.transform;
		this.myR = this.myT.rigidbody;
		this.scriptWheelFL = (Wheel)this.wheelFL.GetComponent(typeof(Wheel));
		this.scriptWheelFR = (Wheel)this.wheelFR.GetComponent(typeof(Wheel));
		this.scriptWheelBL = (Wheel)this.wheelBL.GetComponent(typeof(Wheel));
		// The rear-right wheel is optional (a three-wheel layout), so every use of it is guarded
		// or limited by car choice.
		if (this.wheelBR)
			this.scriptWheelBR = (Wheel)this.wheelBR.GetComponent(typeof(Wheel));
		// Each wheel gets a back reference to this car, letting the Wheel scripts call back into
		// it.
		this.scriptWheelFL.car = this;
		this.scriptWheelFR.car = this;
		this.scriptWheelBL.car = this;
		if (this.scriptWheelBR)
			this.scriptWheelBR.car = this;
	}

	public void Start()
	{
		// A trail time of 0 shows no trail; Update eases it up to 0.3 s only while airborne.
		this.wheelFL_trail.time = 0;
		this.wheelFR_trail.time = 0;
		this.wheelBL_trail.time = 0;
		if (this.wheelBR_trail)
			this.wheelBR_trail.time = 0;
		if (!GameManager.opt_carfxexhaust)
		{
			this.exlight_r.enabled = false;
			this.exlight_l.enabled = false;
		}
		else
		{
			this.exlight_r.enabled = true;
			this.exlight_l.enabled = true;
		}
		this.nitrolight_l.active= false;
		this.nitrolight_r.active= false;
		// GUI overlays are found by object name in the scene; showSuperSpin and the other overlay
		// coroutines depend on these lookups.
		this.superspinout = UnityEngine.GameObject.Find("superspinout");
		this.trickmaster = UnityEngine.GameObject.Find("trickmaster");
		this.collectedError = UnityEngine.GameObject.Find("collectedError");
		this.rev_mirror = this.myT.FindChild("Mirror").gameObject;
		// In the bubble mode the target sequence starts at 1 and the guide arrow aims at the scene
		// object whose name is that number.
		if (GameManager.gameMode == "1to21")
		{
			GameManager.nextBubble = 1;
			this.arrowTarget = UnityEngine.GameObject.Find(Convert.ToString(GameManager.nextBubble)).transform;
		}
		this.highSpeed = Convert.ToSingle(GameManager.opt_highspeed);
		this.cansuperspin = true;
		this.superspinout.guiTexture.enabled = false;
		this.audio_engine.Play();
		// The main camera's collider is made to ignore every collider on the car and its wheels,
		// so the camera never collides with the car it follows.
		UnityEngine.Collider carcol = (UnityEngine.Collider)UnityEngine.Camera.main.gameObject.GetComponent(typeof(UnityEngine.Collider));
		foreach (UnityEngine.Collider wheelcollider in this.gameObject.GetComponentsInChildren(typeof(UnityEngine.Collider)))
		{
			if (wheelcollider)
			{
				UnityEngine.Physics.IgnoreCollision(carcol, wheelcollider);
			}
		}
	}

	public void OnGUI()
	{
		if (GameManager.can_start)
		{
			UnityEngine.GUI.skin = this.mySkin;
			if (UnityEngine.Input.GetButton("Slowmo"))
			{
				// The hint box is 256 by 128, centred horizontally; in timed and crazy modes it
				// sits on the bottom edge, otherwise 100 pixels higher. On a 1280 by 720 screen
				// that puts it at x 512, y 592 or 492.
				if (GameManager.gameMode == "timed" || GameManager.gameMode == "crazy")
					UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 128, UnityEngine.Screen.height - 128, 256, 128), string.Empty, "slowmo");
				else
					UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 128, UnityEngine.Screen.height - 228, 256, 128), string.Empty, "slowmo");
			}
			if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightShift))
			{
				// The flip hint only shows while airborne, matching FixedUpdate where Shift plus
				// arrows rotates the car only in the air.
				if (this.offGround)
				{
					if (GameManager.gameMode == "timed" || GameManager.gameMode == "crazy")
						UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 128, UnityEngine.Screen.height - 128, 256, 128), string.Empty, "flip");
					else
						UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 128, UnityEngine.Screen.height - 228, 256, 128), string.Empty, "flip");
				}
			}
		}
	}

	public void Update()
	{
		if (!GameManager.pausing)
		{
			if (GameManager.can_start)
			{
				// A jump needs the button held, no jump in progress, the one-second cooldown
				// passed and the car grounded; GameManager.jumping then blocks another until
				// something clears it.
				if (UnityEngine.Input.GetButton("jump") && !GameManager.jumping && UnityEngine.Time.fixedTime > this.nextJump && !this.offGround)
				{
					this.col_onGround = false;
					if (!GameManager.superjumpEnabled)
					{
						this.audio_jump.clip = this.jumpNormal;
						// Car choice 8 gets double the normal impulse (60 against 30) and a larger
						// super jump impulse (105 against 75).
						if (GameManager.car_choice == 8)
							this.myR.AddForce(UnityEngine.Vector3.up * 60, UnityEngine.ForceMode.Impulse);
						else
							this.myR.AddForce(UnityEngine.Vector3.up * 30, UnityEngine.ForceMode.Impulse);
					}
					else
					{
						this.audio_jump.clip = this.jumpSuper;
						if (GameManager.car_choice == 8)
							this.myR.AddForce(UnityEngine.Vector3.up * 105, UnityEngine.ForceMode.Impulse);
						else
							this.myR.AddForce(UnityEngine.Vector3.up * 75, UnityEngine.ForceMode.Impulse);
					}
					this.nextJump = UnityEngine.Time.fixedTime + 1;
					if (GameManager.instance.can_sfx())
						this.audio_jump.Play();
					GameManager.jumping = true;
				}
				if (UnityEngine.Input.GetButtonDown("reset") && !GameManager.resetting && UnityEngine.Time.fixedTime > this.nextReset)
				{
					// Reset is allowed on the ground, or in the air only when nearly stopped
					// (speed under 2).
					if (!this.offGround || this.myRM < 2)
					{
						// The lift is in world space: 0.65 up and 0.5 along world z. Roll and
						// pitch are then zeroed while yaw is kept, so the car lands upright facing
						// the same way.
						this.myT.position = this.myT.position + new UnityEngine.Vector3(0, 0.65f, 0.5f);
						UnityEngine.Vector3 noRoll = this.myT.eulerAngles;
						noRoll.z = 0;
						this.myT.eulerAngles = noRoll;
						UnityEngine.Vector3 noPitch = this.myT.eulerAngles;
						noPitch.x = 0;
						this.myT.eulerAngles = noPitch;
						this.nextReset = UnityEngine.Time.fixedTime + 1;
						if (GameManager.instance.can_sfx())
							this.audio_reset.Play();
						GameManager.resetting = true;
					}
				}
				if (UnityEngine.Input.GetButtonDown("mirror") && !GameManager.mirroring && GameManager.mirrorEnabled && UnityEngine.Time.fixedTime > this.nextMirror)
				{
					// Turns the car 180 degrees about the vertical axis and also zeroes pitch and
					// roll; needs the mirror pickup and a one-second cooldown.
					this.myT.eulerAngles = new UnityEngine.Vector3(0, this.myT.eulerAngles.y + 180, 0);
					this.nextMirror = UnityEngine.Time.fixedTime + 1;
					GameManager.mirroring = true;
					if (GameManager.instance.can_sfx())
						this.audio_pickupMirror.Play();
				}
				// Headlight toggling only works in night mode; each light flips its own active
				// state independently.
				if (GameManager.opt_nighttime != 0 && UnityEngine.Input.GetButtonDown("Headlights"))
				{
					if (this.headlightL)
					{
						if (this.headlightL.active)
							this.headlightL.SetActiveRecursively(false);
						else
							this.headlightL.SetActiveRecursively(true);
					}
					if (this.headlightR)
					{
						if (this.headlightR.active)
							this.headlightR.SetActiveRecursively(false);
						else
							this.headlightR.SetActiveRecursively(true);
					}
				}
				if (this.offGround)
				{
					this.flyTime = this.flyTime + UnityEngine.Time.deltaTime;
					// After 3.3 s in the air one hang time is counted, and canHT stops a second
					// count in the same flight.
					if (this.flyTime > 3.3F && this.canHT)
					{
						GameManager.hangTime = GameManager.hangTime + 1;
						if (GameManager.instance.can_sfx())
							this.audio_hangtime.Play();
						this.canHT = false;
					}
				}
				else
				{
					if (UnityEngine.Input.GetButton("brake"))
					{
						// Brakes only act while at least one checked wheel touches the ground.
						if (this.checkWheelsOff() == false)
						{
							// Lerping velocity toward zero at 5 times deltaTime removes about 8
							// percent of it per frame at 60 frames per second.
							this.myR.velocity = UnityEngine.Vector3.Lerp(this.myR.velocity, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Time.deltaTime * 5);
							// Above speed 10 all wheels skid and a yaw kick is added that grows
							// with steering, speed and the high-speed option divided by 45, giving
							// a handbrake-style turn.
							if (this.myRM > 10)
							{
								this.scriptWheelBL.skidWheel(true);
								if (this.scriptWheelBR)
									this.scriptWheelBR.skidWheel(true);
								this.scriptWheelFL.skidWheel(true);
								this.scriptWheelFR.skidWheel(true);
								this.myR.AddTorque(UnityEngine.Vector3.up * this.steeringInput * this.myRM * (GameManager.opt_highspeed / 45) * 0.33F, UnityEngine.ForceMode.VelocityChange);
							}
							// Brake volume follows speed; the sound starts above speed 1 and is
							// stopped and muted below it.
							this.audio_brakes.audio.volume = this.myRM;
							if (this.audio_brakes.audio.isPlaying == false && this.myRM > 1 && GameManager.instance.can_sfx())
								this.audio_brakes.audio.Play();
							if (this.myRM < 1)
							{
								this.audio_brakes.audio.Stop();
								this.audio_brakes.audio.volume = 0;
							}
						}
					}
					else
					{
						// Skidding is switched off only when the brake sound was playing, tying
						// the end of a skid to the end of braking.
						if (this.audio_brakes.audio.isPlaying)
						{
							this.audio_brakes.audio.Stop();
							this.scriptWheelBL.skidWheel(false);
							if (this.scriptWheelBR)
								this.scriptWheelBR.skidWheel(false);
							this.scriptWheelFL.skidWheel(false);
							this.scriptWheelFR.skidWheel(false);
						}
					}
					// Any grounded frame ends the flight: fly time resets and a new hang time may
					// be earned.
					this.flyTime = 0;
					this.canHT = true;
				}
				if (this.RAM > 3.5F && this.cansuperspin && this.offGround)
				{
					// While spinning fast in the air, rotScore grows every frame by half the
					// angular speed, rounded; at angular speed 6 that is 3 points per frame.
					GameManager.rotScore = (int)(GameManager.rotScore + UnityEngine.Mathf.Round(this.RAM * 0.5F));
					this.spinner = this.spinner + UnityEngine.Time.deltaTime;
					// showSuperSpin clears cansuperspin before its first yield, and Unity runs a
					// started coroutine up to that yield at once, so only one run starts even
					// though spinner keeps growing.
					if (this.spinner > 0.8F && this.cansuperspin)
						this.StartCoroutine_Auto(this.showSuperSpin());
				}
				else
				{
					this.spinner = 0;
				}
				// Nitro lights mirror the global nitro amount; each light is checked for existence
				// first.
				if (GameManager.nitro > 1)
				{
					if (this.nitrolight_l)
						this.nitrolight_l.active= true;
					if (this.nitrolight_r)
						this.nitrolight_r.active= true;
				}
				else
				{
					if (this.nitrolight_l)
						this.nitrolight_l.active= false;
					if (this.nitrolight_r)
						this.nitrolight_r.active= false;
				}
				if (this.motorSpeed > 0)
				{
					// Exhaust particle size scales with motor torque: torque 10 gives sizes 1.4 to
					// 1.6, light intensity about 6.7 and range 10.
					this.exhaust_l.minSize = this.exhaust_r.minSize = this.motorTorque * 0.14F;
					this.exhaust_l.maxSize = this.exhaust_r.maxSize = this.motorTorque * 0.16F;
					if (this.exlight_l.gameObject.active == true && this.exlight_r.gameObject.active == true)
					{
						this.exlight_l.intensity = this.exlight_r.intensity = this.motorTorque / 1.5F;
						this.exlight_l.range = this.exlight_r.range = this.motorTorque;
					}
					// For car choice 1 the exhaust particles are also pushed backward along local
					// z at half the torque value.
					if (GameManager.car_choice == 1)
					{
						float exhaustSpeed = -this.motorTorque * 0.5F;
						UnityEngine.Vector3 exhaustVelocityR = this.exhaust_r.localVelocity;
						exhaustVelocityR.z = exhaustSpeed;
						this.exhaust_r.localVelocity = exhaustVelocityR;
						UnityEngine.Vector3 exhaustVelocityL = this.exhaust_l.localVelocity;
						exhaustVelocityL.z = exhaustSpeed;
						this.exhaust_l.localVelocity = exhaustVelocityL;
					}
				}
				else
				{
					// With no forward motor speed the exhaust shrinks to a near-invisible size;
					// the light range is zeroed even when the light objects are inactive.
					this.exhaust_l.minSize = this.exhaust_r.minSize = this.exhaust_l.maxSize = this.exhaust_r.maxSize = 0.001F;
					if (this.exlight_l.gameObject.active == true && this.exlight_r.gameObject.active == true)
						this.exlight_l.intensity = this.exlight_r.intensity = 0;
					this.exlight_l.range = this.exlight_r.range = 0;
				}
				// In Trick mode the trick overlay is shown when the hang-time count has gone up
				// since the previous frame; the old values are stored each frame for that
				// comparison.
				if (GameManager.gameMode == "Trick")
				{
					if (this.old_hangtime < GameManager.hangTime)
						this.StartCoroutine_Auto(this.showTrickmaster());
					this.old_superspin = GameManager.superSpin;
					this.old_hangtime = GameManager.hangTime;
				}
				// Since col_onGround is false exactly when all wheels are off and speed exceeds 1,
				// the next test makes the car airborne only in that case, so a stationary car with
				// wheels off still counts as grounded.
				if (this.checkWheelsOff() && this.myRM > 1)
					this.col_onGround = false;
				else
					this.col_onGround = true;
				if (this.checkWheelsOff() && this.col_onGround == false)
				{
					this.offGround = true;
					this.wheelTime = 0;
					this.wheelieTime = 0;
					if (GameManager.opt_carfx)
					{
						// Wheel trails ease toward 0.3 s while airborne and back to 0 on the
						// ground, at a rate of 2 times deltaTime.
						if (this.wheelBR_trail)
							this.wheelBR_trail.time = UnityEngine.Mathf.Lerp(this.wheelBR_trail.time, 0.3F, UnityEngine.Time.deltaTime * 2);
						this.wheelBL_trail.time = UnityEngine.Mathf.Lerp(this.wheelBL_trail.time, 0.3F, UnityEngine.Time.deltaTime * 2);
						this.wheelFR_trail.time = UnityEngine.Mathf.Lerp(this.wheelFR_trail.time, 0.3F, UnityEngine.Time.deltaTime * 2);
						this.wheelFL_trail.time = UnityEngine.Mathf.Lerp(this.wheelFL_trail.time, 0.3F, UnityEngine.Time.deltaTime * 2);
					}
					// In speed mode, each airborne frame above speed 10 adds the current speed,
					// truncated to an integer, to the speed score.
					if (GameManager.gameMode == "speed" && GameManager.speedoRPM > 10)
					{
						GameManager.speedScore = (int)(GameManager.speedScore + GameManager.speedoRPM);
						if (this.audio_speedTick.isPlaying == false)
							this.audio_speedTick.Play();
					}
				}
				else
				{
					this.offGround = false;
					if (GameManager.opt_carfx)
					{
						if (this.wheelBR_trail)
							this.wheelBR_trail.time = UnityEngine.Mathf.Lerp(this.wheelBR_trail.time, 0, UnityEngine.Time.deltaTime * 2);
						this.wheelBL_trail.time = UnityEngine.Mathf.Lerp(this.wheelBL_trail.time, 0, UnityEngine.Time.deltaTime * 2);
						this.wheelFR_trail.time = UnityEngine.Mathf.Lerp(this.wheelFR_trail.time, 0, UnityEngine.Time.deltaTime * 2);
						this.wheelFL_trail.time = UnityEngine.Mathf.Lerp(this.wheelFL_trail.time, 0, UnityEngine.Time.deltaTime * 2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true only when every checked wheel reports wheeloff; car choice 5 checks just the
	/// front pair and rear-left wheel.
	/// </summary>
	public bool checkWheelsOff()
	{
		bool checkWOff = false;
		if (GameManager.car_choice == 5)
		{
			if (this.scriptWheelFL.wheeloff && this.scriptWheelFR.wheeloff && this.scriptWheelBL.wheeloff)
				checkWOff = true;
			else
				checkWOff = false;
		}
		else
		{
			if (this.scriptWheelFL.wheeloff && this.scriptWheelFR.wheeloff && this.scriptWheelBL.wheeloff && this.scriptWheelBR.wheeloff)
			{
				checkWOff = true;
			}
		}
		return checkWOff;
	}

	public void FixedUpdate()
	{
		if (!GameManager.pausing)
		{
			// The guide arrow is aimed at the current bubble target every physics step, even
			// before the start flag is set.
			if (GameManager.gameMode == "1to21")
				this.arrow.transform.LookAt(this.arrowTarget);
			if (GameManager.can_start)
			{
				// Speed and spin are sampled once per physics step; the speedometer value is
				// published for other scripts.
				this.myRM = this.myR.velocity.magnitude;
				GameManager.speedoRPM = this.myRM;
				this.RAM = this.myR.angularVelocity.magnitude;
				if (!this.offGround)
				{
					// Wheelies are possible only on the ground, while fewer than 99 have been
					// scored, with Shift and Up held, no brake sound playing and the two-second
					// wheelie cooldown passed.
					if (GameManager.Wheelie < 99)
					{
						if ((UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightShift)) && UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) && this.audio_brakes.audio.isPlaying == false && UnityEngine.Time.fixedTime > this.nextWheelie)
						{
							// The centre of mass eases toward the com_wheelie marker, tipping the
							// car back; once both front wheels lift, 0.5 s of lift scores one
							// wheelie.
							this.myR.centerOfMass = UnityEngine.Vector3.Lerp(this.myR.centerOfMass, this.com_wheelie.localPosition, UnityEngine.Time.deltaTime * 2);
							if (this.scriptWheelFL.wheeloff && this.scriptWheelFR.wheeloff)
							{
								this.wheelieTime = this.wheelieTime + UnityEngine.Time.deltaTime;
								if (this.wheelieTime > 0.5F)
								{
									GameManager.Wheelie = GameManager.Wheelie + 1;
									this.wheelieTime = 0;
									this.nextWheelie = UnityEngine.Time.fixedTime + 2;
								}
							}
							else
								this.wheelieTime = 0;
						}
						else
						{
							// Releasing the wheelie keys snaps the centre of mass straight back to
							// the configured value rather than easing it.
							if (this.myR.centerOfMass != this.centerOfMass)
								this.myR.centerOfMass = this.centerOfMass;
							this.wheelieTime = 0;
						}
					}
				}
				else
				{
					// With Shift held in the air the arrows rotate the car: Up and Down pitch with
					// 25, Left and Right roll with 10 and yaw with 25.
					if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightShift))
					{
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow))
							this.myR.AddRelativeTorque(UnityEngine.Vector3.right * 25);
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow))
							this.myR.AddRelativeTorque(UnityEngine.Vector3.left * 25);
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow))
						{
							this.myR.AddRelativeTorque(UnityEngine.Vector3.forward * 10);
							this.myR.AddRelativeTorque(UnityEngine.Vector3.down * 25);
						}
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
						{
							this.myR.AddRelativeTorque(UnityEngine.Vector3.back * 10);
							this.myR.AddRelativeTorque(UnityEngine.Vector3.up * 25);
						}
					}
					else
					{
						// Without Shift the arrows give air control: forward or back force of 40,
						// or 60 with the slider pickup.
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow))
							if (GameManager.sliderEnabled)
								this.myR.AddForce(this.myT.forward * 60);
							else
								this.myR.AddForce(this.myT.forward * 40);
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow))
							if (GameManager.sliderEnabled)
								this.myR.AddForce(this.myT.forward * -60);
							else
								this.myR.AddForce(this.myT.forward * -40);
						// Side force is 50, or 100 with the slider pickup; it uses the car's right
						// axis in camera mode 2 and the main camera's right axis otherwise.
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow))
							if (this.camMAIN.cam == 2)
								if (GameManager.sliderEnabled)
									this.myR.AddForce(this.myT.right * -100);
								else
									this.myR.AddForce(this.myT.right * -50);
							else
								if (GameManager.sliderEnabled)
								this.myR.AddForce(UnityEngine.Camera.main.transform.right * -100);
							else
								this.myR.AddForce(UnityEngine.Camera.main.transform.right * -50);
						if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
							if (this.camMAIN.cam == 2)
								if (GameManager.sliderEnabled)
									this.myR.AddForce(this.myT.right * 100);
								else
									this.myR.AddForce(this.myT.right * 50);
							else
								if (GameManager.sliderEnabled)
								this.myR.AddForce(UnityEngine.Camera.main.transform.right * 100);
							else
								this.myR.AddForce(UnityEngine.Camera.main.transform.right * 50);
					}
				}
				this.motorInput = UnityEngine.Input.GetAxis("Vertical");
				// Steering eases toward the raw axis at the sensitivity rate while a key is held,
				// and back to 0 at the opt_gravity rate when released.
				if (UnityEngine.Input.GetButton("Horizontal") || !(UnityEngine.Input.GetAxisRaw("Horizontal") == 0))
					this.steeringInput = UnityEngine.Mathf.Lerp(this.steeringInput, UnityEngine.Input.GetAxisRaw("Horizontal"), GameManager.opt_sensitivity * UnityEngine.Time.deltaTime);
				else
					this.steeringInput = UnityEngine.Mathf.Lerp(this.steeringInput, 0, GameManager.opt_gravity * UnityEngine.Time.deltaTime);
				float _offgroundpitch;
				_offgroundpitch = 0;
				// Being airborne raises engine pitch and volume, like an unloaded engine revving.
				if (this.offGround)
					_offgroundpitch = 1;
				// Target pitch is 1.5 times the absolute throttle plus 0.5 plus the airborne
				// bonus, clamped to 0.1..2.2: full throttle on the ground gives 2.0, and in the
				// air 3.0 clamps to 2.2.
				this.audio_engine.audio.pitch = UnityEngine.Mathf.Lerp(this.audio_engine.audio.pitch, UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Abs(this.motorInput * 1.5F) + 0.5F + _offgroundpitch, 0.1F, 2.2F), UnityEngine.Time.deltaTime * 2);
				// Target volume is the absolute throttle plus the airborne bonus minus 0.4,
				// clamped to 0.2..0.75: idle on the ground gives 0.2, full throttle 0.6.
				this.audio_engine.audio.volume = UnityEngine.Mathf.Lerp(this.audio_engine.audio.volume, UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Abs(this.motorInput) + _offgroundpitch - 0.4F, 0.2F, 0.75F), UnityEngine.Time.deltaTime * 2);
			}
			else
			{
				// Before the start flag is set the rigidbody is put to sleep and held still each
				// step; the motor code below still runs.
				this.myR.Sleep();
				this.myR.velocity = new UnityEngine.Vector3(0, 0, 0);
			}
			if (this.frontWheelSteering)
			{
				float steerFactor;
				// For an input of 1 the look direction is (f, 0, 1 - f), where f is the angle
				// times 0.011111. With a 45 degree angle, f is 0.5 and the wheels point exactly 45
				// degrees; other angles give only approximate turns. The angle used here is the
				// one computed on the previous step.
				steerFactor = this.steeringAngle * 0.0111110009F;
				this.wheelFL.localRotation = this.wheelFR.localRotation = UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(this.steeringInput * steerFactor, 0, 1 - UnityEngine.Mathf.Abs(this.steeringInput * steerFactor)));
			}
			// Torque falls from maxTorque to minTorque, each times 0.033333, as motorSpeed nears
			// maxMotorSpeed, then scales with absolute throttle. With max 300, min 60 and half of
			// top speed it is 6 at full throttle. Zero throttle clamps up to 1, which keeps later
			// divisions nonzero.
			this.motorTorque = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Lerp(this.maxTorque * 0.0333330007F, this.minTorque * 0.0333330007F, this.motorSpeed / this.maxMotorSpeed) * UnityEngine.Mathf.Abs(this.motorInput), 1, 1000);
			// Acceleration fades linearly to 0 at maxMotorSpeed; Mathf.Lerp clamps its fraction,
			// so it never goes negative above top speed.
			this.motorAccel = UnityEngine.Mathf.Lerp(this.maxAcceleration, 0, this.motorSpeed / this.maxMotorSpeed);
			// The steering lock narrows from maxSteeringAngle to minSteeringAngle as real speed
			// approaches the highSpeed option.
			this.steeringAngle = UnityEngine.Mathf.Lerp(this.maxSteeringAngle, this.minSteeringAngle, this.myRM / this.highSpeed);
			this.motorSpeed = this.motorSpeed + this.motorInput * this.motorAccel / this.motorMass * UnityEngine.Time.deltaTime;
			// The same motor speed is copied to every wheel that exists for the chosen car; car
			// choice 5 skips the rear-right wheel.
			if (GameManager.car_choice == 5)
				this.scriptWheelFL.speed = this.scriptWheelFR.speed = this.scriptWheelBL.speed = this.motorSpeed;
			else
				this.scriptWheelFL.speed = this.scriptWheelFR.speed = this.scriptWheelBL.speed = this.scriptWheelBR.speed = this.motorSpeed;
			// Drag is divided by torque, so coasting (torque 1) slows the motor far faster than
			// full throttle does.
			this.motorSpeed = this.motorSpeed - this.motorSpeed * this.motorDrag / this.motorTorque * UnityEngine.Time.deltaTime;
		}
		else
		{
			this.myR.Sleep();
			this.myR.velocity = new UnityEngine.Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Adds a push to the motor speed scaled down by the current torque; torque is at least 1, so
	/// the division is safe from zero.
	/// </summary>
	public void AddForceOnMotor(float force)
	{
		this.motorSpeed += force / this.motorTorque;
	}

	/// <summary>
	/// Shows the wrong-bubble overlay for 2 s and takes 500 points; while the overlay is visible,
	/// further calls do nothing, so penalties cannot stack.
	/// </summary>
	public System.Collections.IEnumerator showCollectedError()
	{
		if (this.collectedError && !this.collectedError.guiTexture.enabled)
		{
			this.collectedError.guiTexture.enabled = true;
			UnityEngine.Object.Instantiate(this.red_particles, this.myT.position, this.myT.rotation);
			GameManager.bubbleScore = GameManager.bubbleScore - 500;
			yield return new UnityEngine.WaitForSeconds(2);
			this.collectedError.guiTexture.enabled = false;
		}
	}

	/// <summary>
	/// Shows the trick overlay for one second unless it is already visible.
	/// </summary>
	public System.Collections.IEnumerator showTrickmaster()
	{
		if (this.trickmaster && !this.trickmaster.guiTexture.enabled)
		{
			this.trickmaster.guiTexture.enabled = true;
			yield return new UnityEngine.WaitForSeconds(1);
			this.trickmaster.guiTexture.enabled = false;
		}
	}

	/// <summary>
	/// Timeline: overlay and particles on at 0 s, particles off at 0.5 s, overlay off at 1 s,
	/// spinning may score again at 2 s. Each run adds one super spin.
	/// </summary>
	public System.Collections.IEnumerator showSuperSpin()
	{
		if (!this.superspinout.guiTexture.enabled)
		{
			if (GameManager.opt_carfx)
				this.ss_particles.emit = true;
			if (GameManager.gameMode == "Trick")
				this.trickmaster.guiTexture.enabled = true;
			else
				this.superspinout.guiTexture.enabled = true;
			this.cansuperspin = false;
			GameManager.superSpin = GameManager.superSpin + 1;
			if (this.audio_spinout.audio.isPlaying == false)
				this.audio_spinout.audio.Play();
			yield return new UnityEngine.WaitForSeconds(0.5F);
			if (GameManager.opt_carfx)
				this.ss_particles.emit = false;
			yield return new UnityEngine.WaitForSeconds(0.5F);
			if (GameManager.gameMode == "Trick")
				this.trickmaster.guiTexture.enabled = false;
			else
				this.superspinout.guiTexture.enabled = false;
			yield return new UnityEngine.WaitForSeconds(1);
			this.cansuperspin = true;
		}
	}

	/// <summary>
	/// Runs as a coroutine: GameManager.last_trig suppresses repeat handling of the same trigger
	/// name until it is cleared 0.5 s after entry.
	/// </summary>
	public System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider collision)
	{
		string trigName = collision.collider.name;
		if (GameManager.last_trig != trigName)
		{
			GameManager.last_trig = trigName;
			if (trigName.IndexOf("sphere_bubble") > -1)
			{
				// Bubbles must be collected in numeric order: the root object's name must equal
				// the expected number, or the 500-point penalty overlay runs.
				if (collision.collider.transform.root.gameObject.name != Convert.ToString(GameManager.nextBubble))
				{
					this.StartCoroutine_Auto(this.showCollectedError());
					this.audio_bonus.PlayOneShot(this.bubbleError);
				}
				else
				{
					GameManager.nextBubble = GameManager.nextBubble + 1;
					// Targets run from 1 to 21; after the last one, no new arrow target is looked
					// up.
					if (GameManager.nextBubble < 22)
						this.arrowTarget = UnityEngine.GameObject.Find(Convert.ToString(GameManager.nextBubble)).transform;
					UnityEngine.Object.Instantiate(this.teleport_particle, collision.collider.transform.position, UnityEngine.Quaternion.identity);
					UnityEngine.Object.Destroy(collision.collider.transform.root.gameObject);
					GameManager.bubbleScore = GameManager.bubbleScore + 1000;
					GameManager.bubbleCount = GameManager.bubbleCount + 1;
					if (GameManager.instance.can_sfx())
						this.audio_bonus.PlayOneShot(this.bubbleCollect);
				}
			}
			// Each name test below is independent, so one trigger name could match several.
			if (trigName.IndexOf("Lant") > -1)
			{
				UnityEngine.Object.Instantiate(this.yellow_particles, this.myT.position, this.myT.rotation);
				GameManager.bonScore = GameManager.bonScore + 5000;
				GameManager.bon5000 = GameManager.bon5000 + 1;
				UnityEngine.Object.Destroy(collision.collider.gameObject);
			}
			if (trigName.IndexOf("hardarea") > -1)
			{
				UnityEngine.Object.Instantiate(this.green_particles, this.myT.position, this.myT.rotation);
				GameManager.bonScore = GameManager.bonScore + 20000;
				GameManager.hardtoreach_num = GameManager.hardtoreach_num + 1;
				GameManager.hardtoreach = true;
				UnityEngine.Object.Destroy(collision.collider.gameObject);
			}
			if (trigName.IndexOf("myTeleport") > -1 && GameManager.teleportEnabled && this.nextTeleport < UnityEngine.Time.fixedTime)
			{
				// The teleport index is read from the text after the first underscore. A different
				// index is then drawn at random from 0 to numTeleports minus 1; the loop repeats
				// until it differs.
				string[] teleportParts = trigName.Split('_');
				int currentTeleport = UnityScript.Lang.UnityBuiltins.parseInt(teleportParts[1]);
				int targetTeleport = currentTeleport;
				while (targetTeleport == currentTeleport)
				{
					targetTeleport = UnityEngine.Random.Range(0, GameManager.numTeleports);
				}
				UnityEngine.Transform teleportTarget = UnityEngine.GameObject.Find("myTeleport_" + targetTeleport).transform;
				// Teleporting keeps 10 percent of the velocity and takes the target's position and
				// rotation, with a five-second cooldown.
				this.nextTeleport = UnityEngine.Time.fixedTime + 5;
				this.myR.velocity = this.myR.velocity * 0.1F;
				this.myT.position = teleportTarget.position;
				this.myT.rotation = teleportTarget.rotation;
				if (GameManager.instance.can_sfx())
					this.audio_engine.PlayOneShot(this.teleportAudio);
				// Leaving here skips the destroy filter and the delayed clearing, so last_trig
				// keeps this teleport's name until another trigger replaces it.
				yield break;
			}
			if (trigName.IndexOf("bonus") > -1)
			{
				// Only the first matching pickup kind in this chain is applied for a bonus
				// trigger.
				if (trigName.IndexOf("100p") > -1)
				{
					UnityEngine.Object.Instantiate(this.green_particles, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 100;
					GameManager.bon100 = GameManager.bon100 + 1;
					GameManager.num_bonuses = GameManager.num_bonuses - 1;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.bonusGreen;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("500p") > -1)
				{
					UnityEngine.Object.Instantiate(this.yellow_particles, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 500;
					GameManager.bon500 = GameManager.bon500 + 1;
					GameManager.num_bonuses = GameManager.num_bonuses - 1;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.bonusYellow;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("5000p") > -1)
				{
					UnityEngine.Object.Instantiate(this.pink_particles, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 5000;
					GameManager.bon5000 = GameManager.bon5000 + 1;
					GameManager.num_bonuses = GameManager.num_bonuses - 1;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.bonusPink;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("nitro") > -1)
				{
					UnityEngine.Object.Instantiate(this.blue_particles, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 2500;
					GameManager.nitroEnabled = true;
					// Picking up nitro sets nitroTime to 50. The first-pickup flags let another
					// script show a one-time hint.
					GameManager.nitroTime = 50;
					if (GameManager.firstNitro)
						GameManager.showNitro = true;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.pickupNitro;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("teleport") > -1)
				{
					UnityEngine.Object.Instantiate(this.teleport_particle, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 2500;
					GameManager.teleportEnabled = true;
					// The teleport pickup asks the game timer to spawn teleports as well as
					// enabling them.
					this.gTimer.spawnTeleports();
					if (GameManager.firstTeleport)
						GameManager.showTeleport = true;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.pickupTeleport;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("mirror") > -1)
				{
					UnityEngine.Object.Instantiate(this.red_particles, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 2500;
					GameManager.mirrorEnabled = true;
					if (GameManager.firstMirror)
						GameManager.showMirror = true;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.pickupMirror;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("jump") > -1)
				{
					UnityEngine.Object.Instantiate(this.yellow_particles, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 2500;
					GameManager.superjumpEnabled = true;
					if (GameManager.firstSuperjump)
						GameManager.showSuperjump = true;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.pickupSuperjump;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("gravity") > -1)
				{
					UnityEngine.Object.Instantiate(this.pink_particles, this.myT.position, this.myT.rotation);
					GameManager.bonScore = GameManager.bonScore + 2500;
					GameManager.gravityEnabled = true;
					if (GameManager.firstGravity)
						GameManager.showGravity = true;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.pickupGravity;
						this.audio_bonus.Play();
					}
				}
				else if (trigName.IndexOf("slider") > -1)
				{
					UnityEngine.Object.Instantiate(this.blue_particles, this.myT.position, this.myT.rotation);
					// The slider pickup tints all wheel trails a translucent cyan as a visual cue.
					if (this.wheelBR_trail)
						this.wheelBR_trail.renderer.material.SetColor("_TintColor", new UnityEngine.Color(0, 0.7F, 1, 0.3F));
					this.wheelBL_trail.renderer.material.SetColor("_TintColor", new UnityEngine.Color(0, 0.7F, 1, 0.3F));
					this.wheelFL_trail.renderer.material.SetColor("_TintColor", new UnityEngine.Color(0, 0.7F, 1, 0.3F));
					this.wheelFR_trail.renderer.material.SetColor("_TintColor", new UnityEngine.Color(0, 0.7F, 1, 0.3F));
					GameManager.bonScore = GameManager.bonScore + 2500;
					GameManager.sliderEnabled = true;
					if (GameManager.firstSlider)
						GameManager.showSlider = true;
					if (GameManager.instance.can_sfx())
					{
						this.audio_bonus.clip = this.pickupSlider;
						this.audio_bonus.Play();
					}
				}
			}
		}
		// Any trigger whose name contains none of these fragments is destroyed, including
		// collected bonuses. This runs even when the repeat check skipped the handling above.
		if (trigName.IndexOf("padd") == -1 && trigName.IndexOf("tunnel_t") == -1 && trigName.IndexOf("myTele") == -1 && trigName.IndexOf("Lever") == -1 && trigName.IndexOf("bubble") == -1 && trigName.IndexOf("pnch") == -1 && trigName.IndexOf("peg") == -1 && trigName.IndexOf("camera") == -1)
			UnityEngine.Object.Destroy(collision.collider.gameObject);
		// After half a second the repeat guard is cleared, so the same trigger name can be handled
		// again.
		yield return new UnityEngine.WaitForSeconds(0.5F);
		GameManager.last_trig = string.Empty;
	}

	public void OnCollisionEnter(UnityEngine.Collision collision)
	{
		// Impacts with objects whose root name contains "evel" pick a crash sound by speed.
		if (collision.collider.transform.root.name.IndexOf("evel") > -1)
		{
			// At most 3 crash sounds play per burst. Once over that count, or still inside the
			// cooldown, each further impact resets the count and pushes the quiet period 2 s
			// further out.
			if (UnityEngine.Time.fixedTime > this.nextHit && this.numHits < 3)
			{
				if (GameManager.instance.can_sfx())
				{
					int min_impact;
					min_impact = 5;
					// Thresholds rise by 5 on the ground: at speed 18 a grounded hit plays a
					// medium crash, while the same hit in the air plays a big one.
					if (this.offGround)
						min_impact = 0;
					if (this.myRM > 20 + min_impact)
					{
						this.playCrash("big");
					}
					else
					{
						if (this.myRM > 12 + min_impact)
						{
							this.playCrash("med");
						}
						else
						{
							if (this.myRM > 2 + min_impact)
							{
								this.playCrash("sma");
							}
						}
					}
					this.numHits = this.numHits + 1;
				}
			}
			else
			{
				this.nextHit = UnityEngine.Time.fixedTime + 2;
				this.numHits = 0;
			}
		}
		else
		{
			// Crates, and objects whose parent is named Cone, always give a small crash sound,
			// with no hit limit.
			if (collision.collider.transform.name == "Crate" || (collision.collider.transform.parent != null && collision.collider.transform.parent.name == "Cone"))
			{
				if (GameManager.instance.can_sfx())
					this.playCrash("sma");
			}
		}
	}

	public void OnCollisionExit(UnityEngine.Collision collision)
	{
		// Leaving such an object marks the car off the ground until the next Update recomputes it
		// from wheel contact.
		if (collision.collider.transform.name.IndexOf("evel") > -1)
			this.col_onGround = false;
	}

	public void playTyreSound()
	{
		// A random tyre clip plays at pitch 0.7 to 1.3, only if none is playing and the list is
		// not empty.
		if (this.audio_tyre.isPlaying == false && this.tyreSounds.Length > 0)
		{
			this.audio_tyre.clip = this.tyreSounds[UnityEngine.Random.Range(0, this.tyreSounds.Length)];
			this.audio_tyre.pitch = 1 + UnityEngine.Random.Range(-0.3F, 0.3F);
			this.audio_tyre.Play();
		}
	}

	public void playWheelie()
	{
		if (this.audio_wheelie.isPlaying == false)
			this.audio_wheelie.Play();
	}

	public void playCrash(string from)
	{
		switch (from)
		{
			case "big":
			{
				// Random.Range with ints excludes the max, so any clip in the list can be picked.
				this.audio_crash.clip = this.crashSoundsBig[UnityEngine.Random.Range(0, this.crashSoundsBig.Length)];
				break;
			}
			case "med":
			{
				this.audio_crash.clip = this.crashSoundsMed[UnityEngine.Random.Range(0, this.crashSoundsMed.Length)];
				break;
			}
			case "sma":
			{
				this.audio_crash.clip = this.crashSoundsSmall[UnityEngine.Random.Range(0, this.crashSoundsSmall.Length)];
				break;
			}
			default:
			{
				// Unknown size keys fall back to the first small clip.
				this.audio_crash.clip = this.crashSoundsSmall[0];
				break;
			}
		}
		// Each crash gets a random pitch from 0.7 to 1.3 so repeated crashes sound different.
		this.audio_crash.pitch = 1 + UnityEngine.Random.Range(-0.3F, 0.3F);
		this.audio_crash.Play();
	}

	/// <summary>
	/// Sets the configured centre of mass and marks the driven wheels from the drive flags; flags
	/// that are off leave a wheel's driven state unchanged.
	/// </summary>
	public void Main()
	{
		this.GetComponent<UnityEngine.Rigidbody>().centerOfMass = this.centerOfMass;
		if (GameManager.car_choice != 5)
		{
			if (this.rearWheelDrive)
				this.scriptWheelBL.driven = this.scriptWheelBR.driven = true;
			if (this.frontWheelDrive)
				this.scriptWheelFL.driven = this.scriptWheelFR.driven = true;
		}
		else
		{
			// Car choice 5 ignores the drive flags: the front pair is driven and the rear-left
			// wheel is not.
			this.scriptWheelFL.driven = this.scriptWheelFR.driven = true;
			this.scriptWheelBL.driven = false;
		}
	}
}
