using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Turns the aim camera from the touch panel, starting from where it looks.
/// </summary>
public class SmoothMouseLook : MonoBehaviour
{
    public float sensitivity = 2;

    void Update()
    {
        Vector3 angles = transform.eulerAngles;
        transform.eulerAngles = new Vector3(angles.x - CrossPlatformInputManager.GetAxis("Mouse Y") * sensitivity, angles.y + CrossPlatformInputManager.GetAxis("Mouse X") * sensitivity, 0);
    }
}
