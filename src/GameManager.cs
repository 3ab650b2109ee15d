/*
 * Keeps one settings and state hub alive across scene loads. Static fields hold the options,
 * tutorial flags, scores and live gameplay state that other code reads directly. The single
 * component, reachable through instance, owns the music source and the menu sounds. Awake restores
 * the options from PlayerPrefs and, on a first run, picks low-spec defaults from the graphics
 * device name. Start applies the sound settings and chooses the first scene, waiting on a server
 * check of the stored registration outside demo mode. OnGUI draws the options window while
 * opt_gameoptions is set, plus a black overlay whose opacity doFader animates.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Demo switch: when true, Awake skips the stored user identity, Start loads the demo scene
    /// without any registration check, name changes are not sent, and the high-score saving
    /// controls are drawn disabled.
    /// </summary>
    public static bool DEMO = true ;
	public static string version = "3.1";

	/// <summary>
	/// Tutorial first-time flags, restored in Awake from 0/1 integers where any nonzero value reads
	/// as true; firstHints is not restored there.
	/// </summary>
	public static bool firstCrazy = true;
	public static bool firstTimed = true;
	public static bool firstBubble = true;
	public static bool firstTrick = true;
	public static bool firstAir = true;
	public static bool firstBonus = true;
	public static bool firstNitro = true;
	public static bool firstGravity = true;
	public static bool firstMirror = true;
	public static bool firstSuperjump = true;
	public static bool firstTeleport = true;
	public static bool firstSlider = true;
	public static bool firstHints = true;
	
	public static bool showNitro = false;
	public static bool showGravity = false;
	public static bool showMirror = false;
	public static bool showSuperjump = false;
	public static bool showTeleport = false;
	public static bool showSlider = false;
	public static bool showMessages = true;
	
	/// <summary>
	/// Opacity from 0 to 1 of the full-screen black overlay drawn at the end of OnGUI; doFader is
	/// what animates it.
	/// </summary>
	public static float fader = 0;

	public static string fps = "FPS: 200";
	public static bool hardtoreach = false;
	public static int hardtoreach_num =  0;
	public static int outofarena_num =  0;
	public static bool pausing  =  false;
	
	public static int highscore = 0;

	public static int rotScore = 0;
	public static int bonScore = 0;

	public static int bubbleScore = 0;
	public static int bubbleCount = 0;
	public static int nextBubble = 0;
	public static int num_bonuses = 0;
	
	public static float genScore = 0;
	public static int speedScore = 0;
	
	public static bool colliding = false;
	public static bool jumping = false;
	public static bool resetting = false;
	public static bool mirroring = false;
	public static bool teleporting = false;
	public static bool teleportingCam = false;
	/// <summary>
	/// Awake replaces this default with the stored gameMode string when one exists.
	/// </summary>
	public static string gameMode = "crazy";

    public static String uname = String.Empty ;
	public static String userid = String.Empty ;
	public static String iWoz = String.Empty ;

	/// <summary>
	/// Written by getCustomerOk and read by Start only after that coroutine has finished.
	/// </summary>
	private bool customerok=true;

	public static float gameTime = 60.0f;
	public static float gameTimer = 0.0f;
	
	public static float countdowntogo = 3f;
	
	public static bool isAdvertising = true;
	
	public static bool gameRunning = false;
	
	public static float speedoRPM = 0;
	public static int camcolliding = 0;
	
	// --------- Global Variables ----------
	public static float  opt_sensitivity =  2.5f ;
	public static float  opt_gravity =  4.0f ;
	public static float  opt_highspeed =  35.0f;
	public static bool  opt_fps =  false ;
	public static bool opt_saving = true;
	/// <summary>
	/// opt_music selects track 1 to 4; opt_sound is a mode from 0 to 3 that can_sfx, can_music and
	/// setSound decode.
	/// </summary>
	public static int opt_music = 1 ;
	public static int  opt_sound =  3;
	/// <summary>
	/// Set live by the options slider over 0 to 0.5, applied to the music source at once, and
	/// written to PlayerPrefs only on SAVE &amp; CLOSE.
	/// </summary>
	public static float opt_volume = 1.0f;
	/// <summary>
	/// Index 0 to 3 into revmirror_pos, chosen with the toolbar in the options window.
	/// </summary>
	public static int opt_mirror = 0;
	public static bool opt_speedo = true;
	public static bool  opt_realshadows =  false ;
	public static bool opt_environmentshadows = false;
	public static bool  opt_motionblur  =  true ;
	public static bool  opt_motionblurscale =  false ;
	public static bool  opt_bloom  =  false ;
	public static bool opt_gameadd = true;
	public static bool opt_gamebonus = true;
	public static bool opt_gamepowerups = true;
	public static bool opt_forcelights  =  false ;
	public static bool opt_lowspec  =  true ;
	public static bool opt_bonuslights = true;
	public static bool opt_nighttimeoptimum = true;
	public static bool opt_caroptions = false;
	public static bool opt_gameoptions = false;
	public static int opt_nighttime = 0;
	/// <summary>
	/// Camera view number from 1 to 4, as listed by the switch in the options window.
	/// </summary>
	public static int opt_def_camera = 1;
	public static bool opt_camerarotdampening = true;
	public static bool opt_carfx = true;
	public static bool opt_carfxexhaust = false;
	// --------- Global Variables ----------

	
	// ---= Game Options =---
	public static float  turnSense =  3.0f ;
	public static float  turnRestore =  3.0f ;
	public static float nitro = 1.0f;
	public static float nitroTime = 50.0f;
	public static bool nitroEnabled = false;
	public static bool mirrorEnabled = false;
	public static bool superjumpEnabled = false;
	public static bool teleportEnabled = false;
	public static bool gravityEnabled = false;
	public static bool sliderEnabled = false;
	public static int numTeleports = 0;
	// ---= Game Options =---

	
	// ---= Various Tricks =---
	public static int wheelsoff = 0;   // upside down int counter
	public static int hangTime = 0;	// in air int counter
	public static int twoWheel = 0;	// on two wheels int counter
	public static int oneWheel = 0;	// on one wheel int counter
	public static int Wheelie = 0;	// wheelie counter
	// ---= Various Tricks =---

	
	// ---= Customisation =---
	public static int filterHS =  1 ;
	/// <summary>
	/// Together with filterHS above, these are reloaded in Awake with a fallback of 0, so the
	/// initializer value of 1 only lasts until Awake runs.
	/// </summary>
	public static int filterGS =  1 ;
	public static int filterC =  1 ;
	public static int filterL =  1 ;
	public static int filterNumber  =  0 ;
	public static int car_choice =  1 ;
	public static int env_choice =  1 ;
	public static Quaternion car_spin = Quaternion.identity ;
	public static int bon100  =  0 ;
	public static int bon500  =  0 ;
	public static int bon5000  =  0 ;
	public static int superSpin  =  0 ;
	
	public static string last_trig = String.Empty ;
	public static bool can_start = false ;
	// ---= Customisation =---
	
	public static bool flying = false;
	public static bool scores_saved = true;

	// ---= External Files =---
	public GUISkin mySkin ;
	public AudioClip[] menuSound ;
	// ---= External Files =---
	private string uname_temp = String.Empty;
	/// <summary>
	/// Set in Awake to the most recently awakened GameManager; the options window and setSound call
	/// back through it.
	/// </summary>
	public static GameManager instance ;
	/// <summary>
	/// Labels for the mirror toolbar, in index order, so opt_mirror 2 shows as Mid.
	/// </summary>
	private string[] revmirror_pos = { "Off", "Left", "Mid", "Right" };
	
	/// <summary>
	/// Music source whose AudioSource plays the selected Track clip; it is kept across scene loads
	/// together with this object.
	/// </summary>
	public Transform audioclip;

	public AudioClip Track1;
	public AudioClip Track2;
	public AudioClip Track3;
	public AudioClip Track4;
	
	/// <summary>
	/// Both strings are lowercased so Awake's substring checks match regardless of how the driver
	/// capitalises the names.
	/// </summary>
	private string gfxCard = SystemInfo.graphicsDeviceName.ToLower();
	private string gfxVendor = SystemInfo.graphicsDeviceVendor.ToLower();
	
	/// <summary>
	/// Runs before Start. It registers this object as instance, keeps it and the music source alive
	/// across loads, then restores every saved option. Start relies on opt_volume, opt_sound,
	/// opt_music and iWoz having been loaded here.
	/// </summary>
	public void Awake()
    {
		instance = this;
        // This object is never destroyed and persists between game loads!!!!
        DontDestroyOnLoad(this);
		DontDestroyOnLoad(audioclip);
		
	  // .... set the game options from playerprefs...
        if (DEMO == false)
        {
			// The user identity is read only outside demo mode. uname_temp starts equal to uname
			// so the options window can tell later whether the name was edited.
			userid = PlayerPrefs.GetString("userid", String.Empty);
			uname = PlayerPrefs.GetString("uname", String.Empty);
			uname_temp = uname ;

			iWoz = PlayerPrefs.GetString("iWoz", String.Empty);
		}
		gameMode = PlayerPrefs.GetString("gameMode", gameMode);
		
		filterHS = PlayerPrefs.GetInt("filterHS", 0);
		filterGS = PlayerPrefs.GetInt("filterGS", 0);
		filterC = PlayerPrefs.GetInt("filterC", 0);
		filterL = PlayerPrefs.GetInt("filterL", 0);
		
		// A missing key falls back to 1, which leaves the tutorial flag on.
		firstCrazy = (PlayerPrefs.GetInt("firstCrazy", 1) == 0 ? false : true);
		firstTimed = (PlayerPrefs.GetInt("firstTimed", 1) == 0 ? false : true);
		firstBubble = (PlayerPrefs.GetInt("firstBubble", 1) == 0 ? false : true);
		firstTrick = (PlayerPrefs.GetInt("firstTrick", 1) == 0 ? false : true);
		firstAir = (PlayerPrefs.GetInt("firstAir", 1) == 0 ? false : true);
		firstBonus = (PlayerPrefs.GetInt("firstBonus", 1) == 0 ? false : true);
		firstGravity = (PlayerPrefs.GetInt("firstGravity", 1) == 0 ? false : true);
		firstMirror = (PlayerPrefs.GetInt("firstMirror", 1) == 0 ? false : true);
		firstNitro = (PlayerPrefs.GetInt("firstNitro", 1) == 0 ? false : true);
		firstSuperjump = (PlayerPrefs.GetInt("firstSuperjump", 1) == 0 ? false : true);
		firstTeleport = (PlayerPrefs.GetInt("firstTeleport", 1) == 0 ? false : true);
		firstSlider = (PlayerPrefs.GetInt("firstSlider", 1) == 0 ? false : true);
		
		showMessages = (PlayerPrefs.GetInt("showMessages", 1) == 0 ? false : true);
		
		car_choice = PlayerPrefs.GetInt("car_choice", car_choice);
		env_choice = PlayerPrefs.GetInt("env_choice", env_choice);

		opt_sensitivity = PlayerPrefs.GetFloat("opt_sensitivity", opt_sensitivity);
		opt_gravity = PlayerPrefs.GetFloat("opt_gravity", opt_gravity);
		opt_highspeed = PlayerPrefs.GetFloat("opt_highspeed", opt_highspeed);
		opt_def_camera = PlayerPrefs.GetInt("opt_def_camera", opt_def_camera);
		
		// When never saved, opt_fps falls back to on, unlike its field initializer of false.
		opt_fps = (PlayerPrefs.GetInt("opt_fps", 1) == 0 ? false : true);
		opt_speedo = (PlayerPrefs.GetInt("opt_speedo", 1) == 0 ? false : true);
		opt_saving = (PlayerPrefs.GetInt("opt_saving", 1) == 0 ? false : true);
		opt_sound = PlayerPrefs.GetInt("opt_sound", opt_sound);
		opt_volume = PlayerPrefs.GetFloat("opt_volume", opt_volume);
		opt_music = PlayerPrefs.GetInt("opt_music", opt_music);
		// A missing mirror setting falls back to 2, the Mid entry of revmirror_pos.
		opt_mirror = PlayerPrefs.GetInt("opt_mirror", 2) ;
		opt_bloom = (PlayerPrefs.GetInt("opt_bloom", 0) == 0 ? false : true);
		
		opt_gameadd = (PlayerPrefs.GetInt("opt_gameadd", 1) == 0 ? false : true);
		opt_gamebonus = (PlayerPrefs.GetInt("opt_gamebonus", 1) == 0 ? false : true);
		opt_gamepowerups = (PlayerPrefs.GetInt("opt_gamepowerups", 1) == 0 ? false : true);
		opt_forcelights = (PlayerPrefs.GetInt("opt_forcelights", 0) == 0 ? false : true);

		// These visual options fall back to off when absent; the low-spec block below may still
		// adjust them on a first run.
		opt_lowspec = (PlayerPrefs.GetInt("opt_lowspec", 0) == 0 ? false : true);
		opt_bonuslights = (PlayerPrefs.GetInt("opt_bonuslights", 0) == 0 ? false : true);
		
		
		opt_motionblur = (PlayerPrefs.GetInt("opt_motionblur", 0) == 0 ? false : true);
		opt_motionblurscale = (PlayerPrefs.GetInt("opt_motionblurscale", 0) == 0 ? false : true);
		
		opt_realshadows = (PlayerPrefs.GetInt("opt_realshadows", 0) == 0 ? false : true);
		opt_environmentshadows = (PlayerPrefs.GetInt("opt_environmentshadows", 0) == 0 ? false : true);
		opt_nighttime = PlayerPrefs.GetInt("opt_nighttime", opt_nighttime);
		opt_nighttimeoptimum = (PlayerPrefs.GetInt("opt_nighttimeoptimum", 1) == 0 ? false : true);
		opt_camerarotdampening = (PlayerPrefs.GetInt("opt_camerarotdampening", 1) == 0 ? false : true);
		
		opt_carfx = (PlayerPrefs.GetInt("opt_carfx", 1) == 0 ? false : true);
		opt_carfxexhaust = (PlayerPrefs.GetInt("opt_carfxexhaust", 0) == 0 ? false : true);

		// low-spec initial settings, until the player saves the options...
		if (PlayerPrefs.GetInt("opt_lowspec", -1) == -1)
		{	
			// Matches Intel or SiS vendors, or GeForce and Radeon names containing one of the
			// listed model numbers. For example, a lowercased name of "geforce fx 5200" contains
			// both "geforce" and "5200" and takes the low-spec path.
			if (gfxVendor.Contains("intel") || gfxVendor == "sis" || 
					(gfxCard.Contains("geforce") && 
						(gfxCard.Contains("5200") || gfxCard.Contains("5500") || 
						gfxCard.Contains("6100"))) || 
					(gfxCard.Contains("radeon") && 
						(gfxCard.Contains("7500") || gfxCard.Contains("8500") || 
						gfxCard.Contains("9200") || gfxCard.Contains("9500"))) )
			{
				opt_lowspec = true;
				opt_bonuslights = false;
				opt_motionblurscale = false;
				opt_nighttimeoptimum = true;
		        opt_realshadows = false;
        		opt_environmentshadows = false;
				opt_bloom = false;
			}
		}

	    // check high scores...
	    CheckHS.DoCheckHS();
    }

	/// <summary>
	/// Coroutine that runs after Awake: it applies the volume and sound mode, selects the music
	/// clip, then picks the first scene.
	/// </summary>
	public IEnumerator Start()
    {
        audioclip.audio.volume = opt_volume;
		setSound();
		
		// music_track_change also starts playback when the sound mode allows music.
		music_track_change();

        if (DEMO)
        {
            Application.LoadLevel("_Demo");
        }
        else
        {
            // With no stored registration token the game goes to registration, and the music is
            // stopped first so it does not carry into that scene.
            if ( (iWoz == null) || (iWoz == String.Empty) )
            {
                audioclip.audio.Stop();
                Application.LoadLevel("_Register");
            }
            else
            {
                // Waits for getCustomerOk to finish, since customerok is only final once it
                // returns.
                yield return StartCoroutine(getCustomerOk());
                if (customerok == true) Application.LoadLevel("_Title");
                else
                {
                    audioclip.audio.Stop();
                    Application.LoadLevel("_Register");
                }
            }
        }
    }

	/// <summary>
	/// Unity may call this several times per frame. It draws the options window when
	/// opt_gameoptions is set and the fade overlay when fader is above zero.
	/// </summary>
	public void OnGUI()
	{
		GUI.skin = mySkin ;
		// Saved so the fade overlay below can be drawn unscaled even after the options window
		// installs a scaling matrix.
		Matrix4x4 oldMatrix = GUI.matrix ;

		// put the game options into a little window....
		if (opt_gameoptions)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "" , "opt_background");	// just to darken everything else
			
			int minwidth = 800;
			int minheight = 600 ;
			
			float scaleWidth = 1 ;
			float scaleHeight = 1;
			
			// Small screens shrink the fixed 800x600 layout. Below 800 wide the x scale is 640/800
			// = 0.8, and below 600 high the y scale is 480/600 = 0.8, so a 640x480 screen shows
			// the whole layout.
			if ((Screen.width < 800) || (Screen.height < 600))
			{
				if (Screen.width < 800)
				{
					minwidth = 640 ;
					scaleWidth = (640.0f/800.0f);
				}
				if (Screen.height <600)
				{
					minheight = 480 ;
					scaleHeight = (480.0f/600.0f);
				}
				
				Vector3 pos = new Vector3(0,0,0);
				Quaternion rot = Quaternion.Euler(0,0,0);
				Vector3 scl = new Vector3(scaleWidth,scaleHeight,1);
				Matrix4x4 matrix = Matrix4x4.TRS(pos,rot,scl);
				
				GUI.matrix = matrix;
			}
			
			// The layout is centred only when both sides fit; a 1024x768 screen puts the group at
			// (112, 84). Otherwise it draws from the top-left under the scaling matrix. The
			// EndGroup at the end uses the same test so Begin and End stay paired.
			if (Screen.width > 799 && Screen.height > 599) GUI.BeginGroup(new Rect(Screen.width / 2 - 800 / 2, Screen.height / 2 - 600 / 2, 800, 600));
			
			GUILayout.BeginVertical(GUILayout.Width(800), GUILayout.Height(600));
			GUILayout.Space(5);
			GUILayout.BeginHorizontal();
			GUILayout.Space(5);
			GUILayout.BeginVertical("SM_BOX", GUILayout.Width(790), GUILayout.Height(590));
			GUILayout.Label("StuntMANIA Game Options", "labeloptions");
			
			GUILayout.BeginHorizontal();
				
			// container width for the steering and music
			GUILayout.BeginVertical(GUILayout.Width(250));
			
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Steering Controls", "labeloptions");
			
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Steering Sensitivity", "labelC");
			GUILayout.BeginHorizontal();
			GUILayout.Label("Low");
			// The slider ranges bound what the player can pick: 0.2 to 6 for sensitivity, 0.1 to 8
			// for return speed and 20 to 45 for high-speed turning.
			opt_sensitivity = GUILayout.HorizontalSlider(opt_sensitivity, 0.2f, 6.0f, GUILayout.Width(100));
			GUILayout.Label("High", "labelR");
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Steering Return", "labelC");
			GUILayout.BeginHorizontal();
			GUILayout.Label("Slow");
			opt_gravity = GUILayout.HorizontalSlider(opt_gravity, 0.1f, 8.0f, GUILayout.Width(100));
			GUILayout.Label("Fast", "labelR");
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("High Speed Turning Sensitivity", "labelC");
			GUILayout.BeginHorizontal();
			GUILayout.Label("Less");
			opt_highspeed = GUILayout.HorizontalSlider(opt_highspeed, 20.0f, 45.0f, GUILayout.Width(100));
			GUILayout.Label("More", "labelR");
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			GUILayout.EndVertical();
			
			// music container
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Music & Sound Controls", "labeloptions");
			
			// music on or off
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Sound Settings", "labelC");
			GUILayout.BeginHorizontal();
				if (GUILayout.Button(" ", "Left_Arrow", GUILayout.Width(12), GUILayout.Height(20)))
				{
					// Stepping left from 0 wraps to 3. The new mode is stored at once and setSound
					// starts or stops the music to match, so SAVE & CLOSE does not write it.
					opt_sound--;
					if (opt_sound < 0) opt_sound = 3;
					PlayerPrefs.SetInt("opt_sound", opt_sound);
					setSound();
				}
				
				// Modes are 0 off, 1 effects only, 2 music only and 3 both; can_sfx and can_music
				// decode the same values.
				switch (opt_sound)
				{
				case 0 :
					GUILayout.Label("Sound Off", "labelC");
				break;
				case 1 :
					GUILayout.Label("Just SFX", "labelC");
				break;
				case 2 :
					GUILayout.Label("Just Music", "labelC");
				break;
				case 3 :
					GUILayout.Label("Music & SFX", "labelC");
				break;
				}

				if (GUILayout.Button(" ", "Right_Arrow", GUILayout.Width(12), GUILayout.Height(20))) 
				{
					opt_sound++;
					if (opt_sound > 3) opt_sound = 0;
					PlayerPrefs.SetInt("opt_sound", opt_sound);
					setSound();
				}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			// music track select
			if (opt_sound < 2) GUI.enabled = false;
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Music Selection", "labelC");
			GUILayout.BeginHorizontal();
				if (GUILayout.Button(" ", "Left_Arrow", GUILayout.Width(12), GUILayout.Height(20)))
				{
					// Tracks wrap between 1 and 4; the choice is stored immediately and the clip
					// is swapped at once.
					opt_music--;
					if (opt_music < 1) opt_music = 4;
					PlayerPrefs.SetInt("opt_music", opt_music);
					instance.music_track_change();
				}
				
				switch (opt_music)
				{
				case 1 :
					GUILayout.Label("Track #1", "labelC");
				break;
				case 2 :
					GUILayout.Label("Track #2", "labelC");
				break;
				case 3 :
					GUILayout.Label("Track #3", "labelC");
				break;
				case 4 :
					GUILayout.Label("Track #4", "labelC");
				break;
				}

				if (GUILayout.Button(" ", "Right_Arrow", GUILayout.Width(12), GUILayout.Height(20))) 
				{
					opt_music++;
					if (opt_music > 4) opt_music = 1;
					PlayerPrefs.SetInt("opt_music", opt_music);
					instance.music_track_change();
				}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();

			// volume slider
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Music Volume", "labelC");
			GUILayout.BeginHorizontal();
				GUILayout.Label("Low");
					// Applying the volume on every GUI pass lets the change be heard while
					// dragging, though it is stored only on SAVE & CLOSE.
					opt_volume = GUILayout.HorizontalSlider( opt_volume, 0.0f, 0.5f, GUILayout.Width(100));
					audioclip.audio.volume = opt_volume;
				GUILayout.Label("High", "labelR");
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			GUI.enabled = true;
			GUILayout.EndVertical();
			
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
				// save controls button...
				if (GUILayout.Button("SAVE & CLOSE", "SM_BUTTON", GUILayout.Width(140), GUILayout.Height(38)))
				{
					instance.playMenuSound("Normal");
					PlayerPrefs.SetFloat("opt_sensitivity", opt_sensitivity);
					PlayerPrefs.SetFloat("opt_gravity", opt_gravity);
					PlayerPrefs.SetFloat("opt_highspeed", opt_highspeed);
					PlayerPrefs.SetFloat("opt_volume", opt_volume);
					PlayerPrefs.SetInt("opt_def_camera", opt_def_camera);
					PlayerPrefs.SetInt("opt_environmentshadows", (opt_environmentshadows ? 1 : 0));
					PlayerPrefs.SetInt("opt_realshadows", (opt_realshadows ? 1 : 0));
					PlayerPrefs.SetInt("opt_motionblur", (opt_motionblur ? 1 : 0));
					PlayerPrefs.SetInt("opt_motionblurscale", (opt_motionblurscale ? 1 : 0));
					PlayerPrefs.SetInt("opt_bloom", (opt_bloom ? 1 : 0));
					PlayerPrefs.SetInt("opt_fps", (opt_fps ? 1 : 0));
					PlayerPrefs.SetInt("opt_gameadd", (opt_gameadd ? 1 : 0));
					PlayerPrefs.SetInt("opt_gamebonus", (opt_gamebonus ? 1 : 0));
					PlayerPrefs.SetInt("opt_gamepowerups", (opt_gamepowerups ? 1 : 0));
					PlayerPrefs.SetInt("opt_bonuslights", (opt_bonuslights ? 1 : 0));
					PlayerPrefs.SetInt("opt_forcelights", (opt_forcelights ? 1 : 0));
					PlayerPrefs.SetInt("opt_nighttimeoptimum", (opt_nighttimeoptimum ? 1 : 0));
					PlayerPrefs.SetInt("opt_mirror", opt_mirror);
					PlayerPrefs.SetInt("opt_saving", (opt_saving ? 1:0));
					PlayerPrefs.SetInt("opt_speedo", (opt_speedo ? 1 : 0));
					PlayerPrefs.SetInt("opt_lowspec", (opt_lowspec ? 1 : 0));
					PlayerPrefs.SetInt("opt_camerarotdampening", (opt_camerarotdampening ? 1 : 0));
					PlayerPrefs.SetInt("opt_carfx", (opt_carfx ? 1 : 0));
					PlayerPrefs.SetInt("opt_carfxexhaust", (opt_carfxexhaust ? 1 : 0));
					PlayerPrefs.SetInt("showMessages", (showMessages ? 1:0));
					
					// The new name is sent only when it differs from the current one outside demo
					// mode; change_highscore_name also updates uname and its stored value.
					if ((uname_temp != uname) && (DEMO == false)) StartCoroutine(change_highscore_name(uname_temp));
					
					// Every object tagged car_menu, and its children, receives a swap message;
					// objects without a handler are ignored.
					GameObject[] list = GameObject.FindGameObjectsWithTag("car_menu");
					
					foreach (GameObject o in list)
					{
						o.BroadcastMessage("swap",SendMessageOptions.DontRequireReceiver);
					}
					
					StartCoroutine(doFader("OUT"));
				}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			// end music container....
			
			
			// splitter  width for the steering and music
			GUILayout.BeginVertical(GUILayout.Width(250));
			// game display features...
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Game Display Options", "labeloptions");
			
			// container for mirror, speedo and fps
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Interface Options", "labelC");
			
			// mirror pos
			// the mirror control
			GUILayout.BeginHorizontal();
				GUILayout.Label("Mirror");
				// Toolbar returns the selected index 0 to 3 of revmirror_pos, which becomes
				// opt_mirror directly.
				opt_mirror = GUILayout.Toolbar(opt_mirror, revmirror_pos, GUILayout.Width(190), GUILayout.Height(24));
			GUILayout.EndHorizontal();

			// speedo
			opt_speedo = GUILayout.Toggle(opt_speedo, "Speedo", "SM_TOGGLE", GUILayout.Width(170));
			
			// fps
			if (!opt_speedo) GUI.enabled = false;
			// The FPS toggle is greyed out while the speedometer is off, and GUI.enabled is
			// restored straight after.
			opt_fps = GUILayout.Toggle(opt_fps, "FPS Counter", "SM_TOGGLE", GUILayout.Width(170));
			GUI.enabled = true;
			GUILayout.EndVertical();
			// end container for mirror and fps
			
			// graphic effects surrounding the car
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Car Visuals", "labelC");
			opt_carfx = GUILayout.Toggle(opt_carfx, "Car Visual FX", "SM_TOGGLE", GUILayout.Width(170));
			opt_carfxexhaust = GUILayout.Toggle(opt_carfxexhaust, "Car Exhaust Lights (CPU expensive)", "SM_TOGGLE", GUILayout.Width(170));
			GUILayout.EndVertical();
			
			// general game play stuff
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("General Stuff", "labelC");
			// bonuses in the scene otr not
			opt_gamebonus = GUILayout.Toggle(opt_gamebonus, "Include Bonuses", "SM_TOGGLE", GUILayout.Width(170));
			// lighting for the bonuses (players can opt to turn these off incase of slowdown)
			if (opt_gamebonus)
				opt_bonuslights = GUILayout.Toggle(opt_bonuslights, "Bonus Lights (Slower Performance)", "SM_TOGGLE", GUILayout.Width(170));
			// power ups
			opt_gamepowerups = GUILayout.Toggle(opt_gamepowerups, "Include Powerups", "SM_TOGGLE", GUILayout.Width(170));
			
			// additional objects that are spiralling around on the track (minor slowdown)
			opt_gameadd = GUILayout.Toggle(opt_gameadd, "Include Driving Obstacles", "SM_TOGGLE", GUILayout.Width(170));
			GUILayout.EndVertical();
			
		
			// let user choose initial camera position...
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Default Camera View", "labelC");
			GUILayout.BeginHorizontal();
				if (GUILayout.Button(" ", "Left_Arrow", GUILayout.Width(12), GUILayout.Height(20)))
				{
					// Camera views wrap between 1 and 4 and are stored immediately.
					opt_def_camera--;
					if (opt_def_camera < 1) opt_def_camera = 4;
					PlayerPrefs.SetInt("opt_def_camera", opt_def_camera);
					setSound();
				}
				
				switch (opt_def_camera)
				{
				case 1 :
					GUILayout.Label("Normal Dynamic", "labelC");
				break;
				case 2 :
					GUILayout.Label("Top Dynamic", "labelC");
				break;
				case 3 :
					GUILayout.Label("Car Point Of View (POV)", "labelC");
				break;
				case 4 :
					GUILayout.Label("Locked Behind Car", "labelC");
				break;
				// Any value outside 1 to 4, such as a stored 0 or 7, is reset to 1 during this
				// draw.
				default :
					GUILayout.Label("Locked Behind Car", "labelC");
					opt_def_camera = 1 ;
				break;
				}

				if (GUILayout.Button(" ", "Right_Arrow", GUILayout.Width(12), GUILayout.Height(20))) 
				{
					opt_def_camera++;
					if (opt_def_camera > 4) opt_def_camera = 1;
					PlayerPrefs.SetInt("opt_def_camera", opt_def_camera);
					setSound();
				}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			// camera rotation dampening - this makes it less likely that the camera will bounce around
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Turning Camera Rotation Dampening off will give you a snappier camera but may jitter on older computers.", "labelC");
			GUILayout.BeginHorizontal();
			opt_camerarotdampening = GUILayout.Toggle(opt_camerarotdampening, "Use Camera Rotation Dampening", "SM_TOGGLE", GUILayout.Width(190));
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();

			GUILayout.EndVertical();
			// end of gameplay stuff
			GUILayout.EndVertical();
			// end splitter  width for the steering and music
			
			// the second splitter width for game visuals
			GUILayout.BeginVertical(GUILayout.Width(265));
			
			// game visuals stuff
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Game Visual Quality", "labeloptions");
			
			// real shadows container
			GUILayout.BeginVertical("SM_BOX_SMALL");

			// Environment shadows can only be changed while real shadows are on; the old value is
			// kept, not cleared, when real shadows are turned off.
			GUILayout.Label("Real shadows will reduce performance", "labelC");
			// real shadows
			opt_realshadows = GUILayout.Toggle(opt_realshadows,"Use Real Shadows", "SM_TOGGLE", GUILayout.Width(170));
			// enviroment casts shadows
			if (opt_realshadows)
				opt_environmentshadows = GUILayout.Toggle(opt_environmentshadows,"Environment Casts Shadows", "SM_TOGGLE", GUILayout.Width(170));
			else
				GUILayout.Label("No Environment Shadows", GUILayout.MaxHeight(15));
			// end real shadows container
			GUILayout.EndVertical();
			
			
			// motion blur
			GUILayout.BeginVertical("SM_BOX_SMALL");
			opt_motionblur = GUILayout.Toggle(opt_motionblur, "Camera Motionblur (CPU Expensive)", "SM_TOGGLE", GUILayout.Width(170));
			// Scaling motion blur is greyed out unless motion blur is on, and its value is kept
			// either way.
			if (!opt_motionblur) GUI.enabled = false;
			opt_motionblurscale = GUILayout.Toggle(opt_motionblurscale, "Scaling Motionblur (CPU Expensive)", "SM_TOGGLE", GUILayout.Width(170));
			GUI.enabled = true;
			
			// camera glow
			opt_bloom = GUILayout.Toggle(opt_bloom, "Camera Glow (CPU Expensive)", "SM_TOGGLE", GUILayout.Width(170));
			
			// night time optimum - colors and fogging selected for the gameplay
			opt_nighttimeoptimum = GUILayout.Toggle(opt_nighttimeoptimum, "Optimum Night Time Visuals", "SM_TOGGLE", GUILayout.Width(170));

			// force cheaper lights
			opt_forcelights = GUILayout.Toggle(opt_forcelights, "Low Quality Lights (Better Performance)", "SM_TOGGLE", GUILayout.Width(170));
			
			// low spec mode
			opt_lowspec = GUILayout.Toggle(opt_lowspec, "Force For Old Hardware (eMac/P4)", "SM_TOGGLE", GUILayout.Width(170));
			
			GUILayout.EndVertical();
			
			// Visuals container
			GUILayout.EndVertical();
			
			// high score saving
			if (DEMO) GUI.enabled = false;
			// In demo mode the saving toggle and name field are drawn disabled. The name field is
			// also disabled whenever saving is off.
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Saving Options", "labeloptions");
			
			GUILayout.BeginVertical("SM_BOX_SMALL", GUILayout.Height(30));
			
			// the major choice for players to save/or not save thir scores online
			opt_saving = GUILayout.Toggle(opt_saving, "Save HighScores on Kestrel Server", "SM_TOGGLE", GUILayout.Width(170));
			
			// let players choose a name that will be displayed on the top 15 leaderboards
			GUILayout.BeginHorizontal();
			
			// will nullify when not saving...
			if (!opt_saving) GUI.enabled = false;
			
			GUILayout.Label("High Score Name");
			// The edited name is held in uname_temp, capped at 16 characters, and only becomes
			// uname after SAVE & CLOSE.
			uname_temp = GUILayout.TextField(uname_temp, 16, GUILayout.Width(130));
			GUI.enabled = true;

			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			// end saving options
			GUILayout.EndVertical();
			// end splitter for game visuals
			
			// the in game messages....
			if (DEMO) GUI.enabled = true;
			GUILayout.BeginVertical("SM_BOX_SMALL");
			GUILayout.Label("Help System", "labeloptions");
			
			GUILayout.BeginVertical("SM_BOX_SMALL", GUILayout.Height(30));
			GUILayout.BeginHorizontal();
			// don't show any popup messages in the game
			showMessages = GUILayout.Toggle(showMessages, "Show In-Game help windows", "SM_TOGGLE", GUILayout.Width(170));
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			// end help system container
			GUILayout.EndVertical();
			GUILayout.EndVertical();

			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			GUILayout.Space(5);
			GUILayout.EndHorizontal();
			GUILayout.Space(5);
			GUILayout.EndVertical();
			// Ends the group opened above under the same screen-size test.
			if (Screen.width > 799 && Screen.height > 599) GUI.EndGroup();
			
		}
		// end play options....
		
		if (fader > 0)
		{
			// Restores the unscaled matrix so the overlay covers the full screen. It then sets GUI
			// alpha to fader, so a fader of 0.5 gives a half-dark screen.
			GUI.matrix = oldMatrix;
			Color faderColor = GUI.color;
			faderColor.a = fader ;
			GUI.color = faderColor;
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "" , "black");
		}
	}
	
	
	/// <summary>
	/// Stores the new name locally first, then sends it with the user id as escaped query
	/// parameters. The reply is never read, so a failed request still leaves the local name
	/// changed.
	/// </summary>
	public IEnumerator change_highscore_name(string nm)
	{
		PlayerPrefs.SetString("uname", nm);
		uname = nm;
		
		String  myurl="http://games.kestrel.example/stuntmania/change_name.asp?new_name="+WWW.EscapeURL(nm)+"&userid="+WWW.EscapeURL(GameManager.userid);
		WWW www = new WWW(myurl);
		yield return www;
	}
	
	/// <summary>
	/// Moves fader at 2 units per second, so each leg lasts about half a second of scaled time. IN
	/// fades from black to clear. OUT fades to black, closes the options window and unpauses while
	/// the screen is fully dark, then fades back in. Any other dir does nothing.
	/// </summary>
	public IEnumerator doFader(string dir)
	{
		if (dir == "IN")
		{
			// fadein....
			fader = 1 ;
			while (fader > 0)
			{
				fader -= Time.deltaTime * 2;
				yield return null;
			}
		}
		else if (dir == "OUT")
		{
			// fade out...
			fader = 0 ;
			while (fader < 1)
			{
				fader += Time.deltaTime * 2;
				yield return null;
			}
			// close the options
			opt_gameoptions = false ;
			// Restoring timeScale here keeps the fade-in moving, since Time.deltaTime scales with
			// it.
			Time.timeScale = 1.0f;    // pausing
			pausing = false ;

			
			// fade in the new car...
			fader = 1 ;
			while (fader > 0)
			{
				fader -= Time.deltaTime * 2;
				yield return null;
			}
			// Any overshoot below zero is cleared to exactly 0.
			fader = 0;
		}
	}
	
	
	/// <summary>
	/// Sets the music volume to v but never above the player's opt_volume. With opt_volume 0.4, a v
	/// of 0.2 gives 0.2 and a v of 0.6 gives 0.4. v arrives as an untyped object, is compared
	/// through runtime operator dispatch, and is then unboxed as a float.
	/// </summary>
	public void music_volume(System.Object v)
	{
		if ( Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", v, opt_volume)) )
			audioclip.audio.volume = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(v);
		else
			audioclip.audio.volume = opt_volume;
	}
	
	public void music_stop()
	{
		if (audioclip.audio.isPlaying) audioclip.audio.Stop();
	}

	/// <summary>
	/// Plays only when the sound mode allows music and nothing is already playing, so repeated
	/// calls do not restart the track.
	/// </summary>
	public void music_start()
	{
		if ((can_music()) && !(audioclip.audio.isPlaying))  audioclip.audio.Play();
	}
	
	/// <summary>
	/// Values outside 1 to 4 leave the current clip unchanged; music_start then plays it if music
	/// is allowed and nothing is playing.
	/// </summary>
	public void music_track_change()
	{
			// music track selected...
			switch (opt_music)
			{
			case 1 :
				audioclip.audio.clip = Track1;
			break;
			case 2 :
				audioclip.audio.clip =  Track2;
			break;
			case 3 :
				audioclip.audio.clip =  Track3;
			break;
			case 4 :
				audioclip.audio.clip =  Track4;
			break;
			}
			music_start();
	}
	
	public void OnApplicationQuit() {
        audioclip.audio.Stop();
    }

    /// <summary>
    /// Modes 0 and 1 stop the music; modes 2 and 3 start it.
    /// </summary>
    public void setSound()
    {
		if (opt_sound < 2) instance.music_stop();
		else instance.music_start();
    }

    /// <summary>
    /// True for modes 1 and 3, the two that include effects.
    /// </summary>
    public bool can_sfx()
    {
        if ((opt_sound == 1) || (opt_sound == 3)) return true;
        else return false;
    }

    /// <summary>
    /// True for modes 2 and 3, the two that include music.
    /// </summary>
    public bool can_music()
    {
        if (opt_sound > 1) return true;
        else return false;
    }
    
    /// <summary>
    /// Plays a named menu sound on this object's own AudioSource, and is skipped if effects are off
    /// or that source is still playing, so rapid clicks do not stack. Switch reuses the ESC clip at
    /// half volume, Camera needs menuSound to hold at least eight clips, and unknown names play
    /// nothing.
    /// </summary>
    public void playMenuSound(string item)
    {
        if ((can_sfx()) && (!audio.isPlaying))
        {
            switch (item)
            {
                case "Normal":
                    audio.PlayOneShot(menuSound[0]);
                break;
                case "Start":
                    audio.PlayOneShot(menuSound[1]);
                break;
                case "Swoosh":
                    audio.PlayOneShot(menuSound[2]);
                break;
                case "Smack":
					audio.PlayOneShot(menuSound[3]);
				break;
				case "ESC":
					audio.PlayOneShot(menuSound[4]);
				break;
				case "HighScore":
					audio.PlayOneShot(menuSound[5]);
				break;
				case "FanFare":
					audio.PlayOneShot(menuSound[6]);
				break;
				case "Switch":
					audio.PlayOneShot(menuSound[4],0.5f);
				break;
				case "Camera":
					audio.PlayOneShot(menuSound[7]);
				break;
                default:
                break;
            }
        }
    }
    
	/// <summary>
	/// Posts iWoz as the field who and polls for up to about five seconds of game time. A timeout
	/// leaves customerok true. A reply of exactly 99 clears the stored iWoz and sets it false, and
	/// any other reply sets it true.
	/// </summary>
	public IEnumerator getCustomerOk()
	{
		string url = "http://games.kestrel.example/checkcustomerok.asp";
		
		WWWForm form = new WWWForm();
		form.AddField( "who", iWoz);
		
		float t = 0.0f;
		WWW www = new WWW(url, form);
		// A progress of 1 means the request has finished; t caps the wait.
		while(www.progress<1 && t<5) 
		{
			t += Time.deltaTime;
			yield return null;
		}

		// A request still unfinished after the wait counts as accepted, so an unreachable server
		// does not block play.
		if ( www.progress <1)
			customerok=true ;
		else if (www.data != null)
		{
			if (www.data.ToString() == "99")
			{
				// With iWoz cleared, the next launch goes straight to registration in Start.
				PlayerPrefs.SetString("iWoz", String.Empty);
				customerok = false ;
			}
			else
				customerok=true;
		}
	}
}
