/*
 * An empty component: its Update runs every frame and does nothing.
 */
using UnityEngine;

public class GroundController : MonoBehaviour
{
    private void Update() {}
}
