/*
 * Shows a column of power-up icons along the left edge of the screen as each power-up is first
 * turned on in GameManager, and handles the nitro and gravity controls. Start fills a queue of
 * vertical slots. Update gives the next slot to each power-up the first time its flag is set, then
 * eases that icon's y position from -70 toward the slot each frame. OnGUI draws each icon whose
 * position has moved past -70. Update also drains and refills GameManager's shared nitro meter and
 * steps Physics.gravity through four levels.
 */
using UnityEngine;

[System.Serializable]
public class powerup_manager : MonoBehaviour
{
	public GUISkin mySkin;
	public Texture2D pSuperspin;
	public Texture2D pMirror;
	public Texture2D pNitro;
	public Texture2D pTeleport;
	public Texture2D pSlider;
	public Texture2D[] pGravity;
	/// <summary>
	/// Queue of screen y positions, used up front-first as power-ups become enabled, so icons stack
	/// upward in the order they are unlocked.
	/// </summary>
	UnityScript.Lang.Array xPositions = new UnityScript.Lang.Array();
	int pSuperspinMover = -70;
	int pMirrorMover = -70;
	int pNitroMover = -70;
	int pTeleportMover = -70;
	int pGravityMover = -70;
	int pSliderMover = -70;
	int pSuperspinMoveto = -70;
	int pMirrorMoveto = -70;
	int pNitroMoveto = -70;
	int pTeleportMoveto = -70;
	int pGravityMoveto = -70;
	int pSliderMoveto = -70;
	bool pSuperspinDone = false;
	bool pMirrorDone = false;
	bool pNitroDone = false;
	bool pTeleportDone = false;
	bool pGravityDone = false;
	bool pSliderDone = false;
	public AudioSource audio_pickupGravity;
	public AudioSource audio_pickupNitro;
	bool nitroPlayed = false;
	int gravity_num = 0;

	public void Start ()
	{
		// Builds eight slots 65 pixels apart, rising from the bottom; with a screen height of 600
		// they are 535, 470, 405 and so on up to 80.
		for (int i = 1; i < 9; i++) {
			this.xPositions.Add(Screen.height - 65 * i);
		}
	}

