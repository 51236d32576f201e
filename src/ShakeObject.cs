/*
 * While the timer set by ShakeCamera is not below zero, each frame adds a random x and y offset of
 * up to shakeAmount to this object's position. The offsets add up and are not undone here.
 */
using UnityEngine;

public class ShakeObject : MonoBehaviour {

    [HideInInspector]
    public float shakeTimer;
    [HideInInspector]
    public float shakeAmount;

    void Update()
    {
        if (shakeTimer >= 0)
        {
            Vector2 shakePos = Random.insideUnitCircle * shakeAmount;

            transform.position = new Vector3(transform.position.x + shakePos.x, transform.position.y + shakePos.y,
            transform.position.z);

            shakeTimer -= Time.deltaTime;
        }
    }

    public void ShakeCamera(float shakePower, float shakeDuration)
    {
        shakeAmount = shakePower;
        shakeTimer = shakeDuration;
    }
}
