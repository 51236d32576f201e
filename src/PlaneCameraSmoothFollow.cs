using UnityEngine;

/// <summary>
/// Follows the plane smoothly from behind and above.
/// </summary>
public class PlaneCameraSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 20;
    public float height = 6;
    public float damping = 5;

    void LateUpdate()
    {
        Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
        transform.LookAt(target);
    }
}
