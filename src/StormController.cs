using UnityEngine;

/// <summary>
/// Moves the storm with the player at a fixed positional offset and ignores the player's rotation.
/// </summary>
public class StormController : MonoBehaviour {

    public GameObject player;	// Reference to the player.

    private Vector3 offset;         // The initial offset from the player.

    // Use this for initialization
    void Start () {
        // Calculate the initial offset.
        // The offset is captured once. Moving the storm in the scene changes how far it trails.
        offset = transform.position - player.transform.position;
    }
	
	// LateUpdate is called once per frame, after Update
	void LateUpdate () {
        // Set the position of this transform to be the same as the player's, but offset by the calculated offset distance.
        transform.position = player.transform.position + offset;
    }
}
