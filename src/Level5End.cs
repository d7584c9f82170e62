/*
 * Ends the river level in timed stages. When the player enters, the raindrop is hidden and
 * FinishLevel runs 3 s later. FinishLevel turns off control, locks horizontal movement and
 * rotation, resets the player's scale, records the run with EndLevel, and moves and shows the
 * bank. The snail animation plays 1.5 s after that, and the 15-line dialogue opens 10 s later.
 */
using UnityEngine;
using UnityEngine.Playables;

public class Level5End : MonoBehaviour
{
    public GameController gameController;
    public PlayerController player;
    public DialogueManager dialogueManager;
    public GameObject rBank;
    public Animator snail;
    public GameObject rainDrop;

    int i;
    string[] character = new string[15];
    string[] dialogues = new string[15];

    void Awake(){
        character[i] = "Shelly"; dialogues[i++] = "Hey, slow down will you!";
        character[i] = "Shelly"; dialogues[i++] = "You almost gave me a heart attack!";
        character[i] = "Ember"; dialogues[i++] = "But you saw me a few seconds ago...";
        character[i] = "Shelly"; dialogues[i++] = "When did stars start falling to the ground?";
        character[i] = "Ember"; dialogues[i++] = "I'm not a star. I'm Ember.";
        character[i] = "Shelly"; dialogues[i++] = "In that case, excuse me. I'm shelly and I'm in a rush.";
        character[i] = "Ember"; dialogues[i++] = "Of-course. Before you go, have you seen a fire by any chance?";
        character[i] = "Ember"; dialogues[i++] = "I've been seperated from my family in the storm\nand have been trying to find my way back for a while now.";
        character[i] = "Shelly"; dialogues[i++] = "Sure but it's across the river on the other side.";
        character[i] = "Shelly"; dialogues[i++] = "Last time I checked, water wasn't exactly a friend of yours.";
        character[i] = "Ember"; dialogues[i++] = "No it isn't but I have to get back some-how.";
        character[i] = "Shelly"; dialogues[i++] = "Well good luck little guy.";
        character[i] = "Shelly"; dialogues[i++] = "Now I must hurry. I have to make it to those\nflowers over there before the end of the day.";
        character[i] = "Ember"; dialogues[i++] = "Thank you Shelly. Nice meeting you.";
        character[i] = "Shelly"; dialogues[i++] = "Sure thing Ember, safe travels.";
    }

    void OnTriggerEnter(Collider other){
        // Re-entering the trigger while the level is about to end does not end it again.
        if(other.gameObject.CompareTag("Player") && !IsInvoking("FinishLevel")){
            // The raindrop is switched off at first contact, 3 s before FinishLevel runs.
            rainDrop.SetActive(false);
            Invoke("FinishLevel", 3f);
        }
    }

    private void FinishLevel(){
        player.playerActive = false;
        // X and Z position and all rotation are frozen, while Y stays free, so the body can still
        // move vertically.
        player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation; // locking for player control while we do the onboarding of next level
        // Resets the player to unit scale, whatever size it had grown or shrunk to.
        player.transform.localScale = Vector3.one;
        gameController.EndLevel();
        float playerX = player.transform.position.x;
        // The bank moves by the player's x distance from 116.69. For example, a player at x = 120
        // gives a shift of 3.31, so the bank moves 3.31 units right, and a player at 116.69 leaves
        // it where it was.
        float bankShift = playerX - 116.69f;
        rBank.transform.position = new Vector3(rBank.transform.position.x + bankShift, rBank.transform.position.y, rBank.transform.position.z);
        rBank.SetActive(true);
        // From first contact, the snail starts 3 + 1.5 = 4.5 s later and the first line appears at
        // 14.5 s.
        Invoke("runAnim", 1.5f);

    }

    private void runAnim(){
        snail.Play("Default Take");
        Invoke("runDial", 10f);
    }

    private void runDial(){
        dialogueManager.dialogues = dialogues;
        dialogueManager.character = character;
        // This shows index 0 and advances the manager's index to 1. The 16th advance after that
        // closes the box and opens the stats.
        dialogueManager.displayDialogue();
    }
}
