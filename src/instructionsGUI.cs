/*
 * Draws a tabbed instructions screen with Unity's immediate-mode GUI and fades it in and out with
 * a full-screen overlay. Start launches the doFader coroutine, which steps the shared fader field
 * each frame. OnGUI reads fader every time it runs and draws a black box over everything else,
 * with an alpha equal to fader. OnGUI lays out a fixed 800 by 500 design, scaled down on small
 * screens and centred on large ones, with a controls picture on the left and a toolbar of help
 * pages on the right. The Back To Menu button starts the outward fade, and the title scene loads
 * only once that fade is fully opaque.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class instructionsGUI : MonoBehaviour {

	/// <summary>
	/// Skin applied at the top of each OnGUI pass; the named styles used below, such as
	/// labeloptions, labelheader, SM_BOX_SMALL and black, are looked up in it.
	/// </summary>
	public GUISkin mySkin;
	/// <summary>
	/// Pictures set in the Inspector: the two control images take turns filling the 320 pixel left
	/// column, and the six p_ textures are drawn at 64 by 64 beside each powerup description.
	/// </summary>
	public Texture2D imageKeys, imageGamepad, p_Gravity, p_Superjump, p_Nitro, p_Mirror, p_Teleport, p_Slider;


	/// <summary>
	/// Opacity of the black overlay, where 1 fully covers the screen and 0 or less means it is not
	/// drawn; it starts at 1 so the first frame is hidden before the fade-in has progressed.
	/// </summary>
	private float fader = 1.0f;
	/// <summary>
	/// One scroll offset shared by the Overview, Powerups and Game Options pages, so switching tabs
	/// carries the current offset over to the new page.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;

	private int scrollHeight = Screen.height;

	private string txtOverview = "";
	private string txtGamemodes = "";
	private string txtSupport = "";
	private string txtNews = "";
	private int txtWidth = 500;

	/// <summary>
	/// Selected tab in toolbarStrings; it is passed back into GUILayout.Toolbar on each pass so the
	/// choice survives between frames, and its value picks the case in the page switch.
	/// </summary>
	private int toolbarInt = 0;
	/// <summary>
	/// Selected sub-tab within the Game Modes page, kept even while another tab is shown.
	/// </summary>
	private int gameModesInt = 0;
	private string[] toolbarStrings = new string[] {"Overview","Game Modes","Powerups", "Playing Hints", "Game Options"};
	/// <summary>
	/// The newline splits each mode name over two lines, which is why this toolbar is drawn 44
	/// pixels high instead of 30.
	/// </summary>
	private string[] gameModes = new string[] {"Go\nCrazy","Timed\nGames","Bubble\nBonus","Trick\nMaster","Air Speed\nFreak", "Bonus\nRound Up"};
	/// <summary>
	/// Button captions indexed by controlsNum: while it is 0 the keyboard picture is shown and the
	/// button offers the gamepad, and while it is 1 the reverse.
	/// </summary>
	private string[] controls = new string[] {"Show GamePad Controls","Show Keyboard Controls"};
	private int controlsNum = 0;

	/// <summary>
	/// Begins the fade-in as soon as the object starts; the coroutine runs alongside OnGUI, which
	/// keeps drawing the overlay until fader drops to zero.
	/// </summary>
	public void Start () {
		StartCoroutine(doFader ("IN"));

	}
	
	/// <summary>
	/// Changes fader by twice the frame time each frame, so either fade lasts about half a second;
	/// at 60 frames per second that is roughly 0.033 per frame, or about 30 frames. Any string
	/// other than IN or OUT does nothing.
	/// </summary>
	public System.Collections.IEnumerator doFader (string dir) {
		if (dir == "IN") {
			fader = 1.0f;
			// The loop ends once fader reaches zero or slightly below; OnGUI draws the overlay
			// only while fader is above zero, so the last step hides it.
			while (fader > 0) {
				fader -= Time.deltaTime*2;
				yield return null;
			}
		} else if (dir == "OUT") {
			// Starts from fully transparent, whatever value fader held before.
			fader = 0.0f;
			while (fader < 1.0) {
				fader += Time.deltaTime*2;
				yield return null;
			}
			
			// Runs only after the overlay has become fully opaque, so the scene change happens
			// behind a black screen.
			Application.LoadLevel ("_title");
		}

	}
	
	/// <summary>
	/// OnGUI can run several times per frame for layout and repaint events, so the whole layout is
	/// rebuilt on each call from the fields above.
	/// </summary>
	public void OnGUI () {
		GUI.skin = mySkin;
		// Saved so the fade overlay at the end can be drawn unscaled over the whole screen even
		// when the layout is shrunk.
		Matrix4x4 oldMatrix = GUI.matrix;
		float ratioX = 1.0f, ratioY = 1.0f;
		// The layout is designed for 800 by 500, and on a smaller screen each short axis is scaled
		// separately. At 640 by 480, for example, ratioX is 0.8 and ratioY is 0.96, so the 800 by
		// 500 layout fills exactly 640 by 480.
		if (Screen.width < 800 || Screen.height < 500) {
			// The factor is fixed at 0.8 whatever the actual width, so the 800 design pixels
			// always become 640 screen pixels.
			if (Screen.width < 800) ratioX = 640/800.0f;
			if (Screen.height < 500) ratioY = 480/500.0f; 
			
			Vector3 pos = new Vector3(0,0,0);
			Quaternion rot = Quaternion.Euler(0,0,0);
			// Z stays 1 so only the two screen axes are scaled.
			Vector3 scale = new Vector3(ratioX,ratioY,1);
			
			// A pure scale about the top-left corner, with no translation or rotation, so the
			// scaled layout stays anchored at the origin.
			Matrix4x4 mtrx = Matrix4x4.TRS(pos, rot, scale);
			GUI.matrix = mtrx;
		
		}
		// On screens at least 800 by 500 the layout is centred in an 800 by 500 group; at 1024 by
		// 768 the group starts at 112, 134. When either axis is smaller, no group is opened and
		// the layout starts at the top-left under the scale matrix set above.
		if (Screen.width > 799 && Screen.height > 499) GUI.BeginGroup(new Rect(Screen.width/2 - 400,Screen.height/2 - 250,800,500));
		
		// Outer row: a 320 pixel picture column on the left, the help column on the right, and a 5
		// pixel margin at the end.
		GUILayout.BeginHorizontal(GUILayout.Width(800),GUILayout.Height(500));
		// No picture is drawn for other values of controlsNum, but the toggle below keeps it at 0
		// or 1.
		if (controlsNum == 0) GUILayout.Label(imageKeys,GUILayout.Width(320),GUILayout.Height(500));
		else if (controlsNum == 1) GUILayout.Label(imageGamepad,GUILayout.Width(320),GUILayout.Height(500));
		// Right-hand column: a 20 pixel top gap, the 30 pixel tab bar, the 405 pixel page box and
		// the 30 pixel button row, which come to 485 plus any spacing the skin adds within the 500
		// pixel height.
		GUILayout.BeginVertical();
		GUILayout.Space (20);
			// Tab bar; the returned index is stored straight back, so a click changes the page on
			// the next pass.
			toolbarInt = GUILayout.Toolbar(toolbarInt, toolbarStrings,GUILayout.Height(30));
		// Fixed-height box holding the selected page, so the button row after it stays in the same
		// place whichever page is shown.
		GUILayout.BeginVertical("SM_BOX_SMALL",GUILayout.Height(405));
		switch (toolbarInt) {
			
			case 0:
			GUILayout.BeginVertical();
			// The page text scrolls inside this view; the 10 pixel space after it sits below the
			// scroll area.
			scrollPosition = GUILayout.BeginScrollView((scrollPosition));
			GUILayout.Label ("Welcome to the StuntMANIA instructions","labeloptions");
			GUILayout.Label ("StuntMANIA is a very easy game to play and a fun and challenging game to master. It will thoroughly entertain you with it’s many game play modes and free form style.");
			GUILayout.Space(10);
			// The version text is read from GameManager on every pass.
			GUILayout.Label ("What’s new in StuntMANIA v"+GameManager.version+" ?","labeloptions");
			GUILayout.Label ("- Brand new Audio Effects.","labelheader");
			GUILayout.Label ("- Car skid marks and skids","labelheader");
			GUILayout.Label ("- Improved driving and jumps off ramps ","labelheader");
			GUILayout.Label ("- New Visual Effect for Nitro","labelheader");
			GUILayout.Label ("- Many performance optimisations.","labelheader");
			GUILayout.Label ("- General fixes and maintenance.","labelheader");
			GUILayout.Space(10);
			GUILayout.Label ("Controlling Your Cars","labeloptions");
			GUILayout.Label ("The cars in StuntMANIA can be controlled with your keyboard and/or a GamePad. The controls for the keyboard are visible on the left of this screen. You can see the GamePad controls buy clicking on the [SHOW GAMEPAD CONTROLS] button below.");
			GUILayout.Label ("We have based GamePad compatibility in StuntMANIA around the Logitech range of GamePads, that are availabe for both MAC and PC.");
			GUILayout.Label ("You can view the keyboard controls at any stage during your level by Pausing your game with the P key.");
			GUILayout.EndScrollView();
			GUILayout.Space(10);
			GUILayout.EndVertical();
			break;	
			
			case 1:
			GUILayout.BeginVertical();
			// Sub-tabs for the six modes; the returned index selects which description is drawn
			// below, with cases 0 to 5 in the same order as gameModes.
			gameModesInt = GUILayout.Toolbar(gameModesInt, gameModes,GUILayout.Height(44));
			switch (gameModesInt) {
				
				case 0:
				GUILayout.Label ("Just Go Crazy","labeloptions");
				GUILayout.Label("Your aim in Just Go Crazy is to have fun, muck around, explore each level, try new tricks and well... just go crazy!\n\nThere is no specific goal in the game play mode... each level is just an open playing field, so you can explore and play.\n\nYou will earn scores in this game play mode by performing stunts and tricks, collecting bonuses and powerups etc., that will be saved on the high scores server, and your ranks will reflect what you achieve in this mode, so try to accumulate as high a score as possible if you are rank conscious.\n\nTo finish this game play mode, simply hit ESC to go to the high scores list.");
				break;
				
				case 1:
				GUILayout.Label ("Timed Games","labeloptions");
				GUILayout.Label("Timed Games are just like Go Crazy games, but you get to select a limited time to play for.\n\nYou have the choice of playing for 60, 120, 180 and 360 seconds and your main aim is to achieve the highest score you can in the limited time you choose to play for.\n\nYou can press ESC at any time during the game to go back to the main menu.");
				break;
				
				case 2:
				GUILayout.Label ("Bubble Bonus","labeloptions");
				GUILayout.Label("Your aim in Bubble Bonus is to drive around and collect the 21 numbered bonuses in the correct order as quick as you can.\n\nFor each bonus collected in the correct order you gain points, for each incorrect bonus you lose points. The placement of each bonus is random for each game, but you have a blue arrow on top of your car that will always point to the next bubble!\n\nYou must collect all 21 bubbles to finish the game. You can press ESC at any time during the game to go back to the main menu.");
				break;
				
				case 3:
				GUILayout.Label ("Trick Master","labeloptions");
				GUILayout.Label("Your aim in Trick Master is to become the ultimate trick master!\n\nTo pass this challenge you must perform 20 SuperSpins, 10 Hangtimes and 10 Wheelies as quick as possible.\n\nYour spot on the high scores ladder is based on how quickly you can complete the range of tricks.\n\nYou must perform all tricks to finish the game. You can press ESC at any time during the game to go back to the main menu.");
				break;
				
				case 4:
				GUILayout.Label ("Air Speed Freak","labeloptions");
				GUILayout.Label("Your aim of Air Speed Freak is to earn 1,000,000 air points as quickly as possible. You accomplish this by traveling as fast as you can while you are airborne!\n\nDrive off ramps, jumps, hills and platforms as fast as you can and watch your air time score go up. The faster you are traveling in the air, the quicker your score goes up.\n\nUse your power-ups to help you achieve the most airtime.\n\nYou must reach 1,000,000 air point to finish the game.\n\nYou can press ESC at any time during the game to go back to the main menu.");
				break;
				
				case 5:
				GUILayout.Label ("Bonus Roundup","labeloptions");
				GUILayout.Label("Your aim in Bonus Roundup is to collect 80% in total of all of the green, yellow and pink bonuses in each level as quickly as possible.\n\nThis sounds easier than it is though, because we have made sure that some bonuses in every level are fairly hard to get to.\n\nYou will really need to practice how to jump and fly through the air as far and high as you can if you are going to get the harder ones. Some bonuses are also only possible to get to via the Teleport Powerup.\n\nYou will be shown how many bonuses in total you need to collect to finish the game. You can press ESC at any time during the game to go back to the main menu.");
				break;
			}
			GUILayout.EndVertical();
			break;	
			
			
			case 2:
			scrollPosition = GUILayout.BeginScrollView((scrollPosition));
			GUILayout.BeginVertical();
			// Each of the six powerup entries uses the same layout: a horizontal row with a 64 by
			// 64 icon, then a column holding a heading and its description.
			GUILayout.BeginHorizontal();
			GUILayout.Label (p_Gravity,GUILayout.Width(64),GUILayout.Height(64));
			GUILayout.BeginVertical();
			GUILayout.Label ("GRAVITY","labelheader");
			GUILayout.Label("Collect this powerup and then use your [ and ] keys to adjust gravity! Turning gravity down will give you more airtime and allow you to perform more spectacular tricks! As you adjust the gravity with the [ and ] keys, you will see the gravity icon change to indicate how much gravity is being applied.");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label (p_Mirror,GUILayout.Width(64),GUILayout.Height(64));
			GUILayout.BeginVertical();
			GUILayout.Label ("MIRROR","labelheader");
			GUILayout.Label("Instantly rotate your cars direction 180 degrees... great for bonus pickups and getting out of the tricky corners and locations!");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label (p_Nitro,GUILayout.Width(64),GUILayout.Height(64));
			GUILayout.BeginVertical();
			GUILayout.Label ("NITRO","labelheader");
			GUILayout.Label("Increase your speed for a limited time to gain extra lift off ramps and jumps. Your Nitro ability automatically replenishes over time so you never run out. Watch the nitro icon to see how much nitro you have.");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label (p_Superjump,GUILayout.Width(64),GUILayout.Height(64));
			GUILayout.BeginVertical();
			GUILayout.Label ("SUPERJUMP","labelheader");
			GUILayout.Label("Greatly increase your stunt car's jumping height to give you more airtime and further reach when jumping off ramps. Use this powerup with the Gravity and Nitro Powerups to travel huge distances through the air.");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label (p_Teleport,GUILayout.Width(64),GUILayout.Height(64));
			GUILayout.BeginVertical();
			GUILayout.Label ("TELEPORT","labelheader");
			GUILayout.Label("Instantly teleport to the most difficult part of each level. You only get three Teleports, so use them wisely. Be careful how fast you are traveling when you teleport as you may not land where you expect!");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label (p_Slider,GUILayout.Width(64),GUILayout.Height(64));
			GUILayout.BeginVertical();
			GUILayout.Label ("MEGA DRIFT","labelheader");
			GUILayout.Label("Increase your mid air drift by collecting this new powerup. Ideal for getting your car to those tricky to get to places.");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			GUILayout.EndScrollView();
			GUILayout.EndVertical();
			break;	
			
			case 3:
			// The hints page has no scroll view, so its text has to fit inside the 405 pixel box.
			GUILayout.BeginVertical();
			GUILayout.Label ("How do I earn higher scores?","labeloptions");
			GUILayout.Label ("There are many ways of earning scores in StuntMANIA!pro. Collecting bonuses is an obvious way, but you can also perform tricks by spinning your car as fast as you can and staying airborne as long as you can.\n\nSpin my car? Yes, your spinout score will accumulate faster when your car is spinning faster, so you are encouraged to slam your car into things, jump off things and experiment a lot, but most importantly, just have fun!");
			GUILayout.Label ("You can also control your car's spin while mid-air using the SHIFT + ARROW keys. When you hold down your SHIFT key, you will see an arrow key help guide pop up at the bottom of your screen.");
			GUILayout.Label ("While you are on the ground, holding the SHIFT key and the UP ARROW key will make your car perform a wheelie. See if you can make your wheels glow whle doing wheelies!");
		GUILayout.Label ("Ay hidden and bonus stuff to find?","labeloptions");
		GUILayout.Label ("Of course! There are some additional ways of earning bonus points that we want you to find for yourself. They are worth a lot of points and some but not all can be performed in most levels.");
		GUILayout.EndVertical();
		break;

		case 4:
		GUILayout.BeginVertical();
		// This introduction sits before the scroll view, so it stays fixed while the option list
		// scrolls beneath it.
		GUILayout.Label("The Game Options offer you a large range of tweak-ability in game visuals that may make the game look better when turned on. Please keep in mind that turning some of these settings on may also dramatically decrease performance of the game if your computer is not fast enough to use them.");
		scrollPosition = GUILayout.BeginScrollView((scrollPosition));
		GUILayout.Label ("Steering Sensitivity","labelheader");
		GUILayout.Label ("Increasing the steering sensitivity will make your vehicle turn sharper and faster.");
		GUILayout.Label ("Steering Return","labelheader");
		GUILayout.Label ("Increasing this option will make your vehicle straighten back up faster and snappier.");
		GUILayout.Label ("High Speed Turning Sensitivity","labelheader");
		GUILayout.Label ("This will allow you to set how sensitive the turning is when travelling fast.");
		GUILayout.Label ("Sound Settings","labelheader");
		GUILayout.Label ("Allows you to change between hearing just music, just sound effects, music and sound effects or no sound at all.");
		GUILayout.Label ("Music Volume","labelheader");
		GUILayout.Label ("Change the volume of teh music in game.");
		GUILayout.Label ("Rear View Mirror","labelheader");
		GUILayout.Label ("This will allow you to turn on the rear view mirror and select its on screen location.");
		GUILayout.Label ("Speedo","labelheader");
		GUILayout.Label ("This will turn the speedometer on and off. You can also use the E key in game.");
		GUILayout.Label ("FPS Counter","labelheader");
		GUILayout.Label ("This will show you how many frames per second your graphics card is achieving. If it falls below 40 frames per second try turning OFF some of these options:\nReal Shadows, Camera Motionblur, Camera Glow, Rear View Mirror.");
		GUILayout.Label ("Car Visual FX","labelheader");
		GUILayout.Label ("This will allow you to turn on/of the Visual FX & Particles on the Car, like the yellow trails.");
		GUILayout.Label ("Car Exhaust Lights","labelheader");
		GUILayout.Label ("This will allow you to turn on/of the exhaust lights from the cars. The exhaust lights take a lot of CPU power to have on.");
		GUILayout.Label ("Include Bonuses","labelheader");
		GUILayout.Label ("Turn the bonuses on/off in your games.");
		GUILayout.Label ("Include Bonus Lights","labelheader");
		GUILayout.Label ("Turning this on will make the Bonuses light up your level. This can be expensive on the CPU.");
		GUILayout.Label ("Include Powerups","labelheader");
		GUILayout.Label ("Turn the Powerups on/off in your games.");
		GUILayout.Label ("Include Driving Obstacles", "labelheader");
		GUILayout.Label ("Includes obstacles like crates and witches' hats in levels that you can drive into and push around.");
		GUILayout.Label ("Default Camera View","labelheader");
		GUILayout.Label ("Selects the starting camera view when you start a game.");
		GUILayout.Label ("Camera Rotation Dampening","labelheader");
		GUILayout.Label ("Selects whether to snap the main camera back quickly behind the car (dampening off) or keep the camera fairly loose as it travels around you (On - Default way the camera usually works).");
		GUILayout.Label ("Use Real Shadows","labelheader");
		GUILayout.Label ("This option will turn on Real Shadow Calculation in your games, but at an extreme hit to performance. Be careful turning this on.");
		GUILayout.Label ("Environment Casts Shadows","labelheader");
		GUILayout.Label ("This option will turn will the objects in each level to cats Real Shadows. This looks great, but it adds an extreme hit to performance. Be careful turning this on.");
		GUILayout.Label ("Camera Motionblur","labelheader");
		GUILayout.Label ("This option adds a nice motionblur effect. Turning this option on may cause the game to perform slower.");
		GUILayout.Label ("Scaling Motionblur","labelheader");
		GUILayout.Label ("This option adds a better looking MotionBlur, giving you more sense of speed. Yes, this will tax your CPU, so be careful when turning on.");
		GUILayout.Label ("Camera Glow","labelheader");
		GUILayout.Label ("Turning this option on gives a nice glow effect. This option may also cause the game to perform slower.");
		GUILayout.Label ("Optimum Night Time Visuals","labelheader");
		GUILayout.Label ("Turning this option on will set your game to look the best when playing in Night Time Modes.");
		GUILayout.Label ("Low Quality Lights","labelheader");
		GUILayout.Label ("Will lower the visual quality of the lights in each level, but will improve speed performance in game.");
		GUILayout.Label ("Force For Old Hardware","labelheader");
		GUILayout.Label ("Turning this option on will force all Higher Quality settings off to improve performance on older hardware. This will over-ride your other settings.");
		GUILayout.Label ("Save Scores on S3 Server","labelheader");
		GUILayout.Label ("Turning this option on will save your scores to Quamelin’s global server, allowing you to compare your rank to other players around the world. You must have an active internet connection at the time of saving for this option to work. If this option is off, your scoreswill not be saved.");
		GUILayout.Label ("High Score name","labelheader");
		GUILayout.Label ("This is where you can change your name on the High Score ladder. When you change your name, all of your scores on the ladder will be updated.");
		GUILayout.Label ("Show In-Game Help Windows","labelheader");
		GUILayout.Label ("Turning this off will stop the help windows from showing during your game. Alternately, you can turn each of them off as they pop up.");
		GUILayout.Space(10);
		GUILayout.Label ("System Details","labeloptions");
		// These values are queried from SystemInfo each time the page is drawn; graphicsMemorySize
		// is reported in megabytes, hence the mb suffix.
		GUILayout.Label ("Graphics Vendor:\t"+SystemInfo.graphicsDeviceVendor,"labelheader");
		GUILayout.Label ("Graphics Device:\t"+SystemInfo.graphicsDeviceName,"labelheader");
		GUILayout.Label ("Graphics Version:\t"+SystemInfo.graphicsDeviceVersion,"labelheader");
		GUILayout.Label ("Graphics Memory:\t"+SystemInfo.graphicsMemorySize+"mb","labelheader");
		GUILayout.EndScrollView();
		GUILayout.Space(10);
		GUILayout.EndVertical();
		break;
			
		}
		// Closes the page box; the button row below is drawn under every tab.
		GUILayout.EndVertical();
		GUILayout.BeginHorizontal();
		// Plays the menu sound and then flips controlsNum between 0 and 1, which swaps both the
		// left picture and this button's caption on the next pass.
		if (GUILayout.Button(controls[controlsNum],GUILayout.Height(30))) {
			GameManager.instance.playMenuSound ("Normal");
			controlsNum++; if (controlsNum > 1) controlsNum = 0;
		}
		// Pushes the Back button to the right edge of the row.
		GUILayout.FlexibleSpace();	
		// Only starts the fade-out; doFader loads the scene once the overlay turns opaque.
		if (GUILayout.Button("Back To Menu",GUILayout.Height(30))) {
			GameManager.instance.playMenuSound ("Normal");
			StartCoroutine(doFader ("OUT"));
		}
		
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.Space(5);
		GUILayout.EndHorizontal();
		
		// Uses the same condition as the BeginGroup call, so the group is closed only when it was
		// opened.
		if (Screen.width > 799 && Screen.height > 499) GUI.EndGroup();
		
		// The overlay is drawn last so it sits on top of the whole screen.
		if (fader > 0) {
			// Restores the matrix saved at the start, so the box covers the real screen size
			// instead of the scaled design size.
			GUI.matrix = oldMatrix;
			Color faderColor = GUI.color;
			// Only the alpha of the current GUI colour changes, leaving its colour channels as
			// they were; the black style supplies the box's look.
			faderColor.a = fader;
			GUI.color = faderColor;
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"","black");
		}
	}
}
