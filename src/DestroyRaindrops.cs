/*
 * Destroys any Raindrop-tagged object that touches this one, whether through a solid collision or
 * a trigger.
 */
using UnityEngine;

public class DestroyRaindrops : MonoBehaviour
{
    void OnCollisionEnter(Collision other) {
        if(other.gameObject.CompareTag("Raindrop")){
            Destroy(other.gameObject);
        }
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Raindrop")){
            Destroy(other.gameObject);
        }
    }
}
