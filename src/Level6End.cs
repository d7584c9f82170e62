/*
 * Ends this level with a 16-line conversation. When the player enters, control is turned off,
 * EndLevel records the time and rank, and the butterfly's "intro" state plays. After 4.5 s the
 * arrays go to DialogueManager and the first line appears. The manager then advances on key
 * presses and, after the last line, opens the stats screen with the values EndLevel stored.
 */
using UnityEngine;
using UnityEngine.Playables;

public class Level6End : MonoBehaviour
{
    public PlayerController player;
    public Animator butterfly;
    public DialogueManager dialogueManager;
    public GameController gameController;
    /// <summary>
    /// Write cursor for Awake. It starts at the default 0 and ends at 16, one past the last index.
    /// </summary>
    int i;
    string[] character = new string[16];
    string[] dialogues = new string[16];

    void Awake(){
        character[i] = "Flutter Pie"; dialogues[i++] = "Isn't it beautiful?";
        character[i] = "Ember"; dialogues[i++] = "What is?";
        character[i] = "Flutter Pie"; dialogues[i++] = "Everything!!";
        character[i] = "Ember"; dialogues[i++] = "I guess so...";
        character[i] = "Flutter Pie"; dialogues[i++] = "I finally got my wings!";
        character[i] = "Flutter Pie"; dialogues[i++] = "And I've been flying everywhere and everything is so beautiful!";
        character[i] = "Ember"; dialogues[i++] = "Wow! That's amazing!";
        character[i] = "Ember"; dialogues[i++] = "Hey, during your flights, have you seen a fire?";
        character[i] = "Flutter Pie"; dialogues[i++] = "Yes, not far from here actually.";
        character[i] = "Ember"; dialogues[i++] = "Really?";
        character[i] = "Flutter Pie"; dialogues[i++] = "Just keep going in this direction and you will see them just pass the river bank.";
        character[i] = "Ember"; dialogues[i++] = "Thank you. I better not keep you from exploring.";
        character[i] = "Flutter Pie"; dialogues[i++] = "No problem. I'm Flutter Pie and I'm happy to help.";
        character[i] = "Ember"; dialogues[i++] = "Flutter Pie? that's a funny name. My name is Ember.";
        character[i] = "Flutter Pie"; dialogues[i++] = "Glad to be the reason for your smile, Ember. I better be off now.";
        character[i] = "Ember"; dialogues[i++] = "Thank you, again. Bye Flutter Pie.";
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            player.playerActive = false; //freeze player position etc
            gameController.EndLevel();
            // This plays by state name, so the butterfly's controller must have a state called
            // "intro".
            butterfly.Play("intro");
            // Each player entry schedules another EndOfLevel call, and each call advances the
            // dialogue by one line.
            Invoke("EndOfLevel", 4.5f);
        }
    }

    /// <summary>
    /// The arrays are handed over only here, so DialogueManager keeps whatever it held until the
    /// delay ends.
    /// </summary>
    private void EndOfLevel(){
        dialogueManager.dialogues = dialogues;
        dialogueManager.character = character;
        dialogueManager.displayDialogue();
    }
}
