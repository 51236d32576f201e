using UnityEngine;

/// <summary>
/// Flies forward and takes its damage off the player or the plane it hits.
/// </summary>
public class BulletScript : MonoBehaviour
{
    public float damage = 10;
    public float speed;

    void Update()
    {
        transform.position = transform.position + transform.forward * speed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInParent<PlayerHealth>())
        {
            other.GetComponentInParent<PlayerHealth>().GetDamage(damage);
        }
        else if (other.GetComponentInParent<AircraftController>())
        {
            other.GetComponentInParent<AircraftController>().ReducePlayerHealth(damage);
        }
        Destroy(gameObject);
    }
}
