/*
 * Two coroutines darken the credits button by raising the alpha of its black image each frame, and
 * finished hands exiting the level to the game controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level8End : MonoBehaviour {

	public GameObject creditsButton;
	public GameController gameController;
	
	void Awake(){
	}

	public void finished(){
		gameController.QuitLevel();
	}

	public IEnumerator fade(){
		Image img = creditsButton.GetComponent<Image> ();
		// Alpha climbs 50 per second, so going from 1 to 200 takes about 4 seconds.
		for (float i = 1; i <= 200; i += Time.deltaTime * 50f) {
            img.color = new Color32(0, 0, 0, (byte)i);
			yield return null;
		}
	}

	public IEnumerator fadeEnd(){
		Image img = creditsButton.GetComponent<Image> ();
		// At 2 per second, the remaining 55 steps to full opacity take about 27.5 seconds.
		for (float i = 200; i <= 255; i += Time.deltaTime * 2f) {
            img.color = new Color32(0, 0, 0, (byte)i);
            yield return null;
		}
	}
}
