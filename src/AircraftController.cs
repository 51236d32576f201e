/*
 * Arcade flight control for a plane driven by an on-screen throttle slider and CnControls axes.
 * Update reads the throttle and uses rigidbody speed to decide whether pitch and yaw input are
 * accepted. It turns gravity on only when the plane is airborne with near-zero throttle.
 * FixedUpdate then raycasts for ground and calls TakeInputs, which rotates the transform directly
 * and applies thrust. Both lethal damage and crash collisions end in OverDelay, which notifies
 * UIManager after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class AircraftController : MonoBehaviour
{
    public Transform planeBody;
    public Slider throtleSlider;


    public GameObject Explosion, JetTyres,flare;


    public float rotationSpeedH = 1f;
    public float rotationSpeedV = 1f;
    public float moveSpeed = 500f;
    public float tiltBackSpeed = 5f;
    public float tiltSpeedMesh = 5f;
    public float tiltBackSpeedMesh = 5f;
    public float takeOffSpeed = 10f;
    public float steerSpeed = 0.3f;
    public float maxMeshTilt = 30f;
    public float maxVerticalAngle = 50f;

    public Rigidbody rb;

    RaycastHit hit;

    float h, v;
    float forwardInput;

    /// <summary>
    /// Lowered by ReducePlayerHealth and set to 0 the first time it drops to zero or below.
    /// </summary>
    public float planeHealth = 100f;

    bool takeVerticalInput, takeHorizontalInput;
	
	/// <summary>
	/// A mask of 1 selects only layer 0, so the ground ray ignores colliders on every other layer.
	/// </summary>
	private int layerMask =1 ;

    bool isGrounded = true;
	/// <summary>
	/// once and deadOnce each let their ending path be scheduled a single time.
	/// </summary>
	bool once= false;
    bool deadOnce = true,specialSetting;

    void Start()
	{
        // Level 3 turns on the rule in TakeInputs that ignores forward stick while the plane is
        // grounded.
        if (LevelSelection.currentLevel == 3)
        {
            specialSetting = true;
        }


        Camera.main.farClipPlane = 1200;
		myAudio.enabled = true;
	}
	
    void Update()
    {

        // The slider value drives both thrust in TakeInputs and the engine volume.
        forwardInput = throtleSlider.value;

        myAudio.volume = throtleSlider.value;



        // Pitch needs speed above takeOffSpeed and yaw needs speed above steerSpeed. With the
        // defaults of 10 and 0.3, a plane moving at 5 units/s can turn but cannot pitch.
        if (rb.velocity.magnitude > (takeOffSpeed))
        {
            takeVerticalInput = true;
        } else {
            takeVerticalInput = false;
        }
        if (rb.velocity.magnitude > steerSpeed)
        {
            takeHorizontalInput = true;
        } else {
            takeHorizontalInput = false;
        }

        // Only an airborne plane with throttle below 0.05 falls. In every other case gravity is
        // off, including a grounded plane at zero throttle.
        if (forwardInput < 0.05f && isGrounded == false)
        {
            FallingDown();
        }
        else {
            rb.useGravity = false;
        }

        // Tyres show on the ground and the flare shows in the air, based on the latest FixedUpdate
        // ray.
        if(isGrounded == true) {
            JetTyres.SetActive(true);
            flare.SetActive(false);
        }
        else {
            JetTyres.SetActive(false);
            flare.SetActive(true);
        }

    }







    #region Flying&Landing
    /// <summary>
    /// Runs every frame while stalled. It adds a downward force of mass × 10 on top of gravity and
    /// raises the pitch by rotationSpeedV each frame until the clamped angle reaches
    /// maxVerticalAngle.
    /// </summary>
    void FallingDown() {

        rb.useGravity = true;
        rb.AddForce(Vector3.up * (rb.mass * -10));
        if (ClampAngle(this.transform.eulerAngles.x) < maxVerticalAngle) {
            this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x + rotationSpeedV, this.transform.eulerAngles.y, 0.0f);
        }
    }

    void TakeInputs()
    {
        // Input beyond ±0.8 yaws by rotationSpeedH per physics step. Smaller non-zero input does
        // nothing, and only zero input or too little speed eases the mesh roll back to level.
        h = CnControls.CnInputManager.GetAxis("Horizontal");
        if (h != 0 && takeHorizontalInput)
        {
            if (h > 0.8f)
            {
                this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y + rotationSpeedH, 0.0f);
                // The mesh banks only in the air and stops at maxMeshTilt. For example, z at 330°
                // clamps to -30, which blocks further right banking at the default limit of 30.
                if (ClampAngle(planeBody.localEulerAngles.z) > maxMeshTilt * -1 && isGrounded == false)
                {
                    planeBody.localEulerAngles = new Vector3(0.0f, 0.0f, planeBody.localEulerAngles.z - (tiltSpeedMesh));
                }
            } else if (h < -0.8f)
            {
                this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y - rotationSpeedH, 0.0f);
                if (ClampAngle(planeBody.localEulerAngles.z) < maxMeshTilt & isGrounded == false)
                {
                    planeBody.localEulerAngles = new Vector3(0.0f, 0.0f, planeBody.localEulerAngles.z + (tiltSpeedMesh));
                }
            }
        } else {
            planeBody.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.LerpAngle(planeBody.localEulerAngles.z, 0, Time.deltaTime * tiltBackSpeedMesh));
        }
        // On level 3, pushing forward while grounded skips the read, so v keeps the value from the
        // last step that read it.
        if (isGrounded && CnControls.CnInputManager.GetAxis("Vertical") > 0f && specialSetting)
        {
            Debug.Log("yes");
        }
        else
        {


            v = CnControls.CnInputManager.GetAxis("Vertical");
        }

        // Pitch changes by rotationSpeedV within ±maxVerticalAngle. Without accepted input, local
        // pitch and roll ease back toward 0.
        if (v != 0 && takeVerticalInput)
        {
            if (v > 0.8f)
            {
                if (ClampAngle(this.transform.eulerAngles.x) < maxVerticalAngle)
                {
                    this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x + rotationSpeedV, this.transform.eulerAngles.y, 0.0f);
                }
            }  else if (v < -0.8f) {
                if (ClampAngle(this.transform.eulerAngles.x) > maxVerticalAngle * -1) {
                    this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x - rotationSpeedV, this.transform.eulerAngles.y, 0.0f);
                }
            }
        }  else {
            this.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(this.transform.localEulerAngles.x, 0, Time.deltaTime * tiltBackSpeed), this.transform.localEulerAngles.y, Mathf.LerpAngle(this.transform.localEulerAngles.z, 0, Time.deltaTime * tiltBackSpeed));
        }

        // Acceleration mode ignores mass, and inside FixedUpdate Time.deltaTime is the fixed step.
        // At full throttle with a 0.02 s step, the push is 500 × 1 × 0.02 = 10 per step.
        if (forwardInput > 0)
        {
            rb.AddForce(this.transform.forward * moveSpeed * forwardInput * Time.deltaTime, ForceMode.Acceleration);
        }

    }
    #endregion



    
	void FixedUpdate()
	{
        // Counts as grounded when a collider on the masked layer lies within 20 units along the
        // plane's local down axis.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 20f, layerMask)) //logic for ground detection
        {
            isGrounded = true;
        }
        else {
            isGrounded = false;
        }
        TakeInputs();
	}


    /// <summary>
    /// Maps Unity's 0–360 Euler angles to a signed value for limit checks. For example, 350 becomes
    /// -10, 40 stays 40, and values from 90 to 270 pass through unchanged.
    /// </summary>
    float ClampAngle(float angle)
    {
        angle = Mathf.Abs(angle);
        if (angle > 270f)
        {
            angle -= 360f;
            return angle;
        }
        return angle;
    }


    /// <summary>
    /// Only the first drop to zero or below schedules CallGameLose, three seconds later.
    /// </summary>
    public void ReducePlayerHealth(float damage)
    {
        planeHealth -= damage;
        if (planeHealth <= 0 && deadOnce == true)
        {
            planeHealth = 0;
            deadOnce = false;

            Invoke("CallGameLose",3.0F);

        }
    }

    void CallGameLose() {
        OverDelay();
    }

   public AudioSource myAudio;


    /// <summary>
    /// The first contact with a Ground, buildings or sea tag shows the explosion and schedules
    /// OverDelay, after 1.5 s for ground and 2.5 s for the others. The shared once flag ignores
    /// every later hit.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
		if(other.collider.CompareTag("Ground") && once == false){
			once = true;
			Explosion.SetActive(true);
			 Invoke("OverDelay",1.5F);
		}
		else if(other.collider.CompareTag("buildings") && once == false)
        {
            once = true;
			Explosion.SetActive(true);
			Invoke("OverDelay",2.5F);
					
        }
		else if(other.collider.CompareTag("sea") && once == false)
        {
            once = true;
			Explosion.SetActive(true);

				Invoke("OverDelay",2.5F);
        }
		
    }
	
	/// <summary>
	/// Looks up the UIManager at call time and passes 5 to GameClick.
	/// </summary>
	void OverDelay(){

        FindObjectOfType<UIManager>().GameClick (5);
		
	}



}
