using UnityEngine;

public class BikeParticles : MonoBehaviour
{
    public ParticleSystem[] nitro;
    public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Emission per second equals speed, so it is zero when stopped. Needs two entries in
        // nitro.
        nitro[0].emissionRate = rb.velocity.magnitude;
        nitro[1].emissionRate = rb.velocity.magnitude;

    }
}
