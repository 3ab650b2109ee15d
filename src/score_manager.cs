/*
 * Runs the post-game score screen. Awake maps the mode just played onto a game-type filter. Start,
 * when a game has just ended, computes the final score from GameManager counters, may post it,
 * then launches the rank and high-score requests and builds the personal stats panel. OnGUI draws
 * these panels with filter and paging buttons; each filter change rewrites a GameManager filter,
 * resets paging and refetches through GetScores, whose URL comes from WhichScores. State is shared
 * through GameManager statics and PlayerPrefs, and readyPage holds the buttons while a fetch is
 * running.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class score_manager : MonoBehaviour
{
    /// <summary>
    /// Skin applied in OnGUI; every style named there, such as opt_background, SM_BOX,
    /// SM_BOX_SMALL, labelc and scoresfont, is looked up in it.
    /// </summary>
    public GUISkin mySkin;
    /// <summary>
    /// Rank panel text, filled by GetRanks from the server reply or from a demo or error message.
    /// </summary>
    private string myRank = string.Empty;
    /// <summary>
    /// High-score list text; GetScores first sets a loading message, then puts in the first '@'
    /// part of the reply or an error message.
    /// </summary>
    private string myScore = string.Empty;
    /// <summary>
    /// Personal stats panel text, rebuilt in Start once a positive score exists.
    /// </summary>
    private string myStat = "You dont have any game stats yet!";
    /// <summary>
    /// When true, OnGUI draws only the save-error dialog instead of the score screen; PostScores
    /// sets it and the Continue button clears it.
    /// </summary>
    private bool scorePostError = false;
    /// <summary>
    /// Button captions that mirror the current filter values; each caption is updated together with
    /// its filter so the label matches what the server is asked for.
    /// </summary>
    private string scores_txt = "My Scores";
    private string game_txt = "Crazy Games";
    private int cars = 0;
    private string cars_txt = "All Cars";
    private int env = 1;
    private string env_txt = "All Levels";
    /// <summary>
    /// Day/night filter for the list: 0 all, 1 day, 2 night. It lives only in this field, so it
    /// starts at 0 on each visit, and it is sent as the tim parameter.
    /// </summary>
    private int tim = 0;
    private string tim_txt = "All Times";
    /// <summary>
    /// cur and recs come from the last score reply; the Next button is enabled only while cur is
    /// below recs.
    /// </summary>
    private int cur = 0;
    private int recs = 0;
    /// <summary>
    /// False while a score fetch or save is running; it disables the filter and paging buttons so
    /// requests do not pile up.
    /// </summary>
    private bool readyPage = false;
    /// <summary>
    /// Game duration sent to the server as gameTime; Start fills it from gameTime for timed games
    /// and from gameTimer for the other modes.
    /// </summary>
    private float tm = 0f;
    /// <summary>
    /// Opacity of the full-screen black overlay, from 1 (black) to 0 (clear); it starts at 1 so the
    /// screen fades in.
    /// </summary>
    private float fader = 1f;

    /// <summary>
    /// Picks the game-type filter for the high-score list from the mode just played and stores it
    /// in PlayerPrefs, so the list opens on the same kind of game. Crazy maps to 1, the timed
    /// durations 60/120/180/360 map to 3 through 6, and the other modes map to 7 through 10, the
    /// same numbers the game button in OnGUI cycles through.
    /// </summary>
    public void Awake()
    {
        if (GameManager.gameMode == "crazy")
        {
            // The caption already defaults to Crazy Games, so only the filter is set here.
            GameManager.filterGS = 1;
            PlayerPrefs.SetInt("filterGS", 1);
        }
        else
        {
            // timed mode
            if (GameManager.gameMode == "timed")
            {
                // Exact comparisons: a duration other than these four leaves filterGS and game_txt
                // as they were.
                double gametime = GameManager.gameTime;
                if (gametime == 60.0)
                {
                    GameManager.filterGS = 3;
                    PlayerPrefs.SetInt("filterGS", 3);
                    game_txt = "Timed - 60sec";
                }
                else if (gametime == 120.0)
                {
                    GameManager.filterGS = 4;
                    PlayerPrefs.SetInt("filterGS", 4);
                    game_txt = "Timed - 120sec";
                }
                else if (gametime == 180.0)
                {
                    GameManager.filterGS = 5;
                    PlayerPrefs.SetInt("filterGS", 5);
                    game_txt = "Timed - 180sec";
                }
                else if (gametime == 360.0)
                {
                    GameManager.filterGS = 6;
                    PlayerPrefs.SetInt("filterGS", 6);
                    game_txt = "Timed - 360sec";
                }
            }
            else
            {
                // 1to21
                if (GameManager.gameMode == "1to21")
                {
                    GameManager.filterGS = 7;
                    PlayerPrefs.SetInt("filterGS", 7);
                    game_txt = "Bubble Bonus";
                }
                else
                {
                    // Trick
                    if (GameManager.gameMode == "Trick")
                    {
                        GameManager.filterGS = 8;
                        PlayerPrefs.SetInt("filterGS", 8);
                        game_txt = "Trick Master";
                    }
                    else
                    {
                        // speed
                        if (GameManager.gameMode == "speed")
                        {
                            GameManager.filterGS = 9;
                            PlayerPrefs.SetInt("filterGS", 9);
                            game_txt = "Speed Freak";
                        }
                        else
                        {
                            // bonus
                            if (GameManager.gameMode == "bonus")
                            {
                                GameManager.filterGS = 10;
                                PlayerPrefs.SetInt("filterGS", 10);
                                game_txt = "Bonus Roundup";
                            }
                        }
                    }
                }
            }
        }
        // The level and car filters go back to all on every entry, so only the game-type filter
        // carries over from play.
        GameManager.filterL = 0;
        GameManager.filterC = 0;
    }

    /// <summary>
    /// Runs once after Awake. If a game just ended, it scores it and may post it before the lists
    /// are fetched, so the new entry can appear in them; then it sets the captions, starts the
    /// fetches, builds the stats text and fades in.
    /// </summary>
    public IEnumerator Start()
    {
        if (GameManager.gameRunning)
        {
            // Cleared first so the scoring block runs only once per finished game.
            GameManager.gameRunning = false;
            if (GameManager.gameMode == "timed")
            {
                // Timed games scale rotation and bonus points by (420 - duration) / 60: a 60 s
                // game multiplies them by 6, 120 s by 5, 180 s by 4 and 360 s by 1.
                var gametime = (420f - GameManager.gameTime) / 60f;
                // The tail is the same in every mode: each hang time is worth 2500, and each super
                // spin and each wheelie 250. For example, 2 hang times and 4 wheelies add 5000 +
                // 1000 = 6000.
                GameManager.genScore = (GameManager.rotScore * gametime) + (GameManager.bonScore * gametime) + (GameManager.hangTime * 2500) + (GameManager.superSpin * 250) + (GameManager.Wheelie * 250);
                tm = GameManager.gameTime;
            }
            else if (GameManager.gameMode == "crazy")
            {
                // Crazy mode adds raw rotation and bonus points with no time factor.
                GameManager.genScore = GameManager.rotScore + GameManager.bonScore + (GameManager.hangTime * 2500) + (GameManager.superSpin * 250) + (GameManager.Wheelie * 250);
                tm = GameManager.gameTimer;
            }
            else if (GameManager.gameMode == "1to21")
            {
                // Adds bubble points times ten divided by the timer, made an integer by parseInt;
                // for example, 50 bubble points over a 25 s timer give 50 * 10 / 25 = 20.
                GameManager.genScore = UnityBuiltins.parseInt(GameManager.bubbleScore * 10 / GameManager.gameTimer) + (GameManager.rotScore + GameManager.bonScore + (GameManager.hangTime * 2500) + (GameManager.superSpin * 250) + (GameManager.Wheelie * 250));
                tm = GameManager.gameTimer;
            }
            else if (GameManager.gameMode == "Trick")
            {
                // Trick mode rewards speed: 5,000,000 divided by the elapsed timer, so 100 s gives
                // 50,000 and 50 s gives 100,000.
                GameManager.genScore = UnityBuiltins.parseInt(5000000 / GameManager.gameTimer) + (GameManager.rotScore + GameManager.bonScore + (GameManager.hangTime * 2500) + (GameManager.superSpin * 250) + (GameManager.Wheelie * 250));
                tm = GameManager.gameTimer;
            }
            else if (GameManager.gameMode == "speed")
            {
                // Speed mode adds a flat 1,000,000 on top of the common tail.
                GameManager.genScore = 1000000 + (GameManager.rotScore + GameManager.bonScore + (GameManager.hangTime * 2500) + (GameManager.superSpin * 250) + (GameManager.Wheelie * 250));
                tm = GameManager.gameTimer;
            }
            else if (GameManager.gameMode == "bonus")
            {
                // Bonus mode uses bonus points times ten divided by the timer in place of the
                // plain bonus points (300 over 60 s gives 50) and keeps the rotation points.
                GameManager.genScore = UnityBuiltins.parseInt(GameManager.bonScore * 10 / GameManager.gameTimer) + (GameManager.rotScore + (GameManager.hangTime * 2500) + (GameManager.superSpin * 250) + (GameManager.Wheelie * 250));
                tm = GameManager.gameTimer;
            }
            // Each enabled power-up adds 2000 after the mode score, so all five together add
            // 10,000.
            if (GameManager.nitroEnabled)
            {
                GameManager.genScore += 2000;
            }
            if (GameManager.teleportEnabled)
            {
                GameManager.genScore += 2000;
            }
            if (GameManager.mirrorEnabled)
            {
                GameManager.genScore += 2000;
            }
            if (GameManager.superjumpEnabled)
            {
                GameManager.genScore += 2000;
            }
            if (GameManager.gravityEnabled)
            {
                GameManager.genScore += 2000;
            }
            // Waits for the post so the server has the score before the rank and list requests
            // below. The 1to21 mode posts even a zero score. With saving turned off, the player
            // can still use the Save Score button.
            if (((GameManager.genScore > 0) || (GameManager.gameMode == "1to21")) && GameManager.opt_saving)
            {
                yield return StartCoroutine_Auto(this.PostScores());
            }
        }
        // Matches the scores toggle caption to the stored filterHS value (1 for own scores, 0 for
        // everyone).
        var filter = GameManager.filterHS;
        if (filter == 1)
        {
            scores_txt = "My Scores";
        }
        else if (filter == 0)
        {
            scores_txt = "All Scores";
        }
        // The car captions follow the same numbering as the car cycle in OnGUI.
        var car = GameManager.filterC;
        if (car == 0)
        {
            cars_txt = "All Cars";
        }
        else if (car == 1)
        {
            cars_txt = "Razor";
        }
        else if (car == 2)
        {
            cars_txt = "Buzz";
        }
        else if (car == 3)
        {
            cars_txt = "Flame";
        }
        else if (car == 4)
        {
            cars_txt = "Truk";
        }
        else if (car == 5)
        {
            cars_txt = "Trike";
        }
        else if (car == 6)
        {
            cars_txt = "The General";
        }
        else if (car == 7)
        {
            cars_txt = "Hummer";
        }
        else if (car == 8)
        {
            cars_txt = "Zorg";
        }
        else if (car == 9)
        {
            cars_txt = "Striker";
        }
        // Both requests run at the same time and are not awaited; OnGUI shows each text as soon as
        // its request finishes.
        StartCoroutine_Auto(this.GetRanks());
        StartCoroutine_Auto(this.GetScores());
        // Stats are built only for a positive score; zero or a negative score shows a placeholder.
        if (GameManager.genScore < 1)
        {
            if (GameManager.DEMO)
            {
                myStat = "No Game Stats in Demo.";
            }
            else
            {
                myStat = "You dont have any game stats yet!";
            }
        }
        else
        {
            string carid = string.Empty;
            // car_choice and env_choice count from 1; a value outside the listed ones leaves the
            // id empty and that row blank.
            var carChoice = GameManager.car_choice;
            if (carChoice == 1)
            {
                carid = "RAZOR";
            }
            else if (carChoice == 2)
            {
                carid = "BUZZ";
            }
            else if (carChoice == 3)
            {
                carid = "FLAME";
            }
            else if (carChoice == 4)
            {
                carid = "TRUK";
            }
            else if (carChoice == 5)
            {
                carid = "TRIKE";
            }
            else if (carChoice == 6)
            {
                carid = "THE GENERAL";
            }
            else if (carChoice == 7)
            {
                carid = "HUMMER";
            }
            else if (carChoice == 8)
            {
                carid = "ZORG";
            }
            else if (carChoice == 9)
            {
                carid = "STRIKER";
            }
            string levelid = string.Empty;
            var envChoice = GameManager.env_choice;
            if (envChoice == 1)
            {
                levelid = "TRIXTER PARK";
            }
            else if (envChoice == 2)
            {
                levelid = "DIRT ZONE";
            }
            else if (envChoice == 3)
            {
                levelid = "CONSTRUCTION CITY";
            }
            else if (envChoice == 4)
            {
                levelid = "PINBALL HEAVEN";
            }
            else if (envChoice == 5)
            {
                levelid = "BOXED IN";
            }
            else if (envChoice == 6)
            {
                levelid = "CLEAN YOUR ROOM";
            }
            else if (envChoice == 7)
            {
                levelid = "CASTLE KEEP";
            }
            else if (envChoice == 8)
            {
                levelid = "EGYPTIAN SANDS";
            }
            else if (envChoice == 9)
            {
                levelid = "ORIENTAL EXPRESS";
            }
            else if (envChoice == 10)
            {
                levelid = "LUNAR BASE";
            }
            else if (envChoice == 11)
            {
                levelid = "SAND BOX";
            }

            // Falls back to the upper-cased mode name when none of the known modes match.
            string gamemodeid = GameManager.gameMode.ToString().ToUpper();
            var type = GameManager.gameMode.ToString().ToUpper();
            if (type == "CRAZY")
            {
                gamemodeid = "GO CRAZY";
            }
            else if (type == "TIMED")
            {
                // Timed games show their fixed duration; the other modes show the elapsed timer in
                // seconds.
                gamemodeid = "TIMED " + GameManager.gameTime;
            }
            else if (type == "1TO21")
            {
                gamemodeid = "BUBBLE BONUS (" + GameManager.gameTimer + "secs)";
            }
            else if (type == "TRICK")
            {
                gamemodeid = "TRICK MASTER (" + GameManager.gameTimer + "secs)";
            }
            else if (type == "SPEED")
            {
                gamemodeid = "SPEED FREAK (" + GameManager.gameTimer + "secs)";
            }
            else if (type == "BONUS")
            {
                gamemodeid = "BONUS ROUNDUP (" + GameManager.gameTimer + "secs)";
            }
            var bons = ((GameManager.genScore - GameManager.bonScore) - GameManager.rotScore);
            if (bons < 0)
            {
                bons = 0;
            }
            // Each label is padded with spaces to one width, and counts are zero-padded, so a
            // total of 12345 shows as 0012345 and 7 wheelies as 007.
            myStat = "Car:           " + carid.PadRight(10, ' ') + "\n";
            myStat += "Level:         " + levelid.ToString().PadRight(22, ' ') + "\n";
            myStat += "Game Type:     " + gamemodeid.ToString().PadRight(10, ' ') + "\n\n";
            myStat += "TOTAL Score:   " + GameManager.genScore.ToString().PadLeft(7, '0') + "\n\n";
            myStat += "SuperSpins:    " + GameManager.superSpin.ToString().PadLeft(3, '0') + "\n";
            myStat += "HangTimes:     " + GameManager.hangTime.ToString().PadLeft(3, '0') + "\n";
            myStat += "Wheelies:      " + GameManager.Wheelie.ToString().PadLeft(3, '0') + "\n";
            myStat += "Hard To Reach: " + GameManager.hardtoreach_num.ToString().PadLeft(3, '0') + "\n";
            myStat += "Out Of Arena:  " + GameManager.outofarena_num.ToString().PadLeft(3, '0') + "\n";
            // Demo builds compute the text but then replace it, so no stats are shown.
            if (GameManager.DEMO)
            {
                myStat = "No Game Stats in Demo.";
            }
        }
        // Starts only after any score post has finished, so the screen stays black while saving.
        StartCoroutine_Auto(this.doFader("IN"));
        yield break;
    }

    /// <summary>
    /// Moves fader by 2 units per second, so either direction takes about half a second. IN goes
    /// from black to clear. OUT goes to black and only then loads the _title scene, so the scene
    /// change happens behind a fully covered screen. Any other argument does nothing.
    /// </summary>
    public IEnumerator doFader(string dir)
    {
        if (dir == "IN")
        {
            fader = 1f;
            while (fader > 0f)
            {
                fader -= Time.deltaTime * 2;
                yield return null;
            }
        }
        else if (dir == "OUT")
        {
            fader = 0f;
            while (fader < 1f)
            {
                fader += Time.deltaTime * 2;
                yield return null;
            }
            Application.LoadLevel("_title");
        }
        yield break;
    }

    /// <summary>
    /// Draws either the save-error dialog or the score screen, then the fade overlay on top. The
    /// layout is built for 800x600 and is shrunk by a GUI matrix on smaller screens.
    /// </summary>
    public void OnGUI()
    {
        // Kept so the fade overlay can be drawn unscaled over the whole screen after the layout's
        // scaling.
        var oldMatrix = GUI.matrix;
        if (scorePostError)
        {
            GUI.skin = mySkin;
            GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty, "opt_background");
            int fullScreenX = 150;
            int fullScreenY = 100;
            // Centers a 300x200 dialog: the group starts 150 px left of and 100 px above the
            // screen center.
            GUI.BeginGroup(new Rect((int)(Screen.width / 2f - fullScreenX), (int)(Screen.height / 2f - fullScreenY), fullScreenX * 2, fullScreenY * 2));
            GUILayout.BeginVertical("Box", GUILayout.Width(300f), GUILayout.Height(200f));
            GUILayout.Space(10f);
            GUILayout.Label("There was an error saving your score.\n\nThere is a problem connecting to the\nContoso scores server.\n\nPlease check your internet connection.", "labelc");
            GUILayout.Space(10f);
            GUILayout.BeginHorizontal();
            GUILayout.Space(90f);
            if (GUILayout.Button("Continue", GUILayout.Width(100f), GUILayout.Height(24f)))
            {
                GameManager.instance.playMenuSound("Normal");
                // Only dismisses the dialog; nothing is resent here.
                scorePostError = false;
            }
            GUILayout.Space(90f);
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUI.EndGroup();
        }
        else
        {
            GUI.skin = mySkin;
            GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty, "opt_background");
            int fullWidth = 800;
            int fullHeight = 600;
            var scaleX = 1f;
            var scaleY = 1f;
            // Each short axis is scaled by 0.8 on its own, so at 640x480 the 800x600 layout maps
            // onto 640x480; when only one axis is short, only that one is scaled.
            if (Screen.width < fullWidth || Screen.height < fullHeight)
            {
                if (Screen.width < fullWidth)
                {
                    fullWidth = 640;
                    scaleX = 640f / 800f;
                }
                if (Screen.height < fullHeight)
                {
                    fullHeight = 480;
                    scaleY = 480f / 600f;
                }
                GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, 0), new Vector3(scaleX, scaleY, 1));
            }
            // On screens of at least 800x600 the layout is centered in a group; otherwise it
            // starts at the top-left under the scaling matrix.
            if (Screen.width > 799 && Screen.height > 599)
            {
                GUI.BeginGroup(new Rect(Screen.width / 2 - 400, Screen.height / 2 - 300, 800, 600));
            }
            GUILayout.BeginVertical(GUILayout.Width(800), GUILayout.Height(600));
            GUILayout.Space(5);
            GUILayout.BeginHorizontal();
            GUILayout.Space(5);
            GUILayout.BeginVertical("SM_BOX", GUILayout.Width(790), GUILayout.Height(590));
            GUILayout.Label("Personal Game Stats", "labeloptions");
            GUILayout.BeginHorizontal();
            GUILayout.Space(5);
            GUILayout.BeginVertical("SM_BOX_SMALL", GUILayout.Width(380), GUILayout.Height(150));
            GUILayout.BeginHorizontal();
            GUILayout.Space(10);
            GUILayout.Label(myRank, "scoresfont");
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.BeginVertical("SM_BOX_SMALL", GUILayout.Width(260), GUILayout.Height(150));
            GUILayout.BeginHorizontal();
            GUILayout.Space(10);
            GUILayout.Label(myStat, "scoresfont");
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.BeginVertical(GUILayout.Width(120), GUILayout.Height(150));
            GUILayout.Space(10);
            // Filter buttons are greyed out while a fetch is pending.
            if (readyPage)
            {
                GUI.enabled = true;
            }
            else
            {
                GUI.enabled = false;
            }
            // Each filter button advances its value, wraps it, updates its caption, resets paging
            // to the first page and refetches.
            if (GUILayout.Button(scores_txt, GUILayout.Height(24)))
            {
                GameManager.instance.playMenuSound("Normal");
                // Toggles between 1 (my scores) and 0 (all scores) and stores the choice.
                GameManager.filterHS += 1;
                if (GameManager.filterHS > 1)
                {
                   GameManager.filterHS = 0;
                }
                var scoresFilter = GameManager.filterHS;
                if (scoresFilter == 0)
                {
                    scores_txt = "All Scores";
                }
                else if (scoresFilter == 1)
                {
                    scores_txt = "My Scores";
                }
                GameManager.filterNumber = 0;
                StartCoroutine_Auto(this.GetScores());
                PlayerPrefs.SetInt("filterHS", GameManager.filterHS);
            }
            if (GUILayout.Button(game_txt, GUILayout.Height(24)))
            {
                GameManager.instance.playMenuSound("Normal");
                // Cycles from 1 to 10 and back to 1; value 2 (all timed games) is reached only
                // here, never from Awake.
                GameManager.filterGS += 1;
                if (GameManager.filterGS > 10)
                {
                    GameManager.filterGS = 1;
                }
                var gameFilter = GameManager.filterGS;
                if (gameFilter == 1)
                {
                    game_txt = "Crazy Games";
                }
                else if (gameFilter == 2)
                {
                    game_txt = "All Timed Games";
                }
                else if (gameFilter == 3)
                {
                    game_txt = "Timed - 60sec";
                }
                else if (gameFilter == 4)
                {
                    game_txt = "Timed - 120sec";
                }
                else if (gameFilter == 5)
                {
                    game_txt = "Timed - 180sec";
                }
                else if (gameFilter == 6)
                {
                    game_txt = "Timed - 360sec";
                }
                else if (gameFilter == 7)
                {
                    game_txt = "Bubble Bonus";
                }
                else if (gameFilter == 8)
                {
                    game_txt = "Trick Master";
                }
                else if (gameFilter == 9)
                {
                    game_txt = "Speed Freak";
                }
                else if (gameFilter == 10)
                {
                    game_txt = "Bonus Roundup";
                }
                GameManager.filterNumber = 0;
                StartCoroutine_Auto(this.GetScores());
                PlayerPrefs.SetInt("filterGS", GameManager.filterGS);
            }
            if (GUILayout.Button(cars_txt, GUILayout.Height(24)))
            {
                GameManager.instance.playMenuSound("Normal");
                GameManager.filterC += 1;
                // Cycles from 0 (all cars) to 9.
                if (GameManager.filterC > 9)
                {
                    GameManager.filterC = 0;
                }
                var carFilter = GameManager.filterC;
                if (carFilter == 0)
                {
                    cars_txt = "All Cars";
                }
                else if (carFilter == 1)
                {
                    cars_txt = "Razor";
                }
                else if (carFilter == 2)
                {
                    cars_txt = "Buzz";
                }
                else if (carFilter == 3)
                {
                    cars_txt = "Flame";
                }
                else if (carFilter == 4)
                {
                    cars_txt = "Truk";
                }
                else if (carFilter == 5)
                {
                    cars_txt = "Trike";
                }
                else if (carFilter == 6)
                {
                    cars_txt = "The General";
                }
                else if (carFilter == 7)
                {
                    cars_txt = "Hummer";
                }
                else if (carFilter == 8)
                {
                    cars_txt = "Zorg";
                }
                else if (carFilter == 9)
                {
                    cars_txt = "Striker";
                }
                GameManager.filterNumber = 0;
                StartCoroutine_Auto(this.GetScores());
                PlayerPrefs.SetInt("filterC", GameManager.filterC);
            }
            if (GUILayout.Button(env_txt, GUILayout.Height(24)))
            {
                GameManager.instance.playMenuSound("Normal");
                GameManager.filterL += 1;
                // Cycles from 0 (all levels) to 11.
                if (GameManager.filterL > 11)
                {
                    GameManager.filterL = 0;
                }
                var levelFilter = GameManager.filterL;
                if (levelFilter == 0)
                {
                    env_txt = "All Levels";
                }
                else if (levelFilter == 1)
                {
                    env_txt = "Trixter Park";
                }
                else if (levelFilter == 2)
                {
                    env_txt = "Dirt Zone";
                }
                else if (levelFilter == 3)
                {
                    env_txt = "Construction City";
                }
                else if (levelFilter == 4)
                {
                    env_txt = "Pinball Heaven";
                }
                else if (levelFilter == 5)
                {
                    env_txt = "Boxed In";
                }
                else if (levelFilter == 6)
                {
                    env_txt = "Clean Your Room";
                }
                else if (levelFilter == 7)
                {
                    env_txt = "Castle Keep";
                }
                else if (levelFilter == 8)
                {
                    env_txt = "Egyptian Sands";
                }
                else if (levelFilter == 9)
                {
                    env_txt = "Oriental Express";
                }
                else if (levelFilter == 10)
                {
                    env_txt = "Luna Base";
                }
                else if (levelFilter == 11)
                {
                    env_txt = "Sand Box";
                }
                GameManager.filterNumber = 0;
                StartCoroutine_Auto(this.GetScores());
                PlayerPrefs.SetInt("filterL", GameManager.filterL);
            }
            if (GUILayout.Button(tim_txt, GUILayout.Height(24)))
            {
                GameManager.instance.playMenuSound("Normal");
                // Cycles through 0, 1 and 2; unlike the other filters, it is not written to
                // PlayerPrefs.
                tim += 1;
                if (tim > 2)
                {
                    tim = 0;
                }
                var timeFilter = tim;
                if (timeFilter == 0)
                {
                    tim_txt = "All Times";
                }
                else if (timeFilter == 1)
                {
                    tim_txt = "Day Time";
                }
                else if (timeFilter == 2)
                {
                    tim_txt = "Night Time";
                }
                GameManager.filterNumber = 0;
                StartCoroutine_Auto(this.GetScores());
            }
            // Re-enabled so the controls after the filter buttons are drawn active.
            GUI.enabled = true;
            GUILayout.EndVertical();
            GUILayout.Space(5);
            GUILayout.EndHorizontal();
            GUILayout.Space(5);
            GUILayout.BeginVertical("SM_BOX", GUILayout.Width(780), GUILayout.Height(385));
            GUILayout.Label("High Scores", "labeloptions");
            GUILayout.BeginVertical("SM_BOX_SMALL", GUILayout.Height(330));
            GUILayout.Label(myScore, "scoresfont");
            GUILayout.EndVertical();
            GUILayout.BeginHorizontal();
            GUILayout.Space(20);
            if (readyPage)
            {
                GUI.enabled = true;
            }
            else
            {
                GUI.enabled = false;
            }
            // Previous needs both a loaded page and an offset above zero; the pages move 20
            // entries at a time.
            if (readyPage && GameManager.filterNumber > 0)
            {
                GUI.enabled = true;
            }
            else
            {
                GUI.enabled = false;
            }
            if (GUILayout.Button("Previous", GUILayout.Width(100f), GUILayout.Height(24f)))
            {
                GameManager.instance.playMenuSound("Normal");
                GameManager.filterNumber -= 20;
                StartCoroutine_Auto(this.GetScores());
            }
            // Next depends on the cur and recs counters from the last reply.
            if (readyPage && cur < recs)
            {
                GUI.enabled = true;
            }
            else
            {
                GUI.enabled = false;
            }
            if (GUILayout.Button("Next", GUILayout.Width(100f), GUILayout.Height(24f)))
            {
                GameManager.instance.playMenuSound("Normal");
                GameManager.filterNumber += 20;
                StartCoroutine_Auto(this.GetScores());
            }
            GUILayout.FlexibleSpace();
            GUI.enabled = true;
            // Shown only when automatic saving is off, this score is not yet saved, no fetch is
            // running and the score is positive; the && chain reaches the Button call only when
            // all of these hold, so otherwise the button is not drawn at all.
            if (!GameManager.opt_saving && !GameManager.scores_saved && readyPage && GameManager.genScore > 0 && GUILayout.Button("Save Score", GUILayout.Width(100f), GUILayout.Height(24f)))
            {
                GameManager.instance.playMenuSound("Normal");
                StartCoroutine_Auto(this.saveScore());
            }
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("Back To Menu", GUILayout.Width(100f), GUILayout.Height(24f)))
            {
                // Marks the score as saved before leaving, which hides Save Score during the fade.
                GameManager.scores_saved = true;
                GameManager.instance.playMenuSound("Normal");
                StartCoroutine_Auto(this.doFader("OUT"));
            }
            GUILayout.Space(20);
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndVertical();
            GUILayout.Space(5);
            GUILayout.EndHorizontal();
            GUILayout.Space(5);
            GUILayout.EndVertical();
            // Uses the same test as BeginGroup so the groups stay balanced.
            if (Screen.width > 799 && Screen.height > 599)
            {
                GUI.EndGroup();
            }
        }
        // Drawn last so it covers everything, with its alpha following fader.
        if (fader > 0f)
        {
            GUI.matrix = oldMatrix;
            var tempColor = GUI.color;
            tempColor.a = fader;
            GUI.color = tempColor;
            GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty, "black");
        }
    }

    // Saves the score
    public IEnumerator saveScore()
    {
        // Disables the buttons during the post. The list is refetched afterwards so the new score
        // can appear, and only that fetch sets readyPage back to true.
        readyPage = false;
        yield return StartCoroutine_Auto(this.PostScores());
        StartCoroutine_Auto(this.GetScores());
        yield break;
    }

    /// <summary>
    /// Sends the final score and its breakdown as a form POST, built from GameManager values and
    /// the tm set in Start. A reply body of exactly "ok" marks the score saved; any other body
    /// raises the error dialog.
    /// </summary>
    public IEnumerator PostScores()
    {
        string post_url = "http://games.contoso.example/stuntmania/post_score_300.asp";
        var form = new WWWForm();
        // The score is truncated to an integer for the form.
        form.AddField("score", ((int)GameManager.genScore));
        form.AddField("rscore", GameManager.rotScore);
        form.AddField("bscore", GameManager.bonScore);
        form.AddField("car", GameManager.car_choice);
        form.AddField("env", GameManager.env_choice);
        form.AddField("ht", GameManager.hangTime);
        // These two fields are sent as 0 in every case.
        form.AddField("htA", 0);
        form.AddField("htI", 0);
        form.AddField("wheelies", GameManager.Wheelie);
        form.AddField("outofarena", GameManager.outofarena_num);
        form.AddField("hardtoreach", GameManager.hardtoreach_num);
        form.AddField("b100", GameManager.bon100);
        form.AddField("b500", GameManager.bon500);
        form.AddField("b5000", GameManager.bon5000);
        form.AddField("ss", GameManager.superSpin);
        form.AddField("gameTime", ((int)tm));
        // An empty name is replaced with a fixed placeholder.
        if (GameManager.uname.Length > 0)
        {
            form.AddField("name", GameManager.uname);
        }
        else
        {
            form.AddField("name", "No Name Set");
        }
        // The mode and the user id travel together in one field, joined by an underscore, with the
        // mode URL-escaped.
        form.AddField("gameMode", WWW.EscapeURL(GameManager.gameMode) + "_" + GameManager.userid);
        form.AddField("bubbles", GameManager.bubbleCount);
        form.AddField("nighttime", GameManager.opt_nighttime);
        // Power-up states go out as 0/1 flags; these are the same five that each add 2000 in
        // Start.
        if (GameManager.nitroEnabled)
        {
            form.AddField("bNitro", 1);
        }
        else
        {
            form.AddField("bNitro", 0);
        }
        if (GameManager.teleportEnabled)
        {
            form.AddField("bTeleport", 1);
        }
        else
        {
            form.AddField("bTeleport", 0);
        }
        if (GameManager.superjumpEnabled)
        {
            form.AddField("bSuperjump", 1);
        }
        else
        {
            form.AddField("bSuperjump", 0);
        }
        if (GameManager.mirrorEnabled)
        {
            form.AddField("bMirror", 1);
        }
        else
        {
            form.AddField("bMirror", 0);
        }
        if (GameManager.gravityEnabled)
        {
            form.AddField("bGravity", 1);
        }
        else
        {
            form.AddField("bGravity", 0);
        }
        var hs = new WWW(post_url, form);
        yield return hs;
        // Exact comparison, so any extra characters around "ok", such as whitespace, count as a
        // failure.
        if (hs.data.ToString() != "ok")
        {
            scorePostError = true;
        }
        else
        {
            scorePostError = false;
            GameManager.scores_saved = true;
        }
        yield break;
    }

    // get and display the scores
    public IEnumerator GetScores()
    {
        // Shows a loading message and holds the buttons until the reply is handled.
        myScore = "Loading scores, please wait...\n";
        readyPage = false;
        // The URL is built from the current filters and the page offset.
        WWW hs = new WWW(WhichScores());
        yield return hs;
        // A transport error, or ERROR anywhere in the body, shows a failure message; readyPage
        // still becomes true so the user can retry.
        if ((hs.error != null) || (hs.data.IndexOf("ERROR") > -1))
        {
            myScore = "Unable to connect to the scores server";
        }
        else
        {
            string data = WWW.UnEscapeURL(hs.data);
            // The reply is URL-unescaped and split on '@': the first part is the list text, the
            // second is cur and the third is recs. Fewer parts or non-numeric counters throw,
            // which ends the coroutine with readyPage still false.
            string[] info = data.Split('@');
            myScore = info[0];
            cur = int.Parse(info[1]);
            recs = int.Parse(info[2]);
        }
        readyPage = true;
        yield break;
    }

    /// <summary>
    /// Builds the list query from the GameManager filters, the page offset and tim. When filterHS
    /// is nonzero (my scores), it also sends the stored userid, escaped for the URL.
    /// </summary>
    public string WhichScores()
    {
        if (GameManager.filterHS != 0)
        {
            return "http://games.contoso.example/stuntmania/get_score_31.asp?gm=" + GameManager.filterGS + "&car=" + GameManager.filterC + "&level=" + GameManager.filterL + "&num=" + GameManager.filterNumber + "&userid=" + WWW.EscapeURL(PlayerPrefs.GetString("userid")) + "&tim=" + tim;
        }
        return "http://games.contoso.example/stuntmania/get_score_31.asp?gm=" + GameManager.filterGS + "&car=" + GameManager.filterC + "&level=" + GameManager.filterL + "&num=" + GameManager.filterNumber + "&tim=" + tim;
    }

    /// <summary>
    /// Fetches rank text for the current game-type filter and user. Start is its only caller in
    /// this class, so later changes to the game filter do not refresh it. Demo builds get a fixed
    /// message and make no request.
    /// </summary>
    public IEnumerator GetRanks()
    {
        if (GameManager.DEMO)
        {
            myRank = "No Rankings in the Demo.\n\nPlease buy the full version to compete in the online global ranks ladder.";
        }
        else
        {
            WWW hs = new WWW("http://games.contoso.example/stuntmania/get_rank_31.asp?gm=" + GameManager.filterGS + "&userid=" + WWW.EscapeURL(PlayerPrefs.GetString("userid")));
            yield return hs;
            // Uses the same failure test as GetScores; on success, the unescaped body is shown as
            // it is.
            if ((hs.error != null) || hs.data.ToString().IndexOf("ERROR") > -1)
            {
                myRank = "Unable to connect to the scores server";
            }
            else
            {
                myRank = WWW.UnEscapeURL(hs.data);
            }
        }
        yield break;
    }

}
