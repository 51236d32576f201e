/*
 * Plays the assigned clip once, overlapping other sounds, whenever TransSound is called.
 */
using UnityEngine;

public class AnimationSound : MonoBehaviour
{
    public AudioSource source;
    public AudioClip animSound;

    void Update()
    {
        
    }

    public void TransSound()
    {
        source.PlayOneShot(animSound);
    }
}
