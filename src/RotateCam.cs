/*
 * Runs a six-second orbit shot. StartRotation shows the camera at camPosition; it circles target
 * one way at 40 degrees a second for three seconds, then the other way, and then switches itself
 * off.
 */
using UnityEngine;

public class RotateCam : MonoBehaviour
{
    public Transform target;
    bool forward;
    public Transform camPosition;
    // Use this for initialization
    void Start()
    {
        StartRotation();
    }
    public void StartRotation()
    {
        // Public so the shot can be replayed; it reactivates the object first.
        gameObject.SetActive(true);
        transform.position = camPosition.position;
        transform.rotation = camPosition.rotation;
        forward = false;
        Invoke("ChangeDir", 3);
        Invoke("Disable", 6);
    }

    void Update()
    {
        transform.LookAt(target);
        if(!forward)
        transform.RotateAround(target.transform.position, new Vector3(0, -1, 0),20f * Time.deltaTime * 2f);
        else
            transform.RotateAround(target.transform.position, new Vector3(0, 1, 0), 20f * Time.deltaTime * 2f);

    }

    void ChangeDir()
    {
        forward = true;
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }
}
