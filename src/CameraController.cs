using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player; // To be assigned the player obj
    private Vector3 offset; // move camera away and slightly
    
    void Awake(){
        // Subtracting a zero vector changes nothing; the offset is just the camera position minus
        // the player position when the scene loads.
        Vector3 vect3 = new Vector3(0f, 0f, 0f);
        offset = transform.position - (player.transform.position - vect3);
    }

    // Update is late, will do calcs first then update
    void LateUpdate(){
        // Running in LateUpdate lets the player finish moving in the frame before the camera
        // follows.
        transform.position = player.transform.position + offset;
    }
}
