/*
 * Runs one xUnit test per scripted behaviour. The constructor builds a fresh scene for each test,
 * Play feeds text commands to Program.Do in order, and the asserts then check object activity,
 * component state, positions and printed text through the O, C and Copies lookups. Console output
 * goes into one StringWriter per test instance, so printed sound lines can be searched afterwards.
 * Test parallelization is switched off for the assembly because the scene tables and Console are
 * shared process-wide. Some tests call Scene.Build again partway through to check a second case on
 * a clean scene, while the captured output keeps growing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Aeroplane;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the scripts, each on a fresh example scene played from the player's commands.
/// </summary>
public class Jobs
{
    /// <summary>
    /// Receives everything written to Console during one test. It is never cleared, so text from
    /// earlier commands stays in it.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test method.
    /// </summary>
    public Jobs()
    {
        // Rebuilding first means Scene.objects refers to new objects rather than ones an earlier
        // test changed.
        Scene.Build();
        // Console.SetOut replaces the writer for the whole process, which is one reason parallel
        // tests are disabled.
        Console.SetOut(output);
    }

    /// <summary>
    /// Plays the commands and returns all that was printed so far.
    /// </summary>
    string Play(params string[] commands)
    {
        // Commands run strictly in the order given, and the tests depend on this, for example
        // switching to a vehicle before moving it.
        foreach (string command in commands)
        {
            Program.Do(command);
        }
        // The returned text covers the whole test so far, so a Contains check after a later Play
        // can also match lines printed by earlier calls.
        return output.ToString();
    }

    /// <summary>
    /// The tests read activeSelf on hidden objects through this lookup, so Scene.objects must also
    /// hold inactive objects.
    /// </summary>
    static GameObject O(string name) => Scene.objects[name];
    /// <summary>
    /// Unity's GetComponent gives null when the object has no T, and the level 7 test relies on
    /// that for RobotDetection.
    /// </summary>
    static T C<T>(string name) => Scene.objects[name].GetComponent<T>();
    /// <summary>
    /// Counts only active objects whose name matches exactly, so deactivated projectiles or blasts
    /// drop out of the count.
    /// </summary>
    static int Copies(string name) => Engine.objects.Count(o => o.name == name && o.activeInHierarchy);

    [Fact]
    public void LevelEndScreens()
    {
        // A short run before the first click lets the scene start up; most tests open this way.
        Play("run 0.1", "click UI GameClick 4");
        Assert.True(O("LevelComplete").activeSelf);
        Assert.False(O("LevelFailed").activeSelf);
        // GameClick with 5 instead of 4 shows the failed screen, and the rewarded screen is opened
        // by its own click.
        Play("click UI GameClick 5", "click UI ShowRewardedScreen");
        Assert.True(O("LevelFailed").activeSelf);
        Assert.True(O("RewardedScreen").activeSelf);
    }
    [Fact]
    public void TakeACharacterOrVehicle()
    {
        // The trailing 1 or 0 on a Change command switches that character or vehicle on or off, as
        // the following asserts show.
        Play("run 0.1", "click Game ChangeDog1 1");
        Assert.True(O("Dog1").activeSelf);
        Assert.True(C<DogController>("Dog1").enabled);
        // The camera follows the child "Dog1 #3", while the minimap targets the root Dog1 object.
        Assert.Equal(O("Dog1 #3").transform, C<SmoothFollow>("Main Camera").target);
        Assert.Equal(O("Dog1"), C<bl_MiniMap>("Minimap").target);
        Play("click Game ChangeRobot 0", "click Game ChangeTruck 1");
        // Switching the robot off makes its body kinematic, disables its input script and hides
        // the health bar.
        Assert.True(C<Rigidbody>("Robot").isKinematic);
        Assert.False(C<ThirdPersonUserControl>("Robot").enabled);
        Assert.False(O("HealthBar").activeSelf);
        // The truck is followed by its own RCC camera rather than the main camera, and its physics
        // are live.
        Assert.Equal(O("Truck").transform, C<RCC_Camera>("RCC Camera").target);
        Assert.True(O("RCC Camera").activeSelf);
        Assert.False(C<Rigidbody>("Truck").isKinematic);
        Play("click Game ChangePlane 1");
        // For the plane, the main camera swaps SmoothFollow for PlaneCameraSmoothFollow.
        Assert.False(C<SmoothFollow>("Main Camera").enabled);
        Assert.True(C<PlaneCameraSmoothFollow>("Main Camera").enabled);
        Assert.Equal(O("Plane"), C<bl_MiniMap>("Minimap").target);
        // Switching the plane off must undo all of this: the camera script and controller are
        // disabled and the body becomes kinematic again.
        Play("click Game ChangePlane 0", "click Game ChangeDog1 1");
        Assert.False(C<PlaneCameraSmoothFollow>("Main Camera").enabled);
        Assert.False(C<AeroplaneController>("Plane").enabled);
        Assert.True(C<Rigidbody>("Plane").isKinematic);
    }

    [Fact]
    public void HandOverBetweenMissions()
    {
        // The first EnableObject shows only Target1; a second call is needed before Target2
        // appears.
        Play("run 0.1", "click Parking EnableObject");
        Assert.True(O("Target1").activeSelf);
        Assert.False(O("Target2").activeSelf);
        Play("click Parking EnableObject", "click Parking EnableMapOnly", "click Parking EnableAll");
        Assert.True(O("Target2").activeSelf);
        Assert.True(C<bl_MiniMapItem>("Target2").enabled);
        Assert.False(C<Animator>("Ramp").GetBool("isOpen"));
        // EnableComplete hands control from the robot back to Dog1.
        Play("click Parking EnableComplete 5");
        Assert.True(C<Rigidbody>("Robot").isKinematic);
        Assert.True(O("Dog1").activeSelf);
    }

    [Fact]
    public void RobotReachesAMissionZone()
    {
        // Moving the robot to x 20 and running again puts it in the parking zone, which hides the
        // zone and its map marker and starts the next target.
        Play("run 0.1", "put Robot 20 1 0", "run 0.1");
        Assert.False(O("Parking").activeSelf);
        Assert.False(C<bl_MiniMapItem>("Parking").enabled);
        Assert.True(O("Target1").activeSelf);
        Assert.True(O("Dummy").activeSelf);
        Assert.True(O("Dog1").activeSelf);
        Assert.True(C<Rigidbody>("Robot").isKinematic);
    }

    [Fact]
    public void ZonesWaterAndLevel7()
    {
        // On level 7 the bazooka model replaces the gun, and z -40 is a spot that completes the
        // level.
        Play("level 7", "run 0.1", "put Robot 0 1 -40", "run 0.1");
        Assert.True(O("BazookaModel").activeSelf);
        Assert.False(O("GunModel").activeSelf);
        Assert.False(O("RobotFinish").activeSelf);
        Assert.True(O("LevelComplete").activeSelf);
        // x 40 starts the gate animator and x -150 fails the level.
        Play("put Robot 40 1 0", "run 0.1");
        Assert.True(C<Animator>("Gate").enabled);
        Play("put Robot -150 1 0", "run 0.1");
        Assert.True(O("LevelFailed").activeSelf);
        // Robot2 at x -20 reaches its destination: it is deactivated, loses RobotDetection, is
        // placed at the destination spot's z, and the truck is enabled.
        Play("put Robot2 -20 1 0", "run 0.1");
        Assert.False(O("Robot2").activeSelf);
        Assert.Null(C<RobotDetection>("Robot2"));
        Assert.Equal(O("RobotDestination Spot").transform.position.z, O("Robot2").transform.position.z);
        Assert.True(O("Truck").activeSelf);
        Assert.False(C<Rigidbody>("Truck").isKinematic);
        // With the robot switched back on, x -40 removes the cargo and shows Dog2.
        Play("click Game ChangeRobot 1", "put Robot -40 1 0", "run 0.1");
        Assert.False(O("CargoInside").activeSelf);
        Assert.True(O("Dog2").activeSelf);
    }

    [Fact]
    public void FlyThePlane()
    {
        // Full throttle for a run of 2 must bring the plane above speed 10 while it is still on
        // its tyres.
        Play("run 0.1", "click Game ChangePlane 1", "slider Throttle 1", "run 2");
        Assert.True(C<Rigidbody>("Plane").velocity.magnitude > 10);
        Assert.True(O("JetTyres").activeSelf);
        // Holding Vertical -1 climbs the plane above height 20, hides the tyres and shows the
        // flare.
        Play("axis Vertical -1", "run 4");
        Assert.True(O("Plane").transform.position.y > 20);
        Assert.True(O("Flare").activeSelf);
        Assert.False(O("JetTyres").activeSelf);
        // Cutting throttle makes gravity act, so vertical velocity turns negative.
        Play("slider Throttle 0", "axis Vertical 0", "run 1");
        Assert.True(C<Rigidbody>("Plane").useGravity);
        Assert.True(C<Rigidbody>("Plane").velocity.y < 0);
    }

    [Fact]
    public void PlaneThresholdsAndLevel3()
    {
        // With no throttle set, steering for 0.2 leaves yaw at 0 to two decimals, so turning needs
        // some throttle.
        Play("level 3", "run 0.1", "click Game ChangePlane 1", "axis Horizontal 1", "axis Vertical 1", "run 0.2");
        Assert.Equal(0, O("Plane").transform.eulerAngles.y, 2);
        Play("slider Throttle 0.1", "run 1");
        // Throttle 0.1 is already enough to turn more than 10 degrees over a run of 1.
        Assert.True(O("Plane").transform.eulerAngles.y > 10);
        Play("slider Throttle 1", "run 1.5");
        Assert.True(C<Rigidbody>("Plane").velocity.magnitude > 10);
        // Vertical was still held at 1 here, yet pitch stays at 0.
        Assert.Equal(0, O("Plane").transform.eulerAngles.x, 2);
        Play("axis Vertical -1", "run 0.2");
        // Unity reports Euler angles in 0 to 360, so a value above 300 is a small negative pitch
        // reached within 0.2 of input -1.
        Assert.True(O("Plane").transform.eulerAngles.x > 300);
    }

    [Fact]
    public void CrashesFailTheLevel()
    {
        // A plane put low at z 20 explodes at once. The failed screen is still hidden after a
        // further 1.3 and shown after 0.2 more, which brackets the delay.
        Play("run 0.1", "click Game ChangePlane 1", "put Plane 0 0.5 20", "run 0.1");
        Assert.True(O("Explosion").activeSelf);
        Play("run 1.3");
        Assert.False(O("LevelFailed").activeSelf);
        Play("run 0.2");
        Assert.True(O("LevelFailed").activeSelf);
        Scene.Build();
        // At z 400 the delay is longer: still hidden after 2.3 and shown after 0.3 more.
        Play("run 0.1", "click Game ChangePlane 1", "put Plane 0 0.5 400", "run 2.3");
        Assert.False(O("LevelFailed").activeSelf);
        Play("run 0.3");
        Assert.True(O("LevelFailed").activeSelf);
    }

    [Fact]
    public void ParkOrLandThePlane()
    {
        // Dropping the plane at z 100 in this zone moves it to z 105 and stops it there. The
        // parking marker hides, Target1 appears and the cargo camera comes on.
        Play("run 0.1", "click Game ChangePlane 1", "put Plane 300 1.5 100", "run 0.1");
        Assert.Equal(105, O("Plane").transform.position.z, 2);
        Assert.True(C<Rigidbody>("Plane").isKinematic);
        Assert.False(C<AircraftController>("Plane").enabled);
        Assert.False(O("ParkingPlane").activeSelf);
        Assert.True(O("Target1").activeSelf);
        Assert.True(O("CargoCam").activeSelf);
        Assert.False(C<Animator>("CargoHold").enabled);
        // The cargo hold animator starts only after about 0.3 more, and the cargo camera is gone
        // 1.2 later.
        Play("run 0.3");
        Assert.True(C<Animator>("CargoHold").enabled);
        Play("run 1.2");
        Assert.False(O("CargoCam").activeSelf);
        Scene.Build();
        // On a fresh scene, putting the plane at z 40 without switching to it completes the level.
        Play("run 0.1", "put Plane 0 1.5 40", "run 0.1");
        Assert.True(O("LevelComplete").activeSelf);
    }

    [Fact]
    public void LandingRules()
    {
        // Level 4 opens the cargo hold at once and disables the plane body's collider.
        Play("level 4", "run 0.1");
        Assert.True(C<Animator>("CargoHold").enabled);
        Assert.False(C<CapsuleCollider>("Plane Body").enabled);
        Scene.Build();
        // At x -150 the crash fail comes between 1.8 and 2.0 of further run.
        Play("run 0.1", "click Game ChangePlane 1", "put Plane -150 0.5 0", "run 0.1");
        Assert.True(O("Explosion").activeSelf);
        Play("run 1.8");
        Assert.False(O("LevelFailed").activeSelf);
        Play("run 0.2");
        Assert.True(O("LevelFailed").activeSelf);
    }

    [Fact]
    public void SailTheShip()
    {
        // Full ship speed shows the wake, raises the engine pitch to 1.5 and carries the ship past
        // z 420 within a run of 1.
        Play("run 0.1", "click Game ChangeShip 1", "run 0.1", "slider ShipSpeed 1", "run 1");
        Assert.True(O("Wake").activeSelf);
        Assert.Equal(1.5f, C<AudioSource>("Ship").pitch);
        Assert.True(O("Ship").transform.position.z > 420);
        Play("axis Horizontal 1", "run 0.5");
        Assert.True(O("Ship").transform.eulerAngles.y > 1);
        // Slowing to 0.1 at z 450 hides the wake and shows the ship parking marker.
        Play("slider ShipSpeed 0.1", "put Ship 0 1.5 450", "run 0.1");
        Assert.False(O("Wake").activeSelf);
        Assert.True(O("ShipParking").activeSelf);
        // After stopping fully and coming back to z 450, the marker hides and the level completes
        // 1.5 later.
        Play("slider ShipSpeed 0", "run 5", "put Ship 0 1.5 450", "run 0.1");
        Assert.False(O("ShipParking").activeSelf);
        Play("run 1.5");
        Assert.True(O("LevelComplete").activeSelf);
    }

    [Fact]
    public void DogFiresAndTurnsIntoTheRobot()
    {
        // Dog3 is put at x 30 so its x can be compared with the robot that replaces it.
        Play("run 0.1", "click Game ChangeRobot 0", "click Game ChangeDog3 1", "put Dog3 30 1 30", "run 0.1", "click Dog3 DoFire");
        Assert.Equal(2, Copies("Missile"));
        // Counts occurrences by splitting: two "sound dog-fire" lines give three pieces, and 3 - 1
        // = 2.
        Assert.Equal(2, output.ToString().Split("sound dog-fire").Length - 1);
        Play("click Dog3 DoTransform");
        Assert.True(O("DogTransformer").activeSelf);
        Assert.False(O("Dog3").activeSelf);
        // After 2.8 the transformer is gone and the robot appears at the dog's x of 30, within one
        // decimal.
        Play("run 2.8");
        Assert.False(O("DogTransformer").activeSelf);
        Assert.True(O("Robot").activeSelf);
        Assert.Equal(30, O("Robot").transform.position.x, 1);
        Assert.True(O("OtherButton").activeSelf);
    }

    [Fact]
    public void RobotFights()
    {
        // The prefs are set before the first run, so the robot starts with gun 1 at level 3. That
        // gives 5 missiles in a run of 1, bullet damage 8 and camera shake 0.025.
        string said = Play("pref CurrentGun 1", "pref gunLevel 3", "run 0.1", "button FireBullets 1", "run 1");
        Assert.Equal(5, Copies("Missile"));
        Assert.Contains("sound fire", said);
        Assert.Equal(8, C<BulletScript>("Spawn1").damage);
        Assert.Equal(0.025f, C<ShakeObject>("Main Camera").shakeAmount);
        // GroundShootingMode toggles aiming: the first click enables mouse look, the crosshair and
        // the bazooka, and the second restores the follow camera.
        Play("button FireBullets 0", "click Robot GroundShootingMode");
        Assert.True(C<SmoothMouseLook>("Main Camera").enabled);
        Assert.False(C<SmoothFollow>("Main Camera").enabled);
        Assert.True(O("CrossHair").activeSelf);
        Assert.True(O("Bazooka").activeSelf);
        Assert.False(O("StompButton").activeSelf);
        Assert.False(C<ThirdPersonUserControl>("Robot").takeHorizontalInput);
        Assert.True(C<Animator>("Robot").GetBool("Aim"));
        Play("click Robot GroundShootingMode");
        Assert.True(C<SmoothFollow>("Main Camera").enabled);
        Assert.False(O("CrossHair").activeSelf);
        Assert.True(C<ThirdPersonUserControl>("Robot").takeHorizontalInput);
        // The two foot events print step sounds.
        Assert.Contains("sound right-step", Play("click Robot LeftFoot", "click Robot RightFoot"));
        // PlaneTransform from x 50 leads, after 3.1, to Dog3 standing at x 50 in place of the
        // robot.
        Play("put Robot 50 1 50", "click Robot PlaneTransform");
        Assert.True(O("Transformer").activeSelf);
        Assert.False(O("FireMode").activeSelf);
        Play("run 3.1");
        Assert.False(O("Robot").activeSelf);
        Assert.True(O("Dog3").activeSelf);
        Assert.Equal(50, O("Dog3").transform.position.x, 1);
    }

    [Fact]
    public void Level7FiresTheBazooka()
    {
        // On level 7 holding fire for 0.2 spawns exactly one BazookaShot and prints the bazooka
        // sound.
        string said = Play("level 7", "run 0.1", "button FireBullets 1", "run 0.2");
        Assert.Equal(1, Copies("BazookaShot"));
        Assert.Contains("sound bazooka", said);
    }

    [Fact]
    public void EachMoveEndsSoTheNextCanStart()
    {
        // Each move clears the previous one: after a punch and 1.4, the Punch flag is back to
        // false and the kick effect is gone.
        Play("run 0.1", "click Robot Kick", "run 0.3");
        Assert.True(O("KickEffect").activeSelf);
        Play("click Robot Punch", "run 1.4");
        Assert.False(C<Animator>("Robot").GetBool("Punch"));
        Assert.False(O("KickEffect").activeSelf);
        Play("click Robot Punch", "click Robot PunchEffect", "run 1.5");
        Assert.True(C<Animator>("Robot").GetBool("Punch"));
        Assert.False(O("PunchEffect").activeSelf);
        Play("click Robot Stomping", "click Robot StompHit");
        Assert.True(O("StompParticles").activeSelf);
        // The stomp particles are off after 0.8, and shooting mode can start afterwards.
        Play("run 0.8", "click Robot GroundShootingMode");
        Assert.False(O("StompParticles").activeSelf);
        Assert.True(O("CrossHair").activeSelf);
    }

    [Fact]
    public void PlaneControlsComeAfterTwoSeconds()
    {
        // Brackets the delay: the controls are still hidden at 1.9 after the click and shown by
        // 2.0.
        Play("run 0.1", "click Robot EnablePlaneButton", "run 1.9");
        Assert.False(O("PlaneControls").activeSelf);
        Play("run 0.1");
        Assert.True(O("PlaneControls").activeSelf);
    }

    [Fact]
    public void PlaneShotDownLoses()
    {
        // Taking 100 damage on the plane fails the level between 2.9 and 3.0 later.
        Play("run 0.1", "click Plane ReducePlayerHealth 100", "run 2.9");
        Assert.False(O("LevelFailed").activeSelf);
        Play("run 0.1");
        Assert.True(O("LevelFailed").activeSelf);
    }

    [Fact]
    public void PlayerHealth()
    {
        // The fill matches health out of 100: 30 damage leaves 70, so 0.7. Another 55 leaves 15,
        // which opens the rewarded screen.
        Play("run 0.1", "click Robot GetDamage 30");
        Assert.Equal(0.7f, C<Image>("HealthBar").fillAmount, 3);
        Assert.False(O("RewardedScreen").activeSelf);
        Play("click Robot GetDamage 55");
        Assert.True(O("RewardedScreen").activeSelf);
        Play("click Robot ResetHealth");
        // ResetHealth sets health to 50, so the fill becomes 0.5. Then 50 more damage reaches 0,
        // spawns one Blast and sets Dead.
        Assert.Equal(50, C<PlayerHealth>("Robot").health);
        Assert.Equal(0.5f, C<Image>("HealthBar").fillAmount);
        Play("click Robot GetDamage 50", "run 0.1");
        Assert.Equal(1, Copies("Blast"));
        Assert.True(C<Animator>("Robot").GetBool("Dead"));
        Play("run 1.3");
        Assert.False(O("LevelFailed").activeSelf);
        Play("run 0.2");
        Assert.True(O("LevelFailed").activeSelf);
    }

    [Fact]
    public void RewardOfferedOnceAndDeathHandledOnce()
    {
        // 85 damage leaves 15 and offers the reward. After the test hides it, more damage down
        // past zero must neither reopen it nor spawn a second Blast, and the one Blast is gone
        // after a run of 1.
        Play("run 0.1", "click Robot GetDamage 85");
        O("RewardedScreen").SetActive(false);
        Play("click Robot GetDamage 1", "click Robot GetDamage 20", "click Robot GetDamage 20", "run 0.1");
        Assert.False(O("RewardedScreen").activeSelf);
        Assert.Equal(1, Copies("Blast"));
        Play("run 1");
        Assert.Equal(0, Copies("Blast"));
    }

    [Fact]
    public void EnemyRobot()
    {
        // After a run of 1 the enemy walks to z between 35 and 38, and by 0.6 later it is
        // shooting.
        Play("run 1");
        Assert.InRange(O("Enemy").transform.position.z, 35, 38);
        Assert.True(C<Animator>("Enemy").GetBool("isWalk"));
        Play("run 0.6");
        Assert.True(C<Animator>("Enemy").GetBool("isShoot"));
        Assert.Contains("sound enemy-fire", Play("click Enemy FireBullet"));
        Assert.Equal(1, Copies("Bullet"));
        // The bullet is gone 2.5 later and the robot has lost 10 of its 100 health.
        Play("run 2.5");
        Assert.Equal(0, Copies("Bullet"));
        Assert.Equal(90, C<PlayerHealth>("Robot").health);
        // DisableAgent freezes the enemy's z. EnableAgent lets it move on toward lower z until,
        // after 8, it stops walking and shoots.
        Play("click Enemy DisableAgent", "run 1");
        float z = O("Enemy").transform.position.z;
        Play("run 1");
        Assert.Equal(z, O("Enemy").transform.position.z);
        Play("click Enemy EnableAgent", "run 1");
        Assert.True(O("Enemy").transform.position.z < z);
        Play("run 8");
        Assert.True(C<Animator>("Enemy").GetBool("isShoot"));
        Assert.False(C<Animator>("Enemy").GetBool("isWalk"));
    }

    [Fact]
    public void BulletHitsThePlane()
    {
        // An enemy placed near the plane hits it within 0.5, taking its health from 100 to 90.
        Play("put Enemy 300 1 -130", "run 0.1", "click Enemy FireBullet", "run 0.5");
        Assert.Equal(0, Copies("Bullet"));
        Assert.Equal(90, C<AircraftController>("Plane").planeHealth);
    }

    [Fact]
    public void Cameras()
    {
        Play("run 1");
        // The expected position is the child "Robot #4" offset by (0, 3, -9.21). Only z and y are
        // checked, to two decimals.
        Vector3 follow = O("Robot #4").transform.position + new Vector3(0, 3, -9.21f);
        Assert.Equal(follow.z, O("Main Camera").transform.position.z, 2);
        Assert.Equal(follow.y, O("Main Camera").transform.position.y, 2);
        float x = O("Orbit Camera").transform.position.x;
        // The orbit camera keeps moving toward higher x and is still active at a total run of 5,
        // but inactive by 6.1.
        Play("run 2");
        Assert.True(O("Orbit Camera").transform.position.x > x);
        Play("run 2");
        Assert.True(O("Orbit Camera").activeSelf);
        Play("run 1.1");
        Assert.False(O("Orbit Camera").activeSelf);
        Play("click Robot GroundShootingMode", "run 0.1");
        float yaw = O("Main Camera").transform.eulerAngles.y;
        // Mouse X input 1 for 0.2 must turn the aiming camera more than 5 degrees.
        Play("axis Mouse X 1", "run 0.2");
        Assert.True(O("Main Camera").transform.eulerAngles.y > yaw + 5);
        // On the plane, the camera sits behind it at lower z and within 40 units.
        Play("click Robot GroundShootingMode", "click Game ChangePlane 1", "run 1");
        Assert.True(O("Main Camera").transform.position.z < O("Plane").transform.position.z);
        Assert.True(Vector3.Distance(O("Main Camera").transform.position, O("Plane").transform.position) < 40);
    }

    [Fact]
    public void LevelStartPlacement()
    {
        // Level 2 starts the truck at x -30, while the default level places it at x -10.
        Play("level 2", "run 0.1");
        Assert.Equal(-30, O("Truck").transform.position.x);
        Scene.Build();
        Play("run 0.1");
        Assert.Equal(-10, O("Truck").transform.position.x);
    }

    [Fact]
    public void SmallEffects()
    {
        Play("run 0.1", "click Game ChangeShip 1", "run 0.1", "slider ShipSpeed 1", "run 0.5");
        // The left nitro's emission rate follows the ship's speed to one decimal.
        Assert.Equal(C<Rigidbody>("Ship").velocity.magnitude, O("Nitro Left").GetComponent<ParticleSystem>().emissionRate, 1);
        Assert.True(O("Nitro Right").GetComponent<ParticleSystem>().emissionRate > 1);
        Assert.Contains("sound transform-effect", Play("click Transformer TransSound"));
        Play("click Parking EnableDummy");
        Assert.True(O("Dummy").activeSelf);
        // Dog1 walks forward past z 14 with Vertical held for 1.
        Play("click Game ChangeDog1 1", "axis Vertical 1", "run 1");
        Assert.True(O("Dog1").transform.position.z > 14);
    }

    [Fact]
    public void SecondActivePlayerDestroysItself()
    {
        // A second ActivePlayer is added to Enemy. After a run it is gone and the one on Game
        // remains the static instance.
        O("Enemy").AddComponent<ActivePlayer>();
        Play("run 0.1");
        Assert.Null(O("Enemy").GetComponent<ActivePlayer>());
        Assert.Equal(C<ActivePlayer>("Game"), ActivePlayer.instance);
    }
}
