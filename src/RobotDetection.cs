/*
 * Handles the robot's trigger and collision events. Parking, destination and cargo triggers hide
 * their minimap item, run the trigger's EnableNext and take the robot out of play. Finish triggers
 * call UIManager.GameClick(4), a door trigger starts the door animators, and water calls
 * GameClick(5). On level 7 the robot carries the bazooka, matching PlayerController's projectile
 * swap.
 */
using UnityEngine;

public class RobotDetection : MonoBehaviour
{
    public UIManager uiScript;
    public int currentIndex;
    public GameObject gun;
    public GameObject bazooka;
    public GameObject dummyModel;
    public Animator ramp;
    public Animator[] doorAnims;
    public GameObject[] insideObjects;
    // Use this for initialization
    void Start()
    {
        if(LevelSelection.currentLevel == 7)
        {
            gun.SetActive(false);
            bazooka.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("parking"))
        {
            other.gameObject.SetActive(false);
            other.GetComponent<bl_MiniMapItem>().HideItem();
            other.GetComponent<EnableNext>().EnableAll();
            // On level 5 the robot stays active after parking, and EnableComplete is not called.
            if (LevelSelection.currentLevel != 5)
            {
                gameObject.SetActive(false);
                other.GetComponent<EnableNext>().EnableComplete(currentIndex);
            }
            if (other.GetComponent<ActivateDummy>())
            {
                other.GetComponent<ActivateDummy>().EnableDummy();
            }
        }
        else if (other.CompareTag("robotDestination"))
        {
            if (ramp)
            {
                ramp.SetBool("isOpen", false);
            }
            other.gameObject.SetActive(false);
            other.GetComponent<bl_MiniMapItem>().HideItem();
            other.GetComponent<EnableNext>().EnableComplete(currentIndex);
            other.GetComponent<EnableNext>().EnableAll();
            // The robot is placed on the trigger's first child and the dummy model is shown.
            // Destroying this component before deactivation means no later trigger or water
            // collision is handled by it.
            transform.position = other.transform.GetChild(0).position;
            transform.rotation = other.transform.GetChild(0).rotation;
            dummyModel.SetActive(true);
            Destroy(this.GetComponent<RobotDetection>());
            gameObject.SetActive(false);
        }
        else if (other.CompareTag("finish"))
        {
            other.gameObject.SetActive(false);
            other.GetComponent<bl_MiniMapItem>().HideItem();
            uiScript.GameClick(4);
        }
        else if(other.CompareTag("robotFinish"))
        {
            other.gameObject.SetActive(false);
            other.GetComponent<bl_MiniMapItem>().HideItem();
            uiScript.GameClick(4);
        }
        else if(other.CompareTag("door1"))
        {
            // Only the animators are enabled; the door trigger itself stays active.
            foreach(Animator anim in doorAnims)
            {
                anim.enabled = true;
            }
        }
        else if(other.CompareTag("inCargo"))
        {
            other.gameObject.SetActive(false);
            other.GetComponent<bl_MiniMapItem>().HideItem();
            other.GetComponent<EnableNext>().EnableAll();
            other.GetComponent<EnableNext>().EnableComplete(currentIndex);
            // This branch expects an ActivateDummy on the trigger, and it also hides the first
            // insideObjects entry.
            other.GetComponent<ActivateDummy>().EnableDummy();
            gameObject.SetActive(false);
            insideObjects[0].SetActive(false);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("water"))
        {
            UIManager.instance.GameClick(5);
        }
    }
}
