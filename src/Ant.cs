/*
 * Holds a 23-line conversation and runs the end of this level in two steps. When the player enters
 * the trigger, player control is turned off, GameController.EndLevel records the run, and the
 * timeline starts. When a Finish-tagged collider enters, both arrays go to DialogueManager and the
 * first line is shown. DialogueManager shows the later lines and finally calls
 * GameController.EndOfLevelStats, which shows the time EndLevel kept. Player contact must
 * therefore come before the dialogue ends.
 */
using UnityEngine;
using UnityEngine.Playables;

public class Ant : MonoBehaviour
{
    public PlayerController player;
    public DialogueManager dialogueManager;
    public GameObject timeline1;
    PlayableDirector pd1;

    public GameController gameController;
    /// <summary>
    /// Write cursor used only while Awake fills the arrays. It ends at 23; one more line without
    /// enlarging both arrays throws IndexOutOfRangeException in Awake.
    /// </summary>
    int i = 0;
    /// <summary>
    /// Sized exactly to the 23 lines filled in Awake; DialogueManager walks the full array length.
    /// </summary>
    string[] character = new string[23];
    /// <summary>
    /// Parallel to character: entry k is the text spoken by character[k]. The assignments in
    /// OnTriggerEnter make DialogueManager share these same arrays.
    /// </summary>
    string[] dialogues = new string[23];

    void Awake(){
        // Each pair writes the same index, because the cursor only advances in the second
        // statement. The first pair fills index 0 and leaves i at 1.
        character[i] = "Ember"; dialogues[i++] = "Oh... hello.";
        character[i] = "Anthony"; dialogues[i++] = "Hello.";
        character[i] = "Ember"; dialogues[i++] = "My name is Ember.";
        character[i] = "Anthony"; dialogues[i++] = "I'm Anthony.";
        character[i] = "Anthony"; dialogues[i++] = "Are you ... from a fire?";
        character[i] = "Ember"; dialogues[i++] = "Yes I am.";
        character[i] = "Anthony"; dialogues[i++] = "Wow! I've always heard about fires but have never seen one before.";
        character[i] = "Anthony"; dialogues[i++] = "My dad would tell me stories about how bright and big they were \nand he was right.";
        character[i] = "Anthony"; dialogues[i++] = "You are very bright but ... you're not very big";
        character[i] = "Ember"; dialogues[i++] = "Well, I'm yet to grow into a flame but when i do, \nI'll be ginormous like my older brother";
        character[i] = "Anthony"; dialogues[i++] = "So where is he? where is your family?";
        character[i] = "Ember"; dialogues[i++] = "I'm not sure. I'm trying to find them but I can't see them anywhere.";
        character[i] = "Ember"; dialogues[i++] = "We were having a get together, it was really fun but then the storm started.";
        character[i] = "Ember"; dialogues[i++] = "Before we even noticed, I was blown away and seperated from everybody.\n I've been trying to find them ever since.";
        character[i] = "Ember"; dialogues[i++] = "You haven't seen them on your travels have you?";
        character[i] = "Anthony"; dialogues[i++] = "Unfortunately not. I'm sorry.";
        character[i] = "Anthony"; dialogues[i++] = "But you can ask Mrs Webster.";
        character[i] = "Anthony"; dialogues[i++] = "She's always hanging around on trees all day just watching people.\n She might have seen something.";
        character[i] = "Ember"; dialogues[i++] = "So where can I find Mrs Webster?";
        character[i] = "Anthony"; dialogues[i++] = "Last time I saw her, she was just past the forest of falling things.\n It's a little further up ahead.";
        character[i] = "Ember"; dialogues[i++] = "Okay, well nice meeting you Anthony. I better be on my way now.";
        character[i] = "Anthony"; dialogues[i++] = "And you too.\n Can't believe I met a real young flame today!";
        character[i] = "Anthony"; dialogues[i++] = "Bye Ember.";
        // Rebuilding the director's playable graph here prepares it before pd1.Play runs on player
        // contact.
        pd1 = timeline1.GetComponent<PlayableDirector>();
        pd1.RebuildGraph();
    }

    /// <summary>
    /// The two tag checks are independent, so a collider with neither tag does nothing.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            player.playerActive = false;
            // EndLevel has to run before the dialogue ends, because EndOfLevelStats shows the
            // levelTime and rank that EndLevel sets.
            gameController.EndLevel();
            pd1.Play();
        }
        if(other.gameObject.CompareTag("Finish")){
            dialogueManager.character = character;
            dialogueManager.dialogues = dialogues;
            // This shows the line at dialogueManager.i, which is 0 when no conversation is open,
            // and advances the index. Later lines are driven by DialogueManager's key handling.
            dialogueManager.displayDialogue();
        }
    }
}
