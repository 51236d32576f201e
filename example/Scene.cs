// The host's part: the one scene, built in code as the Unity editor's scene would hold it and
// wired as the Inspector would. Placeholders are plain objects; there is no art.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Aeroplane;

/// <summary>
/// Scene.objects is filled only by Build, so Build must run before any command can reach an object.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Every object of the scene by name, active or not, for the commands.
    /// </summary>
    public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// The position is local to the parent because SetParent keeps no world position. A later
    /// object with the same name replaces the earlier entry in objects. Inactive objects are
    /// registered too, so commands can still reach them.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent, false);
        o.transform.localPosition = new Vector3(x, y, z);
        o.SetActive(active);
        objects[name] = o;
        return o;
    }

    /// <summary>
    /// Sets the tag together with the collider; a box with no tag argument ends up "Untagged".
    /// </summary>
    static Collider Box(GameObject o, float x, float y, float z, bool isTrigger = false, string tag = "Untagged")
    {
        Collider c = o.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = isTrigger;
        o.tag = tag;
        return c;
    }

    static Rigidbody Body(GameObject o, bool isKinematic, bool useGravity = true, float drag = 0)
    {
        Rigidbody rb = o.AddComponent<Rigidbody>();
        rb.isKinematic = isKinematic;
        rb.useGravity = useGravity;
        rb.drag = drag;
        return rb;
    }

    /// <summary>
    /// The clip carries only a name, which AudioSource prints when it plays the clip.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A prefab kept outside the scene: a trigger that flies forward.
    /// </summary>
    static GameObject Shot(string name, float speed, float damage)
    {
        GameObject o = Make(name);
        // A trigger box, so BulletScript's OnTriggerEnter runs on contact: it takes the damage off
        // the PlayerHealth or AircraftController found in the hit object's parents, then destroys
        // the shot.
        Box(o, 0.3f, 0.3f, 0.3f, true);
        BulletScript bullet = o.AddComponent<BulletScript>();
        bullet.speed = speed;
        bullet.damage = damage;
        return Engine.Asset(o);
    }

    /// <summary>
    /// A mission zone: a tagged trigger on the minimap that hands over to the next targets.
    /// </summary>
    static EnableNext Zone(string name, string tag, float x, float y, float z, float size, int nextIndex, GameObject[] targets, ActivePlayer activeScript)
    {
        GameObject o = Make(name, null, x, y, z);
        Box(o, size, size, size, true, tag);
        o.AddComponent<bl_MiniMapItem>();
        // The Spot child sits five units along the zone's local z axis. Every zone that Build
        // makes gets the same targets array and the same ActivePlayer.
        Make(name + " Spot", o.transform, 0, 0, 5);
        EnableNext next = o.AddComponent<EnableNext>();
        next.Targets = targets;
        next.nextIndex = nextIndex;
        next.activeScript = activeScript;
        return next;
    }

    /// <summary>
    /// A robot, dog or the truck: a body with five children (the follow cameras track child 3 or 4)
    /// and the RobotDetection that EnableNext's switches know it by.
    /// </summary>
    static RobotDetection Character(string name, float x, float z, int currentIndex, RobotDetection shared)
    {
        GameObject o = Make(name, null, x, 1, z);
        o.tag = "Player";
        Body(o, false);
        o.AddComponent<CapsuleCollider>().size = new Vector3(1, 2, 1);
        o.AddComponent<Animator>();
        o.AddComponent<AudioSource>();
        // These five children are made before any other child, so they take indexes 0 to 4. Build
        // reads the robot's GetChild(1) to GetChild(4) and depends on this order.
        for (int i = 0; i < 5; i++)
        {
            Make(name + " #" + i, o.transform, 0, 1, 0);
        }
        RobotDetection detection = o.AddComponent<RobotDetection>();
        detection.currentIndex = currentIndex;
        // Copies references, not contents: doorAnims and insideObjects end up as the same array
        // objects on every character. Robot passes null, and its own fields are set after
        // Character returns.
        if (shared)
        {
            detection.uiScript = shared.uiScript;
            detection.gun = shared.gun;
            detection.bazooka = shared.bazooka;
            detection.dummyModel = shared.dummyModel;
            detection.ramp = shared.ramp;
            detection.doorAnims = shared.doorAnims;
            detection.insideObjects = shared.insideObjects;
        }
        return detection;
    }

    /// <summary>
    /// Clears the stand-in's scene and builds this one; the robot is played at the start.
    /// </summary>
    public static void Build()
    {
        // objects is emptied and the level goes back to 0, so a rebuild starts without names from
        // an earlier build.
        Engine.Clear();
        objects.Clear();
        LevelSelection.currentLevel = 0;

        // Cameras and minimap
        GameObject cam = Make("Main Camera", null, 0, 5, -10);
        // Camera.main returns the first object tagged MainCamera whose Camera is active and
        // enabled; Orbit Camera is untagged, so Camera.main is this camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        SmoothFollow follow = cam.AddComponent<SmoothFollow>();
        PlaneCameraSmoothFollow planeFollow = cam.AddComponent<PlaneCameraSmoothFollow>();
        // Both start disabled, so at the start the enabled SmoothFollow places the camera, not the
        // plane follow.
        planeFollow.enabled = false;
        cam.AddComponent<SmoothMouseLook>().enabled = false;
        cam.AddComponent<ShakeObject>();
        RCC_Camera rcc = Make("RCC Camera", null, 0, 5, -10, false).AddComponent<RCC_Camera>();
        GameObject orbit = Make("Orbit Camera");
        orbit.AddComponent<Camera>();
        RotateCam rotate = orbit.AddComponent<RotateCam>();
        rotate.camPosition = Make("Orbit Spot", null, 0, 6, -15).transform;
        bl_MiniMap map = Make("Minimap").AddComponent<bl_MiniMap>();

        // UI
        GameObject ui = Make("UI");
        UIManager manager = ui.AddComponent<UIManager>();
        // The three end screens start inactive; UIManager's GameClick and ShowRewardedScreen turn
        // them on.
        manager.levelComplete = Make("LevelComplete", ui.transform, active: false);
        manager.levelFailed = Make("LevelFailed", ui.transform, active: false);
        manager.rewardedScreen = Make("RewardedScreen", ui.transform, active: false);
        Slider throttle = Make("Throttle", ui.transform).AddComponent<Slider>();
        Slider shipSpeed = Make("ShipSpeed", ui.transform).AddComponent<Slider>();
        GameObject healthBar = Make("HealthBar", ui.transform);
        GameObject robotControls = Make("RobotControls", ui.transform);
        GameObject planeControls = Make("PlaneControls", ui.transform, active: false);
        GameObject fireMode = Make("FireMode", robotControls.transform);
        fireMode.AddComponent<Button>();
        fireMode.AddComponent<Image>();
        GameObject stompButton = Make("StompButton", robotControls.transform);
        GameObject otherButton = Make("OtherButton", ui.transform, active: false);
        // Built without Make because it needs a RectTransform, so it is parented and registered by
        // hand.
        GameObject crossHair = new GameObject("CrossHair", typeof(RectTransform));
        crossHair.transform.SetParent(ui.transform);
        crossHair.SetActive(false);
        objects["CrossHair"] = crossHair;

        // Ground, water and buildings; the plane's runway is untagged, away from the Ground.
        Box(Make("Ground", null, 0, -0.5f), 200, 1, 200, false, "Ground");
        Box(Make("Runway", null, 300, -0.5f), 40, 1, 400);
        Box(Make("Sea", null, 0, -0.5f, 400), 200, 1, 200, false, "sea");
        Box(Make("Water", null, -150, -0.5f), 50, 1, 50, false, "water");
        Box(Make("Buildings", null, 300, 10, 180), 40, 20, 10, false, "buildings");

        // Prefabs
        GameObject bullet = Shot("Bullet", 40, 10);
        GameObject missile = Shot("Missile", 60, 10);
        GameObject bazookaShot = Shot("BazookaShot", 30, 30);
        GameObject blast = Engine.Asset(Make("Blast"));

        // Player characters and vehicles
        GameObject game = Make("Game");
        ActivePlayer active = game.AddComponent<ActivePlayer>();
        GameObject dummy = Make("Dummy", null, -20, 1, 5, false);
        Animator ramp = Make("Ramp", null, 20, 0, 3).AddComponent<Animator>();
        // The ramp's isOpen parameter starts true; the gate's animator starts disabled.
        ramp.SetBool("isOpen", true);
        Animator gate = Make("Gate", null, 40, 0, 3).AddComponent<Animator>();
        gate.enabled = false;

        RobotDetection robotDetection = Character("Robot", 0, 0, 5, null);
        GameObject robot = robotDetection.gameObject;
        robotDetection.uiScript = manager;
        robotDetection.gun = Make("GunModel", robot.transform);
        robotDetection.bazooka = Make("BazookaModel", robot.transform, active: false);
        robotDetection.dummyModel = dummy;
        robotDetection.ramp = ramp;
        robotDetection.doorAnims = new[] { gate };
        robotDetection.insideObjects = new[] { Make("CargoInside", null, -40, 0, 3) };
        // These come after the Robot's fields are assigned (276–282), so the copies at Character's
        // shared branch pick up the UI, guns, dummy, ramp and doors; built earlier, they would
        // copy empty fields.
        GameObject robot2 = Character("Robot2", 10, -10, 6, robotDetection).gameObject;
        GameObject dog1 = Character("Dog1", 5, 10, 0, robotDetection).gameObject;
        GameObject dog2 = Character("Dog2", 10, 10, 1, robotDetection).gameObject;
        GameObject truck = Character("Truck", -10, -10, 4, robotDetection).gameObject;
        // Kinematic bodies are not moved by gravity or forces, so Robot2 and the truck stay where
        // they are placed.
        robot2.GetComponent<Rigidbody>().isKinematic = true;
        truck.GetComponent<Rigidbody>().isKinematic = true;
        truck.AddComponent<RCC_CarControllerV3>().enabled = false;
        SetSelfPosition start = truck.AddComponent<SetSelfPosition>();
        // Only slot 2 holds a transform; the other seven slots stay null.
        start.Positions = new Transform[8];
        start.Positions[2] = Make("Truck Start 2", null, -30, 1, -30).transform;
        // Dog3 is built without Character: it has no tag, collider, Animator or RobotDetection,
        // and it has four children instead of five.
        GameObject dog3 = Make("Dog3", null, 15, 1, 10, false);
        Body(dog3, false);
        dog3.AddComponent<AudioSource>();
        for (int i = 0; i < 4; i++)
        {
            Make("Dog3 #" + i, dog3.transform, 0, 1, 0);
        }
        // Dog1 and Dog2 start active from Character and are turned off here; all three dogs start
        // with their DogController disabled.
        foreach (GameObject dog in new[] { dog1, dog2, dog3 })
        {
            dog.AddComponent<DogController>().enabled = false;
            dog.SetActive(false);
        }
        foreach (GameObject r in new[] { robot, robot2 })
        {
            // The loop gives both robots the component but enables it only on Robot.
            r.AddComponent<ThirdPersonUserControl>().enabled = r == robot;
        }

        // The robot's parts, in the children after the five the cameras use.
        GameObject guns = Make("Guns", robot.transform);
        foreach (string gun in new[] { "Gun", "Bazooka" })
        {
            GameObject g = Make(gun, guns.transform, active: false);
            Make(gun + " Muzzle", g.transform).AddComponent<ParticleSystem>();
            // Each weapon is inactive, with a muzzle particle system and a fire point 1.5 ahead at
            // a height of 1.
            Make(gun + " Point", g.transform, 0, 1, 1.5f);
        }
        PlayerController player = robot.AddComponent<PlayerController>();
        player.touchPannal = Make("TouchPanel", ui.transform, active: false);
        player.crossHair = crossHair;
        player.gunMesh = guns;
        player.bullets = new[] { Make("Spawn0", robot.transform, 0, 1, 1.5f).transform, Make("Spawn1", robot.transform, 0.5f, 1, 1.5f).transform };
        foreach (Transform spawn in player.bullets)
        {
            // Their BulletScript keeps its default speed of 0, so Update leaves these points in
            // place.
            spawn.gameObject.AddComponent<BulletScript>();
        }
        player.fireButton = Make("FireButton", robotControls.transform);
        player.stompButton = stompButton;
        player.fireModeBtn = fireMode.GetComponent<Button>();
        player.missileButton = Make("MissileButton", robotControls.transform, active: false);
        player.playerUperBody = robot.transform.GetChild(1);
        player.playerUperArm = robot.transform.GetChild(2);
        player.dumyUperRotation = robot.transform.GetChild(3);
        // Aim Spot is a child of #4 and not of the robot, so the robot's child indexes stay the
        // same. With no rotation it sits at (0.5, 2, -3) from the robot, because #4 is at (0, 1,
        // 0).
        player.camTargetObject = new[] { robot.transform.GetChild(4), Make("Aim Spot", robot.transform.GetChild(4), 0.5f, 1, -3).transform };
        player.robotControlles = robotControls;
        player.planeControlles = planeControls;
        player.missile = missile;
        player.bazokaFire = bazookaShot;
        player.camShakeBackSpeed = 5;
        player.transformer = Make("Transformer", null, 0, 0, 0, false);
        AnimationSound transSound = player.transformer.AddComponent<AnimationSound>();
        transSound.source = player.transformer.AddComponent<AudioSource>();
        transSound.animSound = Clip("transform-effect");
        player.disableControlles = new[] { fireMode, stompButton };
        player.NormalModeObjects = new[] { stompButton };
        player.overRideSprite = new Sprite();
        player.stompParticles = Make("StompParticles", robot.transform, active: false);
        player.KickEffect = Make("KickEffect", robot.transform, active: false);
        player.punchEffect = Make("PunchEffect", robot.transform, active: false);
        player.leftFootStep = Clip("left-step");
        player.rightFootStep = Clip("right-step");
        player.gunLocked = Clip("gun-locked");
        player.tranformationsound = Clip("transformation");
        player.fireSound = Clip("fire");
        player.bazookaFireSound = Clip("bazooka");
        player.camScript = rotate;
        // GetComponent finds the ThirdPersonUserControl added in the loop above, so that loop must
        // run first; ThirdPersonCharacter is added here. The rigidbody, capsule, animator and
        // audio source come from Character.
        player.tpu = robot.GetComponent<ThirdPersonUserControl>();
        player.tpc = robot.AddComponent<ThirdPersonCharacter>();
        player.rb = robot.GetComponent<Rigidbody>();
        player.capsuleCollider = robot.GetComponent<CapsuleCollider>();
        player.anime = robot.GetComponent<Animator>();
        player.myAudio = robot.GetComponent<AudioSource>();
        player.robotDog = dog3;
        player.otherBtn = otherButton;
        PlayerHealth health = robot.AddComponent<PlayerHealth>();
        health.blast = blast;
        // The Image goes on the same HealthBar object that ActivePlayer gets as healthBar further
        // down.
        health.healthBar = healthBar.AddComponent<Image>();
        health.uiScript = manager;
        rotate.target = robot.transform;

        // Dog 3 fires and turns back into the robot.
        Shooting shooting = dog3.AddComponent<Shooting>();
        shooting.spawn1 = Make("Dog3 Spawn1", dog3.transform, -0.3f, 0.5f, 1.5f).transform;
        shooting.spawn2 = Make("Dog3 Spawn2", dog3.transform, 0.3f, 0.5f, 1.5f).transform;
        // Dog3 fires the missile prefab from two points 0.6 apart; its fire and transform buttons
        // start inactive.
        shooting.bullet = missile;
        shooting.firebtn = Make("DogFire", ui.transform, active: false);
        shooting.tranformbtn = Make("DogTransform", ui.transform, active: false);
        shooting.transformObj = Make("DogTransformer", null, 0, 0, 0, false);
        shooting.robotObject = robot;
        shooting.otherBtn = otherButton;
        shooting.fireSound = Clip("dog-fire");

        // The plane stands on the runway; its collider is on the body child.
        GameObject plane = Make("Plane", null, 300, 1.5f, -150);
        Rigidbody planeBody = Body(plane, true, false, 0.2f);
        planeBody.mass = 1000;
        GameObject body = Make("Plane Body", plane.transform);
        // BulletScript searches with GetComponentInParent, so a hit on this child collider still
        // reaches the plane's AircraftController.
        body.AddComponent<CapsuleCollider>().size = new Vector3(3, 1, 8);
        plane.AddComponent<AeroplaneController>().enabled = false;
        AircraftController aircraft = plane.AddComponent<AircraftController>();
        aircraft.planeBody = body.transform;
        aircraft.throtleSlider = throttle;
        aircraft.Explosion = Make("Explosion", plane.transform, active: false);
        aircraft.JetTyres = Make("JetTyres", plane.transform);
        aircraft.flare = Make("Flare", plane.transform, active: false);
        aircraft.rb = planeBody;
        aircraft.myAudio = plane.AddComponent<AudioSource>();
        PlaneDetection planeDetection = plane.AddComponent<PlaneDetection>();
        planeDetection.uiControls = planeControls;
        planeDetection.cargoCam = Make("CargoCam", null, 300, 5, 90, false);
        // PlaneDetection shares the aircraft's Explosion object, and its cargo animator starts
        // disabled.
        planeDetection.explosion = aircraft.Explosion;
        planeDetection.cargoAnim = Make("CargoHold", plane.transform).AddComponent<Animator>();
        planeDetection.cargoAnim.enabled = false;
        planeDetection.activeScript = active;
        // The target is set now, so the plane follow works once something enables it.
        planeFollow.target = plane.transform;

        // The ship floats without gravity and slows by its drag.
        GameObject ship = Make("Ship", null, 0, 1.5f, 400, false);
        Body(ship, false, false, 1);
        Box(ship, 4, 2, 10);
        ship.AddComponent<AudioSource>();
        ShipController shipController = ship.AddComponent<ShipController>();
        shipController.enabled = false;
        shipController.shipSlider = shipSpeed;
        shipController.COM = Make("COM", ship.transform).transform;
        shipController.water = Make("Wake", ship.transform, 0, -1, -5, false);
        // The listener ignores the value it receives. Because Slider calls listeners only on a
        // change, "slider ShipSpeed 0.5" calls ShipSpeed once, and repeating it calls nothing.
        shipSpeed.onValueChanged.AddListener(value => shipController.ShipSpeed());
        BikeParticles particles = ship.AddComponent<BikeParticles>();
        particles.nitro = new[] { Make("Nitro Left", ship.transform).AddComponent<ParticleSystem>(), Make("Nitro Right", ship.transform).AddComponent<ParticleSystem>() };
        particles.rb = ship.GetComponent<Rigidbody>();
        // A trigger tagged parking, 50 units ahead of the ship in z.
        Box(Make("ShipParking", null, 0, 1.5f, 450), 10, 4, 10, true, "parking");

        // Each of the player's forms goes in as a one-element array.
        active.dog1 = new[] { dog1 };
        active.dog2 = new[] { dog2 };
        active.dog3 = new[] { dog3 };
        active.plane = new[] { plane };
        active.truck = new[] { truck };
        active.robot = new[] { robot };
        active.robot2 = new[] { robot2 };
        active.ship = new[] { ship };
        active.mapScript = map;
        active.rearCam3 = Make("RearCam3", null, 0, 0, 0, false);
        active.rccFollowScript = rcc;
        active.followScript = follow;
        active.healthBar = healthBar;
        // SmoothFollow places the camera 9.21 behind child #4 along its facing and 3 above it.
        // With the robot at (0, 1, 0) facing +z, #4 is at (0, 2, 0), so the camera goes to (0, 5,
        // -9.21).
        follow.SetTarget(robot.transform.GetChild(4));
        follow.SetHeight(9.21f, 3f);
        map.SetTarget(robot);

        // The enemy robot stands within its shooting range of the player.
        GameObject enemy = Make("Enemy", null, 0, 1, 40);
        // Turned 180 degrees about y to face -z, toward the robot at the origin.
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        // Local +z now points along world -z, so the spawner sits at world (0, 1.5, 38.5), on the
        // side facing the player.
        Make("Enemy Spawner", enemy.transform, 0, 0.5f, 1.5f);
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        RobotAI ai = enemy.AddComponent<RobotAI>();
        ai.player = robot.transform;
        // The enemy fires the plain bullet prefab: 40 units a second and 10 damage.
        ai.bullet = bullet;
        ai.fireSound = Clip("enemy-fire");

        // Mission zones; their next targets show one after the other.
        GameObject[] targets = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two inactive targets at (60, 1, 0) and (60, 1, 20), with their minimap items
            // disabled.
            targets[i] = Make("Target" + (i + 1), null, 60, 1, 20 * i, false);
            targets[i].AddComponent<bl_MiniMapItem>().enabled = false;
        }
        // The zones differ only in position, tag, size and nextIndex. Parking and Cargo also get
        // an ActivateDummy that holds the Dummy.
        EnableNext parking = Zone("Parking", "parking", 20, 1, 0, 4, 0, targets, active);
        parking.insideParking = true;
        parking.rampObject = ramp.gameObject;
        parking.gameObject.AddComponent<ActivateDummy>().dummyItem = dummy;
        Zone("RobotDestination", "robotDestination", -20, 1, 0, 4, 4, targets, active);
        Zone("Finish", "finish", 0, 1, 40, 4, 0, targets, active);
        Zone("RobotFinish", "robotFinish", 0, 1, -40, 4, 0, targets, active);
        Zone("Door", "door1", 40, 1, 0, 4, 0, targets, active);
        Zone("Cargo", "inCargo", -40, 1, 0, 4, 1, targets, active).gameObject.AddComponent<ActivateDummy>().dummyItem = dummy;
        // A 10-unit zone on the runway, 250 units along z from the plane's start at z=-150.
        Zone("ParkingPlane", "parkingPlane", 300, 1.5f, 100, 10, 3, targets, active);
    }
}
