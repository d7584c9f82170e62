/*
 * Ends this level and opens a 20-line conversation. When the player enters, control is turned off,
 * GameController.EndLevel records the time and rank, and the timeline starts. When a Finish-tagged
 * collider enters, the arrays go to DialogueManager and its first line is shown. After the last
 * line, DialogueManager calls EndOfLevelStats, which needs the values EndLevel set, so player
 * contact has to come first.
 */
using UnityEngine;
using UnityEngine.Playables;

public class Level3End : MonoBehaviour
{
    public PlayerController player;
    public PlayableDirector pd;
    public GameController gameController;
    public DialogueManager dialogueManager;
    /// <summary>
    /// Write cursor used while Awake fills the arrays. It starts at the default 0 and ends at 20,
    /// one past the last index.
    /// </summary>
    int i;
    string[] character = new string[20];
    string[] dialogues = new string[20];

    void Awake(){
        character[i] = "Mrs Webster"; dialogues[i++] = "So it's true.";
        character[i] = "Ember"; dialogues[i++] = "Hello. What's true?";
        character[i] = "Mrs Webster"; dialogues[i++] = "There really is a young flame running around looking for me.";
        character[i] = "Ember"; dialogues[i++] = "You must be Mrs Webster.";
        character[i] = "Ember"; dialogues[i++] = "How did you know I was looking for you?";
        character[i] = "Mrs Webster"; dialogues[i++] = "Ah, Lydia came to tell me off about my webs again and she mentioned it.";
        character[i] = "Ember"; dialogues[i++] = "She came up here? So quick? But how?";
        character[i] = "Mrs Webster"; dialogues[i++] = "She has wings, my dear. It's a short flight for her.";
        character[i] = "Mrs Webster"; dialogues[i++] = "So, Lydia tells me you're lost and looking for your family?";
        character[i] = "Ember"; dialogues[i++] = "Yes. She tells me you might have seen them.";
        character[i] = "Mrs Webster"; dialogues[i++] = "And she may be right, young flame.";
        character[i] = "Mrs Webster"; dialogues[i++] = "I have seen a constant shimmer of light east of here.\nI can only imagine that it's a fire.";
        character[i] = "Ember"; dialogues[i++] = "That's the best news I've had all night. How do I get there?";
        character[i] = "Mrs Webster"; dialogues[i++] = "Well, you'll have to cross the Raging River but being a young flame...";
        character[i] = "Ember"; dialogues[i++] = "I'll find a way. I have to get back home in one way or another.";
        character[i] = "Mrs Webster"; dialogues[i++] = "I understand, little one. Go to the end of this branch and find a way down.\nThen keep heading east";
        character[i] = "Ember"; dialogues[i++] = "Thank you Mrs Webster.";
        character[i] = "Mrs Webster"; dialogues[i++] = "No problem. I really hope you get back to your family.";
        character[i] = "Mrs Webster"; dialogues[i++] = "Take care, young flame.";
        character[i] = "Ember"; dialogues[i++] = "Bye Mrs Webster.";
        // Rebuilding the director's playable graph during Awake prepares it before pd.Play runs on
        // player contact.
        pd.RebuildGraph();
    }

    /// <summary>
    /// The tag checks are separate, so each collider handles only its own tag, and a collider with
    /// neither tag does nothing.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            player.playerActive = false;
            // This must run before the dialogue finishes, because the stats screen shows the
            // levelTime and rank stored here.
            gameController.EndLevel();
            pd.Play();
        }
        if(other.gameObject.CompareTag("Finish")){
            // The assignment order does not matter, because displayDialogue reads both arrays only
            // after they are set.
            dialogueManager.dialogues = dialogues;
            dialogueManager.character = character;
            // This shows index 0 and moves dialogueManager.i to 1, which lets its FixedUpdate
            // respond to key presses. The 21st advance closes the box.
            dialogueManager.displayDialogue();
        }
    }
}
