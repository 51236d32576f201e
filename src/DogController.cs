/*
 * Each frame the joystick's vertical axis moves the dog along its facing, and the horizontal axis
 * turns it about the vertical axis.
 */
using UnityEngine;
using CnControls;

/// <summary>
/// Moves the dog from the joystick.
/// </summary>
public class DogController : MonoBehaviour
{
    public float speed = 6;
    public float turnSpeed = 2;

    void Update()
    {
        // An axis the host never set reads 0, so the dog stays put.
        transform.position = transform.position + transform.forward * CnInputManager.GetAxis("Vertical") * speed * Time.deltaTime;
        transform.Rotate(0, turnSpeed * CnInputManager.GetAxis("Horizontal"), 0);
    }
}
