/*
 * Ends this level with a 36-line conversation. When the player enters the trigger, player control
 * is turned off, GameController.EndLevel records the time and rank, and the owl's animation
 * starts. The arrays go to DialogueManager at once, and the first line is shown 4 s later.
 * DialogueManager's FixedUpdate ignores keys while its index is 0, so nothing advances until dlg
 * runs. After the last line it opens the stats that EndLevel prepared.
 */
using UnityEngine;
using UnityEngine.Playables;

public class Level4End : MonoBehaviour
{
    public PlayerController player;
    public GameController gameController;
    public DialogueManager dialogueManager;
    public Animator owl;
    /// <summary>
    /// Write cursor for Awake. It starts at the default 0 and finishes at 36, matching both array
    /// sizes exactly.
    /// </summary>
    int i;
    string[] character = new string[36];
    string[] dialogues = new string[36];

    void Awake(){
        // Each pair fills one index, because only the second statement advances the cursor. This
        // first pair sets index 0 and leaves i at 1.
        character[i] = "Howard Who"; dialogues[i++] = "Oh my. What a brilliant little flame.";
        character[i] = "Howard Who"; dialogues[i++] = "Hello little guy, I am Howard.";
        character[i] = "Ember"; dialogues[i++] = "Hello Howard. Nice to meet you.";
        character[i] = "Howard Who"; dialogues[i++] = "Howard Whooooo.";
        character[i] = "Ember"; dialogues[i++] = "You.";
        character[i] = "Howard Who"; dialogues[i++] = "Yes. Me. Howard whooooo!";
        character[i] = "Ember"; dialogues[i++] = "...";
        character[i] = "Howard Who"; dialogues[i++] = "And what story has this magnificant universe brought me today \nin the form of such a beautiful little ball of energy?";
        character[i] = "Ember"; dialogues[i++] = "I'm trying to get back to my family.\nI've been told to find a way down here and keep heading east.";
        character[i] = "Ember"; dialogues[i++] = "Do you think you can let me pass?";
        character[i] = "Howard Who"; dialogues[i++] = "Whooooooo? Me? Howard Whoooooo?";
        character[i] = "Ember"; dialogues[i++] = "...";
        character[i] = "Howard Who"; dialogues[i++] = "Of-course little star but how will you get down from here?";
        character[i] = "Ember"; dialogues[i++] = "I don't know. I thought maybe theres something I could climb down with.";
        character[i] = "Howard Who"; dialogues[i++] = "Unfortunately not, my boy. This is the end of the branch.";
        character[i] = "Howard Who"; dialogues[i++] = "The only way down from this end is to jump or fly.";
        character[i] = "Ember"; dialogues[i++] = "Oh no! what am i supposed to do now?";
        character[i] = "Howard Who"; dialogues[i++] = "Whoooooo? you?";
        character[i] = "Howard Who"; dialogues[i++] = "You could do both.";
        character[i] = "Ember"; dialogues[i++] = "Is that your actual advice?";
        character[i] = "Howard Who"; dialogues[i++] = "Yes. Your a small ember and weigh next to nothing so you can do both. \nyou will glide down gracefully.";
        character[i] = "Ember"; dialogues[i++] = "Of-course. You're right.";
        character[i] = "Howard Who"; dialogues[i++] = "There is one problem, son.";
        character[i] = "Ember"; dialogues[i++] = "What is it Howard?";
        character[i] = "Howard Who"; dialogues[i++] = "Howard Whooooooo.";
        character[i] = "Ember"; dialogues[i++] = "...";
        character[i] = "Howard Who"; dialogues[i++] = "The raindrops. Up here the rain is heavier and \non your way down you will be in open space.";
        character[i] = "Howard Who"; dialogues[i++] = "There will be nothing to shelter you from the rain.";
        character[i] = "Ember"; dialogues[i++] = "... I have to try. I have to get back to my family.";
        character[i] = "Howard Who"; dialogues[i++] = "Very well. I wish you all the luck in the multi-verse, my boy.";
        character[i] = "Ember"; dialogues[i++] = "Thank you Howard.";
        character[i] = "Howard Who"; dialogues[i++] = "Howard Whoooooooo.";
        character[i] = "Ember"; dialogues[i++] = "...";
        character[i] = "Ember"; dialogues[i++] = "Okay, nice to have met you.";
        character[i] = "Howard Who"; dialogues[i++] = "You too, my boy.";
        character[i] = "Howard Who"; dialogues[i++] = "One small step for an owl but a giant leap for a flame.";
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            player.playerActive = false;
            gameController.EndLevel();
            // Animator.Play jumps straight to the state with this name, so the owl's controller
            // must contain a state called "Default Take".
            owl.Play("Default Take");           
            // The arrays are handed over at contact time, before the delay. DialogueManager reads
            // them only when displayDialogue runs in dlg.
            dialogueManager.dialogues = dialogues;
            dialogueManager.character = character;
            // The 4 s gap lets the owl animation play before text appears. Each player entry
            // schedules another dlg, and each dlg call advances one line.
            Invoke("dlg", 4f);
        }
    }

    /// <summary>
    /// Shows the line at dialogueManager.i and advances it. On a fresh conversation that is index
    /// 0, after which the manager's key handling takes over.
    /// </summary>
    private void dlg(){
        dialogueManager.displayDialogue();
    }
}
