using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player; // To be assigned the player obj
    private Vector3 offset; // move camera away and slightly
    
    void Awake(){
        // The offset is the camera position minus the player position when the scene loads.
        offset = transform.position - player.transform.position;
    }

    // Update is late, will do calcs first then update
    void LateUpdate(){
        // Running in LateUpdate lets the player finish moving in the frame before the camera
        // follows.
        transform.position = player.transform.position + offset;
    }
}
