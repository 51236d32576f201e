/*
 * Moves the boat from a throttle slider and horizontal input. The level completes once the boat is
 * slow enough inside a parking trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class ShipController : MonoBehaviour
{
    Rigidbody rb;
    float forwardMove;
    public Slider shipSlider;
    public float speed = 100;
    private Vector3 m_EulerAngleVelocity;
    public Transform COM;
    public GameObject water;
    AudioSource source;
    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        source = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Velocity added each frame is slider × deltaTime × speed, so 0.5 × 0.02 × 100 adds 1 unit
        // per second along forward. Turning is 0.12 degrees per frame at full horizontal input.
        rb.AddForce(transform.forward * forwardMove * Time.deltaTime * speed, ForceMode.VelocityChange);
        transform.Rotate(0, 0.12f * CnInputManager.GetAxis("Horizontal"), 0);
    }

    public void ShipSpeed()
    {
        forwardMove = shipSlider.value;
        //audio pitch change
        source.pitch = shipSlider.value + 0.5f;
        if(forwardMove > 0.2f)
        {
            water.SetActive(true);
        }else
        {
            water.SetActive(false);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("parking"))
        {
            // Below 2 units per second the trigger is switched off, so the completion call is
            // queued only once.
            if (rb.velocity.magnitude < 2)
            {
                other.gameObject.SetActive(false);
                Invoke("DelayComplete",1.5f);
            }
        }
       
    }

    void DelayComplete()
    {
        UIManager.instance.GameClick(4);
    }


}
