/*
 * When the player touches this object, it plays the stick's particle effect and its own sound. It
 * then destroys itself after ignitionTime seconds.
 */
using UnityEngine;

public class Sticks : MonoBehaviour
{
    public GameObject stick;
    public float ignitionTime;

    private AudioSource stickAudio;
    private ParticleSystem ignition;

    private void Start()
    {
        ignition = stick.GetComponent<ParticleSystem>();
        // Stopped at start so the effect only shows after contact.
        ignition.Stop();
        stickAudio = gameObject.GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            ignition.Play();
            stickAudio.Play();
            // Each further player collision schedules another call.
            Invoke("destroyStick", ignitionTime);
        }
    }

    void destroyStick()
    {
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so this line still runs.
        stickAudio.Stop();
    }
}
