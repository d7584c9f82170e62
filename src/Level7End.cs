/*
 * Runs the final ending. When the player enters, its body is frozen, the camera switches to the
 * animated ending camera, the ending weather turns on, and EndLevel records the run. After 3.5 s
 * the player's weather is turned off, and 4 s later, 7.5 s after contact, the two closing lines
 * start.
 */
using UnityEngine;

public class Level7End : MonoBehaviour
{
    public PlayerController player;
    public Rigidbody playerBody;
    public GameObject playerCam;
    public GameObject endingCam;
    public GameObject playerWeather;
    public GameObject endingWeather;
    public GameObject rainDrops;
    public DialogueManager dialogueManager;
    public GameController gameController;
    int i;
    string[] character = new string[2];
    string[] dialogues = new string[2];
    void Awake(){
        character[i] = "Ember"; dialogues[i++] = "There they are!";
        character[i] = "Ember"; dialogues[i++] = "I'm finally home!";
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            player.playerActive = false;
            // A kinematic body is no longer moved by physics, so the player stays put while the
            // ending camera animates.
            playerBody.isKinematic = true;
            playerCam.SetActive(false);
            endingCam.SetActive(true);
            endingCam.GetComponent<Animator>().Play("Level7End");
            endingWeather.SetActive(true);
            Invoke("changeWeather", 3.5f);
            // EndLevel runs after the camera and weather switches, but still well before the
            // dialogue's end opens the stats.
            gameController.EndLevel();
        }
    }

    private void changeWeather(){
        playerWeather.SetActive(false);
        Invoke("runDialogues", 4.0f);
    }

    private void runDialogues(){
        dialogueManager.dialogues = dialogues;
        dialogueManager.character = character;
        // With two lines, the third advance closes the box and calls EndOfLevelStats.
        dialogueManager.displayDialogue();
    }
}
