/*
 * Enemy robot behaviour. Every 1.5 seconds, Shoot faces the player and starts the shoot animation,
 * pausing chase logic for 1.5 seconds. Between those, Update chases the player with the
 * NavMeshAgent when in range and picks walk or shoot animations. FireBullet plays the sound and
 * spawns the projectile at the first child.
 */
using UnityEngine;
using UnityEngine.AI;

public class RobotAI : MonoBehaviour
{
    private NavMeshAgent agent;
    private Animator anim;
    public Transform player;
    public GameObject bullet;
    private float distance;
    bool isShooting;
    public Transform spawner;
    AudioSource source;
    public AudioClip fireSound;
    //range at which npc's can hit player
    public float shootingRange = 50;

    // Use this for initialization
    private void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // Shoot runs on this fixed schedule whatever the distance to the player, and its NotShoot
        // call falls due at the same moment as the next Shoot.
        InvokeRepeating("Shoot", 1.5f, 1.5f);
        // The first child replaces any spawner set in the Inspector.
        spawner = transform.GetChild(0);
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!isShooting)
        {
            distance = Vector3.Distance(transform.position, player.transform.position);
            // Outside shootingRange the agent's destination is left as it was, and only the walk
            // animation is set.
            if (distance <= shootingRange)
            {
                //setting enemy move destination
                if (agent.isActiveAndEnabled)
                {
                    agent.SetDestination(player.position);
                }

                // A nearly stopped agent within 8 units counts as arrived: the robot faces the
                // player and shows shooting; otherwise it walks.
                if (agent.velocity.magnitude < 0.2f && distance <= 8)
                {
                    //setting animations
                    transform.LookAt(player);
                    Debug.Log("coming here wrongs ");
                    anim.SetBool("isWalk", false);
                    anim.SetBool("isShoot", true);
                }
                else
                {
                    anim.SetBool("isWalk", true);
                    anim.SetBool("isShoot", false);
                }
            }
            else
            {
                anim.SetBool("isWalk", true);
                anim.SetBool("isShoot", false);
            }
        }
    }
    public void EnableAgent()
    {
        agent.enabled = true;
    }

    public void DisableAgent()
    {
        agent.enabled = false;
    }

    /// <summary>
    /// starting shoot
    /// </summary>
    void Shoot()
    {
        isShooting = true;
        anim.SetBool("isWalk", false);
        anim.SetBool("isShoot", true);
        transform.LookAt(player);
        Invoke("NotShoot", 1.5f);
    }
    /// <summary>
    /// ending shoot
    /// </summary>
    void NotShoot()
    {
        isShooting = false;
    }

    //spawning bullet for npc's
    public void FireBullet()
    {
        source.PlayOneShot(fireSound);
        Instantiate(bullet, spawner.transform.position, spawner.transform.rotation);
    }
}
