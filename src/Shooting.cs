/*
 * Plane-side firing and transformation. DoFire spawns a bullet at each of two spawn points.
 * DoTransform plays the transform effect at the plane's pose and calls
 * ActivePlayer.ChangeDog3(false). After 2.7 seconds, ActualTransform calls ChangeRobot(true),
 * moves robotObject to that pose and shows otherBtn.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    public Transform spawn1;
    public Transform spawn2;
    public GameObject bullet;
    public GameObject firebtn;
    public GameObject tranformbtn;
    public GameObject transformObj;
    public GameObject robotObject;
    public GameObject otherBtn;
    public AudioClip fireSound;
    AudioSource source;

    // Use this for initialization
    void Start ()
    {
        firebtn.SetActive(true);
        tranformbtn.SetActive(true);
        source = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void DoFire()
    {
        // Two bullets fire together, so the sound plays once for each.
        source.PlayOneShot(fireSound);
        source.PlayOneShot(fireSound);
        Instantiate(bullet, spawn1.transform.position, spawn1.transform.rotation);
        Instantiate(bullet, spawn2.transform.position, spawn2.transform.rotation);
    }

    public void DoTransform()
    {
        transformObj.SetActive(true);
        transformObj.transform.position = transform.position;
        transformObj.transform.rotation = transform.rotation;
        ActivePlayer.instance.ChangeDog3(false);
        Invoke("ActualTransform", 2.7f);
    }

    void ActualTransform()
    {
        transformObj.SetActive(false);
        ActivePlayer.instance.ChangeRobot(true);
        robotObject.transform.position = transform.position;
        robotObject.transform.rotation = transform.rotation;
        otherBtn.SetActive(true);
    }
}
