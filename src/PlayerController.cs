/*
 * Drives the ground robot. A toggle switches between follow-camera walking and an aiming mode,
 * where the camera sits at camTargetObject[1], the body turns with the camera, and held fire
 * spawns projectiles from a point aimed by a raycast. Melee moves and the transformation into the
 * plane share the transforming flag as a lock, so only one runs at a time. Update spawns shots and
 * eases the camera back, FixedUpdate aims, and LateUpdate overrides the animated upper-body pose.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Utility;

public class PlayerController : MonoBehaviour
{
    //main cam reffance
    Transform mainCam;
    //touch pannal refferance
    public GameObject touchPannal;
    //cross-hair refferance
    public GameObject crossHair;

    //gun to shoot from hands
    public GameObject gunMesh;
    //bullet spawn points
    public Transform[] bullets;

    //fire button refferance
    public GameObject fireButton;
    //stomp button refferance
    public GameObject stompButton;
    //fire mode change button
    public Button fireModeBtn;
    //missile button refferance
    public GameObject missileButton;

    public float fireRate = 5f;
    public float fireRateSound = 0.2f;
    public float missileRate = 2f;

    public Transform playerUperBody;
    public Transform playerUperArm;
    public Transform dumyUperRotation;
    public Transform[] camTargetObject;
    public Vector3 uperBodyRotation;
    public Vector3 uperArmRotation;
    public GameObject robotControlles;
    public GameObject planeControlles;
    public GameObject missile;
    public GameObject bazokaFire;
    public float camShakeBackSpeed;
    public GameObject transformer;
    public GameObject[] disableControlles;
    public Sprite overRideSprite;
    public GameObject stompParticles;
    public AudioClip leftFootStep;
    public AudioClip rightFootStep;
    public AudioClip gunLocked;
    public RotateCam camScript;
    public GameObject KickEffect;
    public GameObject punchEffect;
    public AudioClip tranformationsound;
    public AudioClip fireSound;
    public AudioClip bazookaFireSound;

    public ThirdPersonUserControl tpu;
    public ThirdPersonCharacter tpc;
    public Rigidbody rb;
    public CapsuleCollider capsuleCollider;
    public Animator anime;
    public AudioSource myAudio;


    public GameObject robotDog;
    public GameObject otherBtn;

    /// <summary>
    /// Aiming toggle flipped by GroundShootingMode; Update, FixedUpdate and LateUpdate do their
    /// aiming work only while it is true.
    /// </summary>
    bool shootingMode;
    bool groundShooting;
    RaycastHit hit;
    int layerMask = 513;
    float orbitX;
    float orbitY;
    float nextFireTime;
    float nextFireTimeSound;
    ParticleSystem.EmissionModule bulletFireRate;
    /// <summary>
    /// Busy lock. While it is true, PlaneTransform, GroundShootingMode, Stomping, Kick and Punch
    /// all return without acting.
    /// </summary>
    bool transforming;
    ParticleSystem muzzle;
    int currentGun;

    [SerializeField]
    Transform bulletSpawnPoint;
    Transform bulletGunPoint;
    public GameObject[] NormalModeObjects;

    void OnEnable()
    {
        // Enabling the object again after a transformation clears the lock and brings back the
        // buttons that DisableAllControlles hid.
        transforming = false;
        EnableAllControlles();
    }
    // Use this for initialization
    void Start()
    {
        if(LevelSelection.currentLevel == 7)
        {
            // Level 7 fires the bazooka projectile instead, and Update picks the bazooka sound on
            // that level.
            missile = bazokaFire;
        }
        mainCam = Camera.main.transform;
        //getting current gun from player prefs
        currentGun = PlayerPrefs.GetInt("CurrentGun");
        //setting bullet spawn points accrodingly
        bulletGunPoint = gunMesh.transform.GetChild(currentGun).GetChild(1);
        muzzle = gunMesh.transform.GetChild(currentGun).GetChild(0).GetComponent<ParticleSystem>();
        if (currentGun == 0)
        {
            bulletSpawnPoint = bullets[0];
        }
        else
        {
            bulletSpawnPoint = bullets[1];
        }
        SetFireValue();
    }

    /// <summary>
    /// Sets the BulletScript damage on the chosen spawn point from the saved gunLevel: 3 gives 8, 8
    /// gives 6 and 1 gives 5. Any other level leaves the damage already on the component.
    /// </summary>
    void SetFireValue()
    {
        if (PlayerPrefs.GetInt("gunLevel") == 3)
        {
            bulletSpawnPoint.GetComponent<BulletScript>().damage = 8;
        }else if(PlayerPrefs.GetInt("gunLevel") == 8)
        {
            bulletSpawnPoint.GetComponent<BulletScript>().damage = 6;
        }
        else if (PlayerPrefs.GetInt("gunLevel") == 1)
        {
            bulletSpawnPoint.GetComponent<BulletScript>().damage = 5;
        }
    }


    void Update()
    {
        //handling player shooting also 
        if (CrossPlatformInputManager.GetButton("FireBullets"))
        {
            // Rate limit on held fire. With the default fireRateSound of 0.2, a shot at Time.time
            // 10.0 blocks the next until after 10.2. Each shot also gets a small camera shake.
            if(Time.time > nextFireTimeSound)
            {
                nextFireTimeSound = Time.time;
                mainCam.GetComponent<ShakeObject>().ShakeCamera(0.025f, 0.1f);
                // missile holds whichever projectile Start chose; it spawns at bulletSpawnPoint,
                // which FixedUpdate aims while in shooting mode.
                Instantiate(missile, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
                if (LevelSelection.currentLevel == 7)
                {
                    myAudio.PlayOneShot(bazookaFireSound);
                }
                else
                {
                    myAudio.PlayOneShot(fireSound);
                }
                Debug.Log("coming here to re spawn ");
                nextFireTimeSound += fireRateSound;
            }
        }
        //handling gun movement acoording with player movement
        if (shootingMode == true)
        {
            // The spawn point follows the visible barrel. The camera closes a fraction
            // Time.deltaTime * camShakeBackSpeed of its gap to camTargetObject[1] each frame,
            // which undoes ShakeObject's offsets; at 60 fps with a speed of 6 that is 10 percent
            // per frame.
            bulletSpawnPoint.position = bulletGunPoint.position;
            mainCam.position = new Vector3(Mathf.Lerp(mainCam.position.x, camTargetObject[1].position.x, Time.deltaTime* camShakeBackSpeed),
                Mathf.Lerp(mainCam.position.y,camTargetObject[1].position.y, Time.deltaTime*camShakeBackSpeed), 
                Mathf.Lerp(mainCam.position.z, camTargetObject[1].position.z, Time.deltaTime* camShakeBackSpeed));
            TouchSwipes();
        }
    }
    void FixedUpdate()
    {
        if (shootingMode == true)
        {
            // Casts up to 1000 units along the view. On a hit, the crosshair moves to the hit's
            // screen position and the spawn point faces the hit. With no hit, both keep their last
            // placement.
            if (Physics.Raycast(mainCam.position, mainCam.forward, out hit, 1000f,layerMask))
            {
                crossHair.GetComponent<RectTransform>().position = mainCam.GetComponent<Camera>().WorldToScreenPoint(hit.point);
                bulletSpawnPoint.transform.LookAt(hit.point);

                // Vector3.Angle is 0 to 180, so this test holds once the aim turns more than 80
                // degrees from the view. At 90 degrees, |90 - 180| = 90 < 100 and the spawn point
                // resets; at 30 degrees the result is 150 and it does not. A hit on the object
                // named Player Sensor also resets it.
                if (Mathf.Abs(Vector3.Angle(mainCam.forward, bulletSpawnPoint.transform.forward) - 180) < 100 || hit.collider.transform.name == "Player Sensor")
                {
                    bulletSpawnPoint.localEulerAngles = Vector3.zero;
                }
            }
        }
        
    }

    void LateUpdate()
    {
        if (shootingMode == true)
        {
            // Runs after the Animator so the pose override sticks. The z term works out to the
            // dummy's pitch: with x = 30, -10 + (30 + 10) * 40 / 40 = 30.
            uperBodyRotation = new Vector3(uperBodyRotation.x, uperBodyRotation.y,-10 + (dumyUperRotation.eulerAngles.x - (-10)) * 40 / 40);
            playerUperBody.localEulerAngles = uperBodyRotation;
            playerUperArm.localEulerAngles = uperArmRotation;
        }

    }

    void TouchSwipes()
    {
        // Yaws the whole robot to the camera's heading and copies the camera's pitch onto the
        // dummy, which LateUpdate applies to the upper body.
        transform.rotation = Quaternion.Euler(0,mainCam.eulerAngles.y,0);
        dumyUperRotation.eulerAngles = new Vector3(mainCam.eulerAngles.x, dumyUperRotation.eulerAngles.y,dumyUperRotation.eulerAngles.z);
        
    }
    //plane transformation method
    public void PlaneTransform()
    {
        // Hides child 0 and plays the transformer effect at the robot's pose; ActuallTransform
        // finishes after 3 seconds. The lock is cleared only by OnEnable when the robot is next
        // enabled.
        if(!transforming)
        {
            myAudio.PlayOneShot(tranformationsound);
            transforming = true;
            DisableAllControlles();
            transformer.SetActive(true);
            transformer.transform.position = transform.position;
            transformer.transform.rotation = transform.rotation;
            transform.GetChild(0).gameObject.SetActive(false);
            myAudio.Play();
            Invoke("ActuallTransform",3);
        }
    }

    /// <summary>
    /// acttiveing normal mode buttons
    /// </summary>
    void ActiveNormalModeBtns(bool val)
    {
        foreach(GameObject obj in NormalModeObjects)
        {
            obj.SetActive(val);
        }
    }

    //actually changing modell accordin to given condition
    void ActuallTransform()
    {
        transformer.SetActive(false);
        // Shows plane-side controls, places robotDog at the robot's pose, and calls ActivePlayer's
        // ChangeDog3(true) and ChangeRobot(false).
        robotControlles.SetActive(false);
        planeControlles.SetActive(true);
        ActivePlayer.instance.ChangeDog3(true);
        robotDog.transform.position = transform.position;
        robotDog.transform.rotation = transform.rotation;
        ActivePlayer.instance.ChangeRobot(false);
        // The object is deactivated before child 0 is shown again, so the model is already visible
        // the next time the robot is enabled.
        gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        otherBtn.SetActive(true);
    }
    /// <summary>
    /// enabling plane controls after delay
    /// </summary>
    public void EnablePlaneButton()
    {
        // Runs after 2 seconds; entering shooting mode cancels a pending call, so plane controls
        // don't appear while aiming.
        Invoke("Enable", 2);
    }
    void Enable()
    {
        planeControlles.SetActive(true);
    }

    /// <summary>
    /// disabling all action controls 
    /// </summary>
    void DisableAllControlles()
    {
        foreach (GameObject obj in disableControlles)
        {
            obj.SetActive(false);
        }
    }
    /// <summary>
    /// enabling 
    /// </summary>
    void EnableAllControlles()
    {
        foreach (GameObject obj in disableControlles)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// shooting functionality 
    /// </summary>
    public void GroundShootingMode()
    {
        if(!transforming)
        {
            if (!shootingMode)
            {
                // Entering aim mode. Mouse look from camTargetObject[1] replaces the follow
                // camera, horizontal character input stops because TouchSwipes steers the body,
                // and the gun for currentGun is shown.
                shootingMode = true;
                orbitX = transform.eulerAngles.y;
                orbitY = 0;
                CancelInvoke("Enable");
                tpu.takeHorizontalInput = false;
                mainCam.GetComponent<SmoothFollow>().enabled = false;
                mainCam.GetComponent<SmoothMouseLook>().enabled = true;
                mainCam.position = camTargetObject[1].position;
                mainCam.rotation = camTargetObject[1].rotation;
                anime.SetBool("Aim", true);
                touchPannal.SetActive(true);
                crossHair.SetActive(true);
                gunMesh.transform.GetChild(currentGun).gameObject.SetActive(true);
                fireModeBtn.GetComponent<Image>().overrideSprite = overRideSprite;
                ActiveNormalModeBtns(false);
            }
            else
            {
                // Leaving aim mode undoes those steps and zeroes the crosshair, dummy and spawn
                // point rotations, so the next aim starts level.
                shootingMode = false;
                tpu.takeHorizontalInput = true;
                mainCam.GetComponent<SmoothMouseLook>().enabled = false;
                mainCam.GetComponent<SmoothFollow>().enabled = true;
                anime.SetBool("Aim", false);
                touchPannal.SetActive(false);
                crossHair.SetActive(false);
                if (currentGun == 1)
                {
                    missileButton.SetActive(false);
                }
                fireModeBtn.GetComponent<Image>().overrideSprite = null;
                gunMesh.transform.GetChild(currentGun).gameObject.SetActive(false);
                crossHair.GetComponent<RectTransform>().localPosition = Vector2.zero;
                dumyUperRotation.transform.localEulerAngles = Vector3.zero;
                bulletSpawnPoint.transform.localEulerAngles = Vector3.zero;
                ActiveNormalModeBtns(true);
            }
            myAudio.PlayOneShot(gunLocked);
        }
        
    }

    /// <summary>
    /// stomp for robot
    /// </summary>
    public void Stomping()
    {
        if (!transforming)
        {
            // The lock stays on until StompHit schedules UnStomp, so the stomp must reach StompHit
            // to release it.
            transforming = true;
            anime.SetTrigger("Stomp");
        }
    }

    /// <summary>
    /// kick for robot 
    /// </summary>
    public void Kick()
    {
        if (!transforming)
        {
            transforming = true;
            anime.SetTrigger("kick");
            // The kick unlocks after 1.6 seconds; KickDamage shows the effect and deals damage
            // 0.25 seconds in.
            Invoke("StopKick", 1.6f);
            StartCoroutine(KickDamage());
        }
    }

    /// <summary>
    /// punch for robot
    /// </summary>
    public void Punch()
    {
        if (!transforming)
        {
            transforming = true;
            anime.SetTrigger("Punch");
            Invoke("StopPunch", 1.5f);
        }
    }
    void StopKick()
    {
        transforming = false;
        KickEffect.SetActive(false);
    }

    void StopPunch()
    {
        transforming = false;
        punchEffect.SetActive(false);
    }

    void UnStomp()
    {
        transforming = false;
        stompParticles.SetActive(false);
    }

    //punch have separate at start trigger
    void PunchEffect()
    {
        GiveDamageOnEffects(2.5f);
        punchEffect.SetActive(true);
    }
    //kick damage coroutine
    IEnumerator KickDamage()
    {
        yield return new WaitForSeconds(0.25f);
        KickEffect.SetActive(true);
        GiveDamageOnEffects(2.5f);
        yield return new WaitForSeconds(1f);
    }


    public void SoundStomp()
    {
        
    }

    //stomp animtion decides when and where to affect damage
    public void StompHit()
    {
        // Stomp damage radius is 4, against 2.5 for kick and punch. The particles clear and the
        // lock releases 0.8 seconds later.
        GiveDamageOnEffects(4f);
        stompParticles.SetActive(true);
        Invoke("UnStomp", 0.8f);
        mainCam.GetComponent<ShakeObject>().ShakeCamera(0.2f,0.4f);
    }

    //giveing damage to npc's and buildings
    void GiveDamageOnEffects(float range)
    {
        Vector3 center = transform.position;
        Collider[] hitColliders = Physics.OverlapSphere(center, range);
        int i = 0;
        while (i < hitColliders.Length)
        {
            i++;
        }
    }
    
    public void LeftFoot()
    {
        myAudio.PlayOneShot(leftFootStep);
    }

    public void RightFoot()
    {
        myAudio.PlayOneShot(rightFootStep);
    }
}
