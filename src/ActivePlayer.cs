/*
 * Switches which character or vehicle the player controls by toggling groups of scene objects. In
 * each array, element 0 is the body the code drives. A ChangeX(true) call activates the group,
 * turns on that body's controller and points the minimap and a follow camera at it; ChangeX(false)
 * turns control off again. The minimap, camera scripts and health bar are shared by all groups, so
 * the last method called with true decides what they show and follow. Awake keeps one instance in
 * a static field so other scripts can reach it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Utility;
public class ActivePlayer : MonoBehaviour
{
    /// <summary>
    /// Each array holds one controllable group, and element 0 is the body the Change methods
    /// configure. An empty array makes those methods throw when they index element 0.
    /// </summary>
    public GameObject[] dog1;
    public GameObject[] dog2;
    public GameObject[] dog3;
    public GameObject[] plane;
    public GameObject[] truck;
    public GameObject[] robot;
    public GameObject[] robot2;
    public GameObject[] ship;





    /// <summary>
    /// Shared by every Change method, so whichever was last called with true sets the minimap
    /// target.
    /// </summary>
    public bl_MiniMap mapScript;

    public GameObject rearCam1, rearCam2, rearCam3;
    /// <summary>
    /// Only the truck uses this camera; the other groups use followScript or components on the main
    /// camera.
    /// </summary>
    public RCC_Camera rccFollowScript;
    public SmoothFollow followScript;

    public GameObject   fuelBar, healthBar,dashboard;




    public static ActivePlayer instance;
    /// <summary>
    /// Keeps the first ActivePlayer as the shared instance. A later one removes only its own
    /// component and leaves its GameObject in the scene.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    
    

    /// <summary>
    /// With true, truck[0] becomes a dynamic rigidbody, its car controller is enabled, and the RCC
    /// camera is switched on and aimed at it.
    /// </summary>
    public void ChangeTruck(bool val)
    {
        foreach (GameObject o in truck)
        {
            o.SetActive(val);
        }
        if (val == true)
        {
            mapScript.SetTarget(truck[0]);

            rccFollowScript.gameObject.SetActive(true);
            rccFollowScript.SetTarget(truck[0].transform);
            rccFollowScript.SetHeight(10f, 6f);


            truck[0].GetComponent<Rigidbody>().isKinematic = false;
            truck[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            rearCam3.SetActive(true);




        }
        else
        {
            // The loop above hid the whole group, so this shows truck[0] again. It stays as a
            // kinematic body that forces do not move, and it is not driven.
            truck[0].SetActive(true);
            truck[0].GetComponent<Rigidbody>().isKinematic = true;
            rearCam3.SetActive(false);



        }

    }


    /// <summary>
    /// Flying turns followScript off and lets the main camera's PlaneCameraSmoothFollow track the
    /// plane. The false branch does not turn followScript back on; the robot, dog and ship methods
    /// enable the main camera's SmoothFollow instead.
    /// </summary>
    public void ChangePlane(bool val)
    {
        foreach (GameObject o in plane)
        {
            o.SetActive(val);
        }
        if (val == true)
        {

            followScript.enabled = false;


            plane[0].GetComponent<Rigidbody>().isKinematic = false;
            Camera.main.GetComponent<PlaneCameraSmoothFollow>().enabled = true;


            mapScript.SetTarget(plane[0]);

            plane[0].GetComponent<AeroplaneController>().enabled = true;
        }
        else
        {
            // Keeps the plane visible after the loop hid it, parked as a kinematic body with its
            // controller and camera follow off.
            plane[0].SetActive(true);
            plane[0].GetComponent<Rigidbody>().isKinematic = true;
            Camera.main.GetComponent<PlaneCameraSmoothFollow>().enabled = false;
            plane[0].GetComponent<AeroplaneController>().enabled = false;
        }

    }




    


    /// <summary>
    /// The camera follows robot[0]'s child at index 4, so the hierarchy must keep that transform in
    /// that position or GetChild throws. The health bar is shown only while a robot group is
    /// active, and false leaves robot[0] visible but kinematic and without input.
    /// </summary>
    public void ChangeRobot(bool val)
    {
        foreach (GameObject o in robot)
        {
            o.SetActive(val);
        }
        if (val == true)
        {

            Debug.Log("coming here to enable this one robot ");

            healthBar.SetActive(true);
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            robot[0].GetComponent<ThirdPersonUserControl>().enabled = true;
            robot[0].GetComponent<Rigidbody>().isKinematic = false;

            followScript.SetTarget(robot[0].transform.GetChild(4));

            followScript.SetHeight(9.21f, 3f);
            mapScript.SetTarget(robot[0]);
        }
        else
        {
            healthBar.SetActive(false);
            robot[0].SetActive(true);
            robot[0].GetComponent<Rigidbody>().isKinematic = true;

            robot[0].GetComponent<ThirdPersonUserControl>().enabled = false;


        }
    }


    /// <summary>
    /// Runs the same steps as ChangeRobot on the robot2 group, including the child-index-4 camera
    /// target.
    /// </summary>
    public void ChangeRobot2(bool val)
    {
        foreach (GameObject o in robot2)
        {
            o.SetActive(val);
        }
        if (val == true)
        {

            healthBar.SetActive(true);
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            robot2[0].GetComponent<ThirdPersonUserControl>().enabled = true;
            robot2[0].GetComponent<Rigidbody>().isKinematic = false;

            followScript.SetTarget(robot2[0].transform.GetChild(4));

            followScript.SetHeight(9.21f, 3f);
            mapScript.SetTarget(robot2[0]);
        }
        else
        {
            healthBar.SetActive(false);
            robot2[0].SetActive(true);
            robot2[0].GetComponent<Rigidbody>().isKinematic = true;

            robot2[0].GetComponent<ThirdPersonUserControl>().enabled = false;


        }
    }

    /// <summary>
    /// Dogs are followed through child index 3, and this method does not change their rigidbodies.
    /// With false, nothing shows dog1[0] again, so every object in the group stays inactive, and
    /// the shared health bar is hidden.
    /// </summary>
    public void ChangeDog1(bool val)
    {
        foreach (GameObject o in dog1)
        {
            o.SetActive(val);
        }
        if (val == true)
        {
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            dog1[0].GetComponent<DogController>().enabled = true;

            followScript.SetTarget(dog1[0].transform.GetChild(3));

            followScript.SetHeight(4.18f, 2.08f);
            mapScript.SetTarget(dog1[0]);
        }
        else
        {
            healthBar.SetActive(false);
            dog1[0].GetComponent<DogController>().enabled = false;


        }
    }


    /// <summary>
    /// The camera follows the ship's root transform rather than a child, with much larger SetHeight
    /// values than the other groups. The height is set before the target is assigned.
    /// </summary>
    public void ChangeShip(bool val)
    {
        foreach (GameObject o in ship)
        {
            o.SetActive(val);
        }
        if (val == true)
        {
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            ship[0].GetComponent<ShipController>().enabled = true;
            followScript.SetHeight(101f, 31f);
            mapScript.SetTarget(ship[0]);
            followScript.SetTarget(ship[0].transform);
        }
        else
        {
            healthBar.SetActive(false);
            ship[0].GetComponent<ShipController>().enabled = false;


        }
    }

    /// <summary>
    /// Same steps as ChangeDog1 on the dog2 array; the three dog methods differ only in the array
    /// they use.
    /// </summary>
    public void ChangeDog2(bool val)
    {
        foreach (GameObject o in dog2)
        {
            o.SetActive(val);
        }
        if (val == true)
        {
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            dog2[0].GetComponent<DogController>().enabled = true;
            followScript.SetTarget(dog2[0].transform.GetChild(3));

            followScript.SetHeight(4.18f, 2.08f);
            mapScript.SetTarget(dog2[0]);
        }
        else
        {
            healthBar.SetActive(false);
            dog2[0].GetComponent<DogController>().enabled = false;


        }
    }

    public void ChangeDog3(bool val)
    {
        foreach (GameObject o in dog3)
        {
            o.SetActive(val);
        }
        if (val == true)
        {
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            dog3[0].GetComponent<DogController>().enabled = true;
            followScript.SetTarget(dog3[0].transform.GetChild(3));

            followScript.SetHeight(4.18f, 2.08f);
            mapScript.SetTarget(dog3[0]);
        }
        else
        {
            healthBar.SetActive(false);
            dog3[0].GetComponent<DogController>().enabled = false;


        }
    }

   
    
    
}
