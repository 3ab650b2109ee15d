/*
 * Plays the game through Play and simulated input to check driving, pickups, how each game mode
 * ends, and the three-wheeled car. Each test starts afresh through Play.Menu or Play.Level (which
 * also waits out the countdown). It then holds or releases named inputs, runs a set number of
 * frames, and asserts on scene objects and on GameManager's static fields. Some tests write those
 * fields directly to skip play, then run a frame or two so the game reacts. The assertions depend
 * on the frame counts, so changing a count can move a check to before or after the event it
 * expects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests
{
    [Fact]
    public void TheCarWaitsForTheCountdownThenDrivesSteersAndBrakes()
    {
        Play.Menu();
        Play.Click("menu_crazy");
        Play.Frames(30);
        // Throttle is held from inside the countdown. Only 30 + 100 frames have run by the next
        // checks, while Play.Level waits 180 before expecting can_start.
        Input.Hold("UpArrow");
        Play.Frames(100);
        var car = GameObject.Find("Car");
        Assert.False(GameManager.can_start);
        // The last argument is decimal precision, so z must round to 0.0; holding throttle during
        // the countdown must not move the car.
        Assert.Equal(0, car.transform.position.z, 1);
        Play.Frames(150);
        Assert.True(car.transform.position.z > 5);
        // GetComponentsInChildren(Type) returns Component[], so each entry is cast back to Wheel
        // before its wheeloff flag is read.
        Assert.All(car.GetComponentsInChildren(typeof(Wheel)), w => Assert.False(((Wheel)w).wheeloff));
        Assert.True(GameManager.speedoRPM > 5);

        // Play.Hold releases the key and runs one extra frame. A negative x velocity above 1 shows
        // the car swung left.
        Play.Hold("LeftArrow", 50);
        Assert.True(car.rigidbody.velocity.x < -1);
        float speed = car.rigidbody.velocity.magnitude;
        Input.Release("UpArrow");
        // Braking must at least halve the speed sampled before release within 30 frames; for
        // example, 12 must fall below 6.
        Input.Hold("brake");
        Play.Frames(30);
        Assert.True(car.rigidbody.velocity.magnitude < speed / 2);
        var skids = car.transform.Find("wheelBL").Find("skidmark").GetComponent<WheelSkids>();
        // A new skid must start a fresh segment: the first point breaks the line, the second
        // continues it.
        Assert.True(skids.emit && skids.points[0].lineBreak && !skids.points[1].lineBreak);
        // The newest point sits exactly where the skidmark object is, so points are appended at
        // the wheel's current position.
        Assert.Equal(skids.transform.position, skids.points[skids.points.Count - 1].position);
        // The brake is still held here, yet after 60 more frames emission must have stopped.
        Play.Frames(60);
        Assert.False(skids.emit);
        Play.NoErrors();
    }

    /// <summary>
    /// Presses jump for a single frame, then tracks the highest y over 150 frames. Release runs
    /// every frame and only matters the first time.
    /// </summary>
    static float Peak(GameObject car)
    {
        float top = 0;
        Input.Hold("jump");
        for (int i = 0; i < 150; i++)
        {
            Play.Frames(1);
            Input.Release("jump");
            // Clamp(y, top, 100) keeps a running maximum capped at 100: with top 2, y 1.5 gives 2,
            // y 3 gives 3, y 140 gives 100.
            top = Mathf.Clamp(car.transform.position.y, top, 100);
        }
        return top;
    }

    [Fact]
    public void JumpLiftsTheCarAndSuperjumpHigher()
    {
        var car = Play.Level();
        float jump = Peak(car);
        Assert.True(jump > 2);
        GameManager.superjumpEnabled = true;
        // The 100 frames let the car land and settle before the second jump is measured from rest.
        Play.Frames(100);
        // Superjump must more than triple the plain jump's peak, e.g. above 7.5 when the plain
        // peak was 2.5.
        Assert.True(Peak(car) > jump * 3);
    }

    [Fact]
    public void SpinsInTheAirCountHangTimeAndSuperSpins()
    {
        Play.Level();
        GameManager.superjumpEnabled = true;
        Input.Hold("UpArrow");
        Play.Frames(60);
        Input.Hold("jump");
        // A two-frame jump, then spin keys held for 200 frames while airborne.
        Play.Frames(2);
        Input.Release("jump");
        Input.Hold("LeftShift");
        Input.Hold("LeftArrow");
        Play.Frames(200);
        Assert.True(GameManager.superSpin >= 1);
        // hangTime must be exactly 1 for this single jump, not merely positive.
        Assert.Equal(1, GameManager.hangTime);
        Assert.True(GameManager.rotScore > 0);
        Play.NoErrors();
    }

    [Fact]
    public void WheeliesCountAndResetRightsTheCar()
    {
        var car = Play.Level();
        Input.Hold("LeftShift");
        Play.Hold("UpArrow", 100);
        // Holding LeftShift with throttle for 100 frames must count exactly one wheelie.
        Assert.Equal(1, GameManager.Wheelie);
        // Rolls the car 170 degrees so it lands nearly upside down before the reset is tested.
        car.transform.rotation = Quaternion.Euler(0, 30, 170);
        Play.Frames(100);
        float height = car.transform.position.y;
        Play.Hold("reset", 1);
        // LerpAngle(0, a, 1) maps an euler angle into -180..180, so 359 becomes -1. That lets a
        // near-upright reading from either side round to 0.
        Assert.Equal(0, Mathf.LerpAngle(0, car.transform.eulerAngles.x, 1), 1);
        Assert.Equal(0, Mathf.LerpAngle(0, car.transform.eulerAngles.z, 1), 1);
        // Reset must lift the car more than half a unit above where it had settled.
        Assert.True(car.transform.position.y > height + 0.5f);
        Play.NoErrors();
    }

    [Fact]
    public void HeadlightsSwitchAtNight()
    {
        Play.Level("opt_nighttime=1");
        Assert.Equal("_Level1_Night", Engine.SceneName);
        Play.Hold("Headlights", 1);
        // GameObject converts to bool as "exists", so the first press removes the left light and
        // the second brings the right one back.
        Assert.False(GameObject.Find("headlightL"));
        Play.Hold("Headlights", 1);
        Assert.True(GameObject.Find("headlightR"));
    }

    [Fact]
    public void TheCameraFollowsAndSwitchesViews()
    {
        var car = Play.Level();
        var cam = GameObject.Find("Main Camera");
        Play.Hold("UpArrow", 200);
        // Chase view: after 200 frames of driving forward, the camera stays within 8 units and
        // behind the car in z.
        Assert.True((cam.transform.position - car.transform.position).magnitude < 8);
        Assert.True(cam.transform.position.z < car.transform.position.z);
        Play.Hold("3", 1);
        Assert.Equal(3, cam.GetComponent<SmoothFollow>().cam);
        // Key 3 selects view 3, which puts the camera on the car's camPOV child within 0.01.
        Assert.True((cam.transform.position - car.transform.Find("camPOV").position).magnitude < 0.01f);
        Play.Hold("Keypad2", 1);
        Assert.Equal(2, cam.GetComponent<SmoothFollow>().cam);
        Play.Frames(100);
        // View 2 needs 100 frames to settle more than 6 units above the car.
        Assert.True(cam.transform.position.y > car.transform.position.y + 6);
        Play.Hold("4", 1);
        // Pressing 4 then 1 must end on view 1.
        Play.Hold("1", 1);
        Assert.Equal(1, cam.GetComponent<SmoothFollow>().cam);
        Play.NoErrors();
    }

    [Fact]
    public void PausingStopsTheCarAndTheClock()
    {
        var car = Play.Level();
        Input.Hold("UpArrow");
        Play.Frames(50);
        // Throttle stays held through the pause, so the frozen position shows the pause itself
        // stops the car.
        Play.Hold("P", 1);
        Assert.True(GameManager.pausing);
        Vector3 where = car.transform.position;
        float clock = GameManager.gameTimer;
        Play.Frames(50);
        // Exact equality: neither the position nor gameTimer may drift at all while paused.
        Assert.Equal(where, car.transform.position);
        Assert.Equal(clock, GameManager.gameTimer);
        // A second P resumes, and the still-held throttle must carry the car over 2 units forward.
        Play.Hold("P", 1);
        Play.Frames(50);
        Assert.True(car.transform.position.z > where.z + 2);
        Assert.True(GameManager.gameTimer > clock);
    }
}

public class PickupTests
{
    [Fact]
    public void DrivingThroughThePickupsScoresThemAndTheTeleportsCarryTheCar()
    {
        var car = Play.Level();
        // The level starts with 3 bonuses counted and no teleport spawned yet.
        Assert.Equal(3, GameManager.num_bonuses);
        Assert.False(GameObject.Find("myTeleport_0"));
        Input.Hold("UpArrow");
        Play.Frames(400);
        Assert.Equal((1, 1, 2, 1), (GameManager.bon100, GameManager.bon500, GameManager.bon5000, GameManager.hardtoreach_num));
        // The expected bonus total is 100 + 500 + 5000 + 15000 + 5000 + 20000 = 45600.
        Assert.Equal(100 + 500 + 5000 + 6 * 2500 + 5000 + 20000, GameManager.bonScore);
        Assert.Equal(0, GameManager.num_bonuses);
        Assert.True(GameManager.nitroEnabled && GameManager.superjumpEnabled && GameManager.mirrorEnabled);
        Assert.True(GameManager.gravityEnabled && GameManager.sliderEnabled && GameManager.teleportEnabled);
        Assert.Equal(2, GameManager.numTeleports);
        Assert.False(GameObject.Find("bonus_nitro"));
        // Picking up the power-ups recolours the front-left skid trail; the colour is compared
        // exactly.
        Assert.Equal(new Color(0, 0.7f, 1, 0.3f), car.transform.Find("wheelFL").Find("skidmark").GetComponent<TrailRenderer>().material.color);
        // Power-up icons must be drawn in this order among the last frame's textures.
        Assert.Equal(new[] { "pSuperspin", "pMirror", "pNitro", "pTeleport", "pGravity0", "pSlider" }, GUI.LastFrame.Where(d => d.kind == "Texture").Select(d => d.text));
        Play.Frames(300);
        // Each icon's value, subtracted from Screen.height, must be a multiple of 65, e.g. 720 −
        // 590 = 130 passes.
        Assert.All(GUI.LastFrame.Where(d => d.kind == "Texture"), d => Assert.Equal(0, (Screen.height - int.Parse(d.value)) % 65));
        // The car must end far to the negative x side after the teleports.
        Assert.True(car.transform.position.x < -30);
        Play.NoErrors();
    }

    [Fact]
    public void NitroDrainsWhileHeldAndRefills()
    {
        Play.Level();
        GameManager.nitroEnabled = true;
        Input.Hold("nitro");
        Play.Frames(50);
        // After 50 held frames the boost reads 2.5 and nitroTime about 40 (rounded to whole
        // units).
        Assert.Equal(2.5f, GameManager.nitro);
        Assert.Equal(40, GameManager.nitroTime, 0);
        Play.Frames(300);
        Assert.Equal(0, GameManager.nitroTime);
        // Once nitroTime hits 0, the boost drops back to 1 even though the key is still held.
        Assert.Equal(1, GameManager.nitro);
        Input.Release("nitro");
        Play.Frames(51);
        Assert.Equal(1, GameManager.nitro);
        // Refilling after release: 51 frames bring nitroTime back to about 2, with no boost.
        Assert.Equal(2, GameManager.nitroTime, 0);
    }

    [Fact]
    public void MirrorTurnsTheCarAndGravityStepsAtMostThreeTimes()
    {
        var car = Play.Level();
        Play.Hold("mirror", 1);
        // Before mirrorEnabled is set, pressing mirror must leave the heading at 0.
        Assert.Equal(0, Mathf.LerpAngle(0, car.transform.eulerAngles.y, 1), 0);
        GameManager.mirrorEnabled = GameManager.gravityEnabled = true;
        float heading = car.transform.eulerAngles.y;
        Play.Hold("mirror", 1);
        // LerpAngle(h, y, 1) equals h plus the shortest signed turn to y, so the absolute
        // difference is that turn. A flip from 10 to 190 gives 180.
        Assert.Equal(180, Mathf.Abs(Mathf.LerpAngle(heading, car.transform.eulerAngles.y, 1) - heading), 0);
        // Four decrease presses, then one Gravity Up: the expected values show the fourth press
        // moves nothing and one step changes y by 1.
        for (int i = 0; i < 4; i++) Play.Hold("LeftBracket", 1);
        Assert.Equal(-6.81f, Physics.gravity.y, 2);
        Play.Hold("Gravity Up", 1);
        Assert.Equal(-7.81f, Physics.gravity.y, 2);
        Assert.Contains("pGravity2", GUI.LastFrame.Select(d => d.text));
    }

    [Fact]
    public void SwitchedOffOptionsLeaveTheirPickupsOut()
    {
        Play.Level("opt_gamebonus=0;opt_gamepowerups=0;opt_gameadd=0");
        Play.Frames(1);
        foreach (string name in new[] { "bonus_100p", "bonus_5000p", "bonus_nitro", "bonus_teleport", "Crate", "bon100", "bon5000" })
            Assert.False(GameObject.Find(name), name);
        // Lant must still be placed when the bonus, power-up and add options are off.
        Assert.True(GameObject.Find("Lant"));
        Assert.Equal("top_noBonus", Play.Get<GUITexture>("topIcons").texture.name);
        Assert.Equal(0, GameManager.num_bonuses);
    }

    [Fact]
    public void TheCrateStopsTheCar()
    {
        var car = Play.Level();
        // Puts the car in front of the crate so 200 frames of throttle would otherwise carry it
        // past z 20.
        car.transform.position = new Vector3(-6, 0.55f, 14);
        Play.Hold("UpArrow", 200);
        Assert.True(car.transform.position.z < 20);
    }

    [Fact]
    public void TheMarkersDrawTheirIcons()
    {
        Play.Level();
        var icons = Engine.DrawGizmos();
        // Gizmo icons are listed as file name plus position printed to two decimals.
        Assert.Contains("add.png at (12.00, 0.00, 18.00)", icons);
        Assert.Contains("Bonus100p.png at (0.00, 0.00, 12.00)", icons);
        Assert.Contains("Bonus500p.png at (0.00, 0.00, 17.00)", icons);
        Assert.Contains("Bonus5000p.png at (0.00, 0.00, 22.00)", icons);
    }

    [Fact]
    public void BubblesScoreInOrderAndTheArrowTurnsToTheNext()
    {
        Play.Menu();
        // DEMO is cleared after the menu opens, so the bubble challenge button responds.
        GameManager.DEMO = false;
        Play.Click("menu_challenge_bubblebonus");
        Play.Frames(180);
        Assert.Equal("1to21", GameManager.gameMode);
        var car = GameObject.Find("Car");
        car.transform.position = GameObject.Find("2").transform.position;
        Play.Frames(2);
        // Touching bubble 2 first is out of order: it costs 500, shows the error texture and
        // leaves the bubble in place.
        Assert.Equal(-500, GameManager.bubbleScore);
        Assert.True(Play.Get<GUITexture>("collectedError").enabled);
        Assert.True(GameObject.Find("2"));
        Play.Frames(30);
        car.transform.position = GameObject.Find("1").transform.position;
        Play.Frames(2);
        // The in-order bubble 1 brings the score from −500 to 500, advances nextBubble to 2 and
        // removes bubble 1.
        Assert.Equal(500, GameManager.bubbleScore);
        Assert.Equal((1, 2), (GameManager.bubbleCount, GameManager.nextBubble));
        Assert.False(GameObject.Find("1"));
        Vector3 toNext = GameObject.Find("2").transform.position - car.transform.Find("arrow").position;
        // A dot product above 0.99 means the arrow points within about 8 degrees of the next
        // bubble.
        Assert.True(Vector3.Dot(car.transform.Find("arrow").forward, toNext.normalized) > 0.99f);
        Play.NoErrors();
    }
}

public class EndingTests
{
    [Theory]
    [InlineData("timed", "gameTimer", 0.01f)]
    [InlineData("1to21", "bubbleCount", 21)]
    [InlineData("speed", "speedScore", 1000000)]
    public void AGameEndsOnTheHighScoresWithItsCounts(string mode, string count, float value)
    {
        Play.Level();
        GameManager.gameMode = mode;
        GameManager.rotScore = 1234;
        // Sets the named static field by reflection. int fields get a cast value, e.g. 21 for
        // bubbleCount, because FieldInfo.SetValue rejects a boxed float for an int field.
        var field = typeof(GameManager).GetField(count);
        field.SetValue(null, field.FieldType == typeof(int) ? (object)(int)value : value);
        Play.Frames(2);
        Assert.Equal("_HighScores", Engine.SceneName);
        // rotScore is set before the end and must be carried unchanged onto the high-score scene.
        Assert.Equal(1234, GameManager.rotScore);
    }

    [Fact]
    public void TrickMasterEndsOnlyWithAllThreeTricks()
    {
        Play.Level("", "menu_challenge_trick");
        GameManager.superSpin = 20;
        GameManager.hangTime = 10;
        GameManager.Wheelie = 9;
        // With Wheelie at 9 the game must still be running; raising it to 10 ends it.
        Play.Frames(2);
        Assert.StartsWith("_Level", Engine.SceneName);
        GameManager.Wheelie = 10;
        Play.Frames(2);
        Assert.Equal("_HighScores", Engine.SceneName);
    }

    [Fact]
    public void BonusRoundupEndsAtEightyPercentOfTheBonuses()
    {
        Play.Level();
        GameManager.gameMode = "bonus";
        GameManager.num_bonuses = 1;
        Play.Frames(2);
        // One remaining bonus keeps the round going; zero ends it.
        Assert.StartsWith("_Level", Engine.SceneName);
        GameManager.num_bonuses = 0;
        Play.Frames(2);
        Assert.Equal("_HighScores", Engine.SceneName);
    }

    [Theory]
    [InlineData("menu_crazy", "_HighScores", true)]
    [InlineData("menu_timed_60", "_title", false)]
    public void EscapeEndsCrazyOnTheScoresAndTheOthersOnTheMenu(string button, string scene, bool running)
    {
        Play.Level("", button);
        GameManager.rotScore = 100;
        // Pausing first checks that Escape works from the paused state and that timeScale ends
        // back at 1 in both outcomes.
        Play.Hold("P", 1);
        Play.Hold("Escape", 1);
        Assert.Equal(scene, Engine.SceneName);
        // Only the crazy game should arrive with a general score computed; the timed one returns
        // to the menu with none.
        Assert.Equal(running, GameManager.genScore > 0);
        Assert.Equal(1, Time.timeScale);
    }
}

public class TrikeTests
{
    [Fact]
    public void TheTrikeDrivesOnThreeWheels()
    {
        Play.Menu("car_choice=5");
        // Clearing DEMO before the click lets the saved car choice 5 stand, where demo mode would
        // put it back to car 1.
        GameManager.DEMO = false;
        Play.Click("menu_crazy");
        Play.Frames(180);
        var car = GameObject.Find("Car");
        Assert.Equal(3, car.GetComponentsInChildren(typeof(Wheel)).Length);
        Play.Hold("UpArrow", 100);
        Assert.True(car.transform.position.z > 5);
        Play.NoErrors();
    }
}