	public void Update ()
	{
		// The Done flags make sure each power-up takes exactly one slot, and only once. If several
		// flags turn on in the same frame, the order of these checks decides which power-up gets
		// the lower slot.
		if (GameManager.superjumpEnabled && !(this.pSuperspinDone)) {
			this.pSuperspinMover = -70;
			this.pSuperspinMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.xPositions.Shift());
			this.pSuperspinDone = true;
		}
		if (GameManager.mirrorEnabled && !(this.pMirrorDone)) {
			this.pMirrorMover = -70;
			this.pMirrorMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.xPositions.Shift());
			this.pMirrorDone = true;
		}
		if (GameManager.teleportEnabled && !(this.pTeleportDone)) {
			this.pTeleportMover = -70;
			this.pTeleportMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.xPositions.Shift());
			this.pTeleportDone = true;
		}
		if (GameManager.gravityEnabled && !(this.pGravityDone)) {
			this.pGravityMover = -70;
			this.pGravityMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.xPositions.Shift());
			this.pGravityDone = true;
		}
		if (GameManager.nitroEnabled && !(this.pNitroDone)) {
			this.pNitroMover = -70;
			this.pNitroMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.xPositions.Shift());
			this.pNitroDone = true;
		}
		if (GameManager.sliderEnabled && !(this.pSliderDone)) {
			this.pSliderMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.xPositions.Shift());
			this.pSliderDone = true;
		}
		// Each mover eases toward its slot at a rate set by the frame time, rounded up so that it
		// reaches the slot.
		if (this.pSuperspinMover < this.pSuperspinMoveto) {
			// Worked example: at 60 fps, t is 0.1, so a mover at -70 heading for 535 goes to
			// ceil(-70 + 605 * 0.1) = ceil(-9.5) = -9. Near the end, 534.2 rounds up to 535, which
			// stops the easing.
			this.pSuperspinMover = Mathf.CeilToInt(Mathf.Lerp(this.pSuperspinMover, this.pSuperspinMoveto, Time.deltaTime * 6));
		}
		if (this.pMirrorMover < this.pMirrorMoveto) {
			this.pMirrorMover = Mathf.CeilToInt(Mathf.Lerp(this.pMirrorMover, this.pMirrorMoveto, Time.deltaTime * 6));
		}
		if (this.pNitroMover < this.pNitroMoveto) {
			this.pNitroMover = Mathf.CeilToInt(Mathf.Lerp(this.pNitroMover, this.pNitroMoveto, Time.deltaTime * 6));
		}
		if (this.pTeleportMover < this.pTeleportMoveto) {
			this.pTeleportMover = Mathf.CeilToInt(Mathf.Lerp(this.pTeleportMover, this.pTeleportMoveto, Time.deltaTime * 6));
		}
		if (this.pGravityMover < this.pGravityMoveto) {
			this.pGravityMover = Mathf.CeilToInt(Mathf.Lerp(this.pGravityMover, this.pGravityMoveto, Time.deltaTime * 6));
		}
		if (this.pSliderMover < this.pSliderMoveto) {
			this.pSliderMover = Mathf.CeilToInt(Mathf.Lerp(this.pSliderMover, this.pSliderMoveto, Time.deltaTime * 6));
		}
		// Nitro input only counts while the meter is above -1 and the power-up is enabled.
		if (((GameManager.nitroTime > -1f) && GameManager.nitroEnabled)) {
			if (Input.GetButton("nitro")) {
				if (GameManager.instance.can_sfx() && !(this.nitroPlayed)) {
					// The pickup sound plays once per press. Releasing the button clears
					// nitroPlayed, so the next press can play it again.
					this.nitroPlayed = true;
					this.audio_pickupNitro.Play();
				}
				// Holding nitro drains the meter by 10 per second and sets the boost multiplier to
				// 2.5. The meter is clamped at 0, so it never goes negative, and an empty meter
				// gives no boost.
				GameManager.nitroTime -= Time.deltaTime * 10;
				GameManager.nitro = 2.5F;
				if (GameManager.nitroTime < 0) {
					GameManager.nitroTime = 0;
					GameManager.nitro = 1;
				}
			} else {
				// While nitro is not held, the meter refills at 2 per second and is capped at 50;
				// refilling from empty takes 25 seconds.
				if (GameManager.nitroTime < 50) {
					GameManager.nitroTime += Time.deltaTime * 2;
				}
				if (GameManager.nitroTime > 50) {
					GameManager.nitroTime = 50;
				}
				GameManager.nitro = 1;
				this.nitroPlayed = false;
			}
		}
		if (GameManager.gravityEnabled) {
			if (Input.GetKeyDown(KeyCode.LeftBracket) || Input.GetButtonDown("Gravity Down")) {
				// gravity_num stays between 0 and 3, so the gravity y value moves at most 3 units
				// above its starting value. Each key press changes it by exactly 1.
				if (gravity_num < 3) {
					gravity_num++;
					var gravity = Physics.gravity;
					gravity.y += 1.0F;
					Physics.gravity = gravity;
					if (GameManager.instance.can_sfx()) {
						audio_pickupGravity.Play();
					}
				}
			}
			if (Input.GetKeyDown(KeyCode.RightBracket) || Input.GetButtonDown("Gravity Up")) {
				if (gravity_num > 0) {
					gravity_num--;
					var gravity = Physics.gravity;
					gravity.y -= 1.0F;
					Physics.gravity = gravity;
					if (GameManager.instance.can_sfx()) {
						audio_pickupGravity.Play();
					}
				}
			}
		}
	}

	public void OnGUI ()
	{
		GUI.skin = mySkin;
		// A position of -70 means the icon has not been unlocked yet, so nothing is drawn.
		if (this.pSuperspinMover > -70) {
			GUI.DrawTexture(new Rect(-40, this.pSuperspinMover, 112, 60), pSuperspin);
		}
		if (this.pMirrorMover > -70) {
			GUI.DrawTexture(new Rect(-40, this.pMirrorMover, 112, 60), pMirror);
		}
		if (this.pNitroMover > -70) {
			GUI.DrawTexture(new Rect(-40, this.pNitroMover, 112, 60), pNitro);
		}
		if (this.pTeleportMover > -70) {
			GUI.DrawTexture(new Rect(-40, this.pTeleportMover, 112, 60), pTeleport);
		}
		if (this.pGravityMover > -70) {
			// The gravity icon is chosen by the current level, so pGravity needs entries for
			// indexes 0 to 3.
			GUI.DrawTexture(new Rect(-40, this.pGravityMover, 112, 60), pGravity[gravity_num]);
		}
		if (this.pSliderMover > -70) {
			GUI.DrawTexture(new Rect(-40, this.pSliderMover, 112, 60), pSlider);
		}
	}
}
