/*
 * Tracks robot health and its bar. Each hit lowers health and the bar's fill. The first drop below
 * 20 shows the rewarded screen, and reaching zero plays the blast and death animation once, then
 * calls GameClick(5) after 1.5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public GameObject blast;
    [Range(0, 100)]
    public float health = 100;
    public Image healthBar;
    float totalHealth;
    
    public UIManager uiScript;
    bool once;
    bool forVideo;
    // Use this for initialization
    void Start()
    {
        totalHealth = health;
    }

    // Update is called once per frame
    void Update()
    {

    }
    //damage health 
    public void GetDamage(float damage)
    {
        health -= damage;
        // Fill is the fraction left: with 100 to start and 15 damage, 85 / 100 = 0.85.
        healthBar.fillAmount = health / totalHealth;
        if(health < 20 && !forVideo)
        {
            forVideo = true;
            UIManager.instance.ShowRewardedScreen();
        }
        if (health <= 0 && !once)
        {
            once = true;
            GameObject blastClone = Instantiate(blast, new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z), transform.rotation);
            Destroy(blastClone, 1);
            GetComponent<Animator>().SetTrigger("Dead");
            Invoke("DelayOver", 1.5f);
        }

    }
    /// <summary>
    /// for parking
    /// </summary>
    public void ResetHealth()
    {
        // The fixed 0.5 fill matches 50 health only when starting health is 100.
        health = 50;
        healthBar.fillAmount = 0.5f;
    }

    void DelayOver()
    {
        uiScript.GameClick(5);
    }
}
