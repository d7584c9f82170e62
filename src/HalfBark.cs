/*
 * Reacts to trigger contacts by tag. Water plays the splash and sound, sinks the bark slowly at
 * 0.4 units per second, and removes its bottom collider. Player pushes it down at 10 units per
 * second. Finish destroys the bark, and Respawn destroys the jumpingObjects group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HalfBark : MonoBehaviour
{
    public Rigidbody halfBark;
    public ParticleSystem splash;
    public GameObject bottomCollider;
    public GameObject jumpingObjects;
    IEnumerator coroutine;
    private bool hitWater;

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Water")){
            splash.Play();
            gameObject.GetComponent<AudioSource>().Play();
            halfBark.velocity = new Vector3(0f, -0.4f, 0f);
            Destroy(bottomCollider);
        }

        if(other.gameObject.CompareTag("Player")) {
            halfBark.velocity = new Vector3(0f, -10.0f, 0f);
        }

        if(other.gameObject.CompareTag("Finish")) {
            Destroy(gameObject);
        }

        if(other.gameObject.CompareTag("Respawn")) {
            Destroy(jumpingObjects);
        }
    }
}
