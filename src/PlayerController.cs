using UnityEngine;

/// <summary>
/// Moves the player on the horizontal axis while playerActive; a level end clears it to freeze the
/// player in place.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public bool playerActive = true;
    public float speed;
    private Rigidbody body;

    void Awake(){
        body = GetComponent<Rigidbody>();
    }

    void FixedUpdate(){
        Vector3 velocity = body.velocity;
        velocity.x = playerActive ? Input.GetAxis("Horizontal") * speed : 0f;
        body.velocity = velocity;
    }
}
