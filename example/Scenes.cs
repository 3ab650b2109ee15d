// The game's scenes, built in code, one builder each: the objects and the inspector values the
// scripts look for. Art is blank placeholders; the numbers are plain ones that make the scripts work.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public const string First = "_GameManager";

    public static void Register()
    {
        Engine.Scenes[First] = GameManagerScene;
        Engine.Scenes["_Demo"] = Demo;
        Engine.Scenes["_Title"] = Title;
        Engine.Scenes["_title"] = Title;
        Engine.Scenes["_Instructions"] = Instructions;
        Engine.Scenes["_HighScores"] = HighScores;
        for (int i = 1; i <= 11; i++)
        {
            Engine.Scenes["_Level" + i] = Level;
            Engine.Scenes["_Level" + i + "_Night"] = Level;
        }
    }

    static GUISkin Skin() => new GUISkin { name = "skin" };
    static Texture2D Picture(string name) => new Texture2D(1, 1) { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new() =>
        Make(name, parent, x, y, z).AddComponent<T>();

    static void GameManagerScene()
    {
        var manager = Make("GameManager");
        manager.AddComponent<AudioSource>();
        var music = Add<AudioSource>("Music");
        var gm = manager.AddComponent<GameManager>();
        gm.mySkin = Skin();
        gm.menuSound = Enumerable.Range(0, 8).Select(i => Clip("menuSound" + i)).ToArray();
        gm.audioclip = music.transform;
        gm.Track1 = Clip("Track1");
        gm.Track2 = Clip("Track2");
        gm.Track3 = Clip("Track3");
        gm.Track4 = Clip("Track4");
    }

    static void Demo()
    {
        Add<BackToMenu>("Demo").mySkin = Skin();
    }

    static void Title()
    {
        Add<versionGUI>("versionGUI").mySkin = Skin();
        var main = Make("menu_main");
        var challenge = Make("menu_challenge", null, -1);
        var timed = Make("menu_timed", null, -1);
        Add<Start_Button>("menu_crazy", main);
        foreach (int seconds in new[] { 60, 120, 180, 360 }) Add<Start_Button>("menu_timed_" + seconds, timed);
        foreach (string name in new[] { "trick", "speed", "bubblebonus", "bonus" }) Add<Start_Button>("menu_challenge_" + name, challenge);

        var challengeOut = Add<menu_Challenge_Change_Out>("menu_Challenge_Change_Out", main);
        var challengeIn = Add<menu_Challenge_Change_In>("menu_Challenge_Change_In", challenge);
        challengeOut.menuChallenge = challengeIn.menuChallenge = challenge.transform;
        challengeOut.menuMain = challengeIn.menuMain = main.transform;
        var timedOut = Add<menu_Timed_Change_Out>("menu_Timed_Change_Out", main);
        var timedIn = Add<menu_Timed_Change_In>("menu_Timed_Change_In", timed);
        timedOut.menuTimed = timedIn.menuTimed = timed.transform;
        timedOut.menuMain = timedIn.menuMain = main.transform;

        var spin = Add<menu_carSpin>("car_spin");
        var cars = Enumerable.Range(1, 9).Select(i => Make("car_menu_" + i, spin.gameObject)).ToArray();
        foreach (var car in cars) car.tag = "car_menu";
        var picture = Add<GUITexture>("car_picture");
        var notInDemo = Make("notInDemo");
        notInDemo.AddComponent<GUITexture>().texture = Picture("notInDemo");
        foreach (string side in new[] { "car_left", "car_right" })
        {
            var change = Add<change_car>(side);
            change.car1 = Picture("car1"); change.car2 = Picture("car2"); change.car3 = Picture("car3");
            change.car4 = Picture("car4"); change.car5 = Picture("car5"); change.car6 = Picture("car6");
            change.car7 = Picture("car7"); change.car8 = Picture("car8"); change.car9 = Picture("car9");
            change.carGO1 = cars[0]; change.carGO2 = cars[1]; change.carGO3 = cars[2];
            change.carGO4 = cars[3]; change.carGO5 = cars[4]; change.carGO6 = cars[5];
            change.carGO7 = cars[6]; change.carGO8 = cars[7]; change.carGO9 = cars[8];
            change.car_gui = picture;
            change.notInDemo = notInDemo;
        }

        Add<Instructions>("menu_instructions", main);
        Add<LoadWebsite>("menu_website", main);
        Add<LoadWebsiteLogin>("menu_login", main).gameObject.AddComponent<GUIText>();
        Add<LoadOptions>("menu_options", main);
        Add<menu_envSpin>("menu_backdrop");
    }

    static void Instructions()
    {
        var gui = Add<instructionsGUI>("instructions");
        gui.mySkin = Skin();
        gui.imageKeys = Picture("keys");
        gui.imageGamepad = Picture("gamepad");
        gui.p_Gravity = Picture("p_Gravity");
        gui.p_Superjump = Picture("p_Superjump");
        gui.p_Nitro = Picture("p_Nitro");
        gui.p_Mirror = Picture("p_Mirror");
        gui.p_Teleport = Picture("p_Teleport");
        gui.p_Slider = Picture("p_Slider");
    }

    static void HighScores()
    {
        Add<score_manager>("scores").mySkin = Skin();
    }

    static T Trigger<T>(string name, GameObject parent, float x, float y, float z) where T : Collider, new()
    {
        var c = Add<T>(name, parent, x, y, z);
        c.isTrigger = true;
        return c;
    }

    static void Level()
    {
        var ground = Make("Level");
        ground.layer = 16;
        var floor = ground.AddComponent<BoxCollider>();
        floor.center = new Vector3(0, -0.5f, 0);
        floor.size = new Vector3(400, 1, 400);

        var timer = Add<gameTimer>("gameTimer");
        for (int i = 0; i < 2; i++)
        {
            var teleport = Trigger<BoxCollider>("myTeleport_" + i, timer.gameObject, i == 0 ? 0 : -40, 1, i == 0 ? 80 : 40).gameObject;
            teleport.GetComponent<BoxCollider>().size = new Vector3(3, 3, 1);
            Add<teleport_Spin_Arrows>("arrows", teleport);
            Add<teleport_Spin_MIddle>("middle", teleport);
            teleport.SetActiveRecursively(false);
        }

        var powerups = Add<powerup_manager>("powerup_manager");
        powerups.mySkin = Skin();
        powerups.pSuperspin = Picture("pSuperspin");
        powerups.pMirror = Picture("pMirror");
        powerups.pNitro = Picture("pNitro");
        powerups.pTeleport = Picture("pTeleport");
        powerups.pSlider = Picture("pSlider");
        powerups.pGravity = Enumerable.Range(0, 4).Select(i => Picture("pGravity" + i)).ToArray();
        powerups.audio_pickupGravity = Add<AudioSource>("audio_pickupGravity", powerups.gameObject);
        powerups.audio_pickupNitro = Add<AudioSource>("audio_pickupNitro", powerups.gameObject);

        var icons = Add<topIcons>("topIcons");
        icons.gameObject.AddComponent<GUITexture>().texture = Picture("top");
        icons.top_noBonus = Picture("top_noBonus");
        foreach (string name in new[] { "bon100", "bon500", "bon5000" })
            Add<GUITexture>(name, icons.gameObject).texture = Picture(name);
        foreach (string name in new[] { "superspinout", "trickmaster", "collectedError" })
        {
            var banner = Add<GUITexture>(name);
            banner.texture = Picture(name);
            banner.enabled = false;
        }

        // pickups in a line ahead of the car, then the obstacle to one side
        string[] pickups = { "bonus_100p", "bonus_500p", "bonus_5000p", "bonus_nitro", "bonus_jump", "bonus_mirror", "bonus_gravity", "bonus_slider", "bonus_teleport", "Lant", "hardarea" };
        for (int i = 0; i < pickups.Length; i++)
        {
            var pickup = Trigger<BoxCollider>(pickups[i], null, 0, 1, 12 + 5 * i);
            pickup.size = new Vector3(3, 2, 1);
            if (pickups[i].StartsWith("bonus_") && !pickups[i].EndsWith("p")) pickup.gameObject.AddComponent<powerup_spin>();
        }
        Add<BoxCollider>("Crate", null, -6, 0.5f, 20);
        if (GameManager.gameMode == "1to21")
            for (int i = 1; i <= 21; i++)
                Trigger<SphereCollider>("sphere_bubble", Make(i.ToString(), null, -12, 1, 12 + 6 * i), 0, 0, 0).radius = 1;
        Add<wp_1to41>("wp_1to41", null, -12, 0, 18);
        Add<wp_1to41>("wp_1to41", null, 12, 0, 18);
        Add<wp_Bonus_100p>("wp_Bonus_100p", null, 0, 0, 12);
        Add<wp_Bonus_500p>("wp_Bonus_500p", null, 0, 0, 17);
        Add<wp_Bonus_5000p>("wp_Bonus_5000p", null, 0, 0, 22);

        var car = BuildCar(timer);

        var cam = Make("Main Camera", null, 0, 2.5f, -5);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<SphereCollider>();
        cam.AddComponent<Rigidbody>().useGravity = false;
        cam.AddComponent<MotionBlur>();
        var follow = cam.AddComponent<SmoothFollow>();
        follow.target = car.transform;
        follow.targetCam = car.camTARGET;
        follow.targetLock = car.camLOCK;
        follow.targetPOV = car.camPOV;
        follow.carLogic = car;
        car.camMAIN = follow;
    }

    static ParticleEmitter Particles(string name, GameObject parent = null, float y = 0) => Add<ParticleEmitter>(name, parent, 0, y, 0);

    static Car BuildCar(gameTimer timer)
    {
        bool trike = GameManager.car_choice == 5;
        var root = Make("Car", null, 0, 0.6f, 0);
        root.AddComponent<Rigidbody>().mass = 3;
        var body = root.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 0.1f, 0);
        body.size = new Vector3(1.6f, 0.5f, 3.2f);
        var car = root.AddComponent<Car>();
        root.AddComponent<CarCollideController>().car = car;

        Wheel MakeWheel(string name, float x, float z)
        {
            var w = Add<Wheel>(name, root, x, 0, z);
            w.gameObject.AddComponent<SphereCollider>().radius = 0.4f;
            w.wheelRadius = 0.4f;
            w.suspensionRange = 0.3f;
            w.suspensionForce = 30;
            w.suspensionDamp = 6;
            w.sidewaysFriction = w.sidewaysSlipFriction = 6;
            w.forwardFriction = w.forwardSlipFriction = 6;
            w.sidewaysSlipVelocity = w.forwardSlipVelocity = 10;
            w.sidewaysSlipForce = w.forwardSlipForce = 100;
            w.frictionSmoothing = 0.2f;
            var graphic = Make("Graphic", w.gameObject);
            Particles("CarPartiles_Wheels", graphic).emit = false;
            var skid = Make("skidmark", w.gameObject);
            w.mySkidMark = skid.transform;
            w.mySkidTrail = skid.AddComponent<WheelSkids>();
            skid.AddComponent<TrailRenderer>();
            return w;
        }

        var fl = MakeWheel("wheelFL", -0.8f, 1.2f);
        var fr = MakeWheel("wheelFR", 0.8f, 1.2f);
        var bl = MakeWheel(trike ? "wheelM" : "wheelBL", trike ? 0 : -0.8f, -1.2f);
        var br = trike ? null : MakeWheel("wheelBR", 0.8f, -1.2f);
        car.wheelFL = fl.transform; car.wheelFR = fr.transform; car.wheelBL = bl.transform;
        car.wheelFL_trail = fl.mySkidTrail.GetComponent<TrailRenderer>();
        car.wheelFR_trail = fr.mySkidTrail.GetComponent<TrailRenderer>();
        car.wheelBL_trail = bl.mySkidTrail.GetComponent<TrailRenderer>();
        if (trike)
        {
            root.AddComponent<CarTrike>();
            var setup = root.AddComponent<CarWheelColliderSetupTrike>();
            setup.w_FL = fl.collider; setup.w_FR = fr.collider; setup.w_M = bl.collider;
        }
        else
        {
            car.wheelBR = br.transform;
            car.wheelBR_trail = br.mySkidTrail.GetComponent<TrailRenderer>();
            var setup = root.AddComponent<CarWheelColliderSetup>();
            setup.w_FL = fl.collider; setup.w_FR = fr.collider; setup.w_BL = bl.collider; setup.w_BR = br.collider;
        }

        car.frontWheelSteering = true;
        car.rearWheelDrive = true;
        car.minSteeringAngle = 10;
        car.maxSteeringAngle = 30;
        car.motorMass = 1;
        car.motorDrag = 1;
        car.maxAcceleration = 15;
        car.maxMotorSpeed = 25;
        car.minTorque = 60;
        car.maxTorque = 150;
        car.centerOfMass = new Vector3(0, -0.3f, 0);
        car.gTimer = timer;

        Make("Mirror", root, 0, 0.6f, 0.5f);
        car.com_wheelie = Make("com_wheelie", root, 0, -0.3f, -1.2f).transform;
        car.arrow = Make("arrow", root, 0, 1.2f, 0);
        car.camTARGET = Make("camTARGET", root, 0, 0.5f, 0).transform;
        car.camLOCK = Make("camLOCK", root, 0, 2, -5).transform;
        car.camPOV = Make("camPOV", root, 0, 0.8f, 0.5f).transform;

        AudioSource Sound(string name) => Add<AudioSource>(name, root);
        car.audio_engine = Sound("audio_engine"); car.audio_spinout = Sound("audio_spinout");
        car.audio_hangtime = Sound("audio_hangtime"); car.audio_brakes = Sound("audio_brakes");
        car.audio_jump = Sound("audio_jump"); car.audio_skid = Sound("audio_skid");
        car.audio_bump = Sound("audio_bump"); car.audio_crash = Sound("audio_crash");
        car.audio_bonus = Sound("audio_bonus"); car.audio_tyre = Sound("audio_tyre");
        car.audio_reset = Sound("audio_reset"); car.audio_wheelie = Sound("audio_wheelie");
        car.audio_speedTick = Sound("audio_speedTick"); car.audio_pickupMirror = Sound("audio_pickupMirror");
        car.tyreSounds = Enumerable.Range(0, 5).Select(i => Clip("tyre" + i)).ToArray();
        car.crashSoundsBig = new[] { Clip("crashBig0"), Clip("crashBig1") };
        car.crashSoundsMed = new[] { Clip("crashMed0"), Clip("crashMed1") };
        car.crashSoundsSmall = new[] { Clip("crashSmall0"), Clip("crashSmall1") };
        car.teleportAudio = Clip("teleport"); car.bonusGreen = Clip("bonusGreen");
        car.bonusYellow = Clip("bonusYellow"); car.bonusPink = Clip("bonusPink");
        car.pickupSuperjump = Clip("pickupSuperjump"); car.pickupGravity = Clip("pickupGravity");
        car.pickupMirror = Clip("pickupMirror"); car.pickupNitro = Clip("pickupNitro");
        car.pickupTeleport = Clip("pickupTeleport"); car.pickupSlider = Clip("pickupSlider");
        car.jumpNormal = Clip("jumpNormal"); car.jumpSuper = Clip("jumpSuper");
        car.bubbleCollect = Clip("bubbleCollect"); car.bubbleError = Clip("bubbleError");

        car.exhaust_l = Particles("exhaust_l", root); car.exhaust_r = Particles("exhaust_r", root);
        car.ss_particles = Particles("ss_particles", root);
        var prefabs = Make("particles", null, 0, -50, 0);
        car.teleport_particle = Particles("teleport_particle", prefabs); car.pink_particles = Particles("pink_particles", prefabs);
        car.green_particles = Particles("green_particles", prefabs); car.yellow_particles = Particles("yellow_particles", prefabs);
        car.blue_particles = Particles("blue_particles", prefabs); car.red_particles = Particles("red_particles", prefabs);

        car.exlight_l = Add<Light>("exlight_l", root); car.exlight_r = Add<Light>("exlight_r", root);
        car.nitrolight_l = Add<Light>("nitrolight_l", root).gameObject;
        car.nitrolight_r = Add<Light>("nitrolight_r", root).gameObject;
        car.headlightL = Add<Light>("headlightL", root, -0.6f, 0.2f, 1.6f).gameObject;
        car.headlightR = Add<Light>("headlightR", root, 0.6f, 0.2f, 1.6f).gameObject;
        return car;
    }
}
