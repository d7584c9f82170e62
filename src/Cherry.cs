/*
 * When the player touches this trigger, the stem's flame particles and sound start. After
 * ignitionTime seconds the sound stops, the stem is destroyed, and the cherry's Rigidbody becomes
 * non-kinematic so physics can move it.
 */
using UnityEngine;

public class Cherry: MonoBehaviour
{
    public GameObject stem;
    public GameObject stemFlame;
    public GameObject cherry;
    private Rigidbody cherryRB;
    public float ignitionTime;
    private ParticleSystem ignition;
    private AudioSource ignitionAudio;

    private void Awake(){
        ignition = stemFlame.GetComponent<ParticleSystem>();
        // Keeps the flame off until the player touches the trigger.
        ignition.Stop();
        ignitionAudio = stemFlame.GetComponent<AudioSource>();
        cherryRB = cherry.GetComponent<Rigidbody>();
    }
    
    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            ignition.Play();
            ignitionAudio.Play();
            // Invoke finds destroyStem by its name string, so renaming the method breaks this
            // without a compile error. Each player entry schedules another call.
            Invoke("destroyStem", ignitionTime);
        }
    }

    private void destroyStem(){
        ignitionAudio.Stop();
        cherryRB.isKinematic = false;
        Destroy(stem);
    }
}
