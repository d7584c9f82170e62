using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start and Update have empty bodies, so this component does nothing at runtime.
/// </summary>
public class Optimisation : MonoBehaviour {

	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
