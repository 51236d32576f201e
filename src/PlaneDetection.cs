/*
 * Handles the plane's contact events. A parking trigger snaps and freezes the plane on the
 * trigger's first child, hides the flight UI, and runs the cargo camera and animation on timers. A
 * finish trigger freezes the plane and calls UIManager.GameClick(4). Hitting water or buildings
 * shows the explosion and calls GameClick(5) two seconds later. On levels 1 and 4 the cargo
 * animation starts at once and the child capsule collider is turned off.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;

public class PlaneDetection : MonoBehaviour
{
    public GameObject uiControls;
    public GameObject cargoCam;
    public GameObject explosion;
    public Animator cargoAnim;
    public ActivePlayer activeScript;

    private void Start()
    {
        if (LevelSelection.currentLevel == 1 || LevelSelection.currentLevel == 4)
        {
            cargoAnim.enabled = true;
            GetComponentInChildren<CapsuleCollider>().enabled = false;
        }
    }



    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("parkingPlane"))
        {
            // Child 0 of the parking trigger is the spot the plane is placed on. Making the body
            // kinematic, dropping the collider and disabling the controller keep physics and input
            // from moving it off again.
            transform.position = other.transform.GetChild(0).position;
            transform.rotation = other.transform.GetChild(0).rotation;
            other.gameObject.SetActive(false);
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponentInChildren<CapsuleCollider>().enabled = false;
            GetComponent<AircraftController>().enabled = false;
            other.GetComponent<bl_MiniMapItem>().HideItem();
            other.GetComponent<EnableNext>().EnableAll();
            uiControls.SetActive(false);
            activeScript.ChangePlane(false);
            cargoCam.SetActive(true);
            // The timers fire in order: the cargo animation starts at 0.3 s and the cargo camera
            // shuts off at 1.5 s.
            Invoke("DelayAnim", 0.3f);
            Invoke("ActiveDelay", 1.5f);
        }
        else if(other.CompareTag("finish"))
        {
            other.gameObject.SetActive(false);
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponentInChildren<CapsuleCollider>().enabled = false;
            FindObjectOfType<UIManager>().GameClick(4);
            GetComponent<AeroplaneController>().enabled = false;
            other.GetComponent<bl_MiniMapItem>().HideItem();
        }
    }

    /// <summary>
    /// waiting to delay for anim
    /// </summary>
    void DelayAnim()
    {
        cargoAnim.enabled = true;
    }
    /// <summary>
    /// disabling cargocam for delay
    /// </summary>
    void ActiveDelay()
    {
        cargoCam.SetActive(false);
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.collider.CompareTag("water") || other.collider.CompareTag("buildings"))
        {
            explosion.SetActive(true);
            // Repeated hits while the explosion shows would each queue a GameClick(5) call; the
            // IsInvoking check keeps it to one.
            if (!IsInvoking("DelayOver"))
            {
                Invoke("DelayOver", 2f);
            }
        }
    }

    void DelayOver()
    {
        FindObjectOfType<UIManager>().GameClick(5);
    }
}
