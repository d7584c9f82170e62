/*
 * Ends this level and runs its conversation with a cutscene in the middle. When the player enters,
 * control is turned off, EndLevel records the run, pd1 plays, and the dialogue opens 3.5 s later.
 * After seven lines have been shown, FixedUpdate sets DialogueManager.wait so short presses are
 * ignored, plays pd2, and clears wait 7 s later. The rest of the conversation then continues
 * normally.
 */
using UnityEngine;
using UnityEngine.Playables;

public class Level2End : MonoBehaviour
{
    public DialogueManager dialogueManager;
    public PlayerController player;
    public GameController gameController;
    public PlayableDirector pd1;
    public PlayableDirector pd2;

    /// <summary>
    /// Write cursor for Awake. It starts at the default 0 and ends at 16.
    /// </summary>
    int i;
    string[] character = new string[16];
    string[] dialogues = new string[16];
    /// <summary>
    /// Set only after the dialogue opens, so the check in FixedUpdate cannot fire before the
    /// conversation starts.
    /// </summary>
    bool levelEnd = false;

    void Awake(){
        character[i] = "Lydia Burd"; dialogues[i++] = "Ah ... oh ... uh ...";
        character[i] = "Lydia Burd"; dialogues[i++] = "Damn that Mrs Webster! Just wait till I get a hold of her.";
        character[i] = "Ember"; dialogues[i++] = "You know Mrs Webster?";
        character[i] = "Lydia Burd"; dialogues[i++] = "Who the hell are you?";
        character[i] = "Ember"; dialogues[i++] = "I'm Ember. What's your name?";
        character[i] = "Lydia Burd"; dialogues[i++] = "I'm Lydia. Now, make yourself useful and get me out of this web.";
        character[i] = "Ember"; dialogues[i++] = "Sure.";
        character[i] = "Lydia Burd"; dialogues[i++] = "I guess I'm supposed to thank you now so err .. you know ... thanks.";
        character[i] = "Ember"; dialogues[i++] = "You're welcome. You mentioned Mrs Webster.\n I'm looking for her.";
        character[i] = "Lydia Burd"; dialogues[i++] = "Oh you and me both.\n This is the fourth time today that I've gotten stuck in one of her webs.";
        character[i] = "Ember"; dialogues[i++] = "Do you know where I can find her?";
        character[i] = "Lydia Burd"; dialogues[i++] = "She's high up in the city of Bamboos.\n I just flew past past her before getting stuck in another one of her webs.";
        character[i] = "Ember"; dialogues[i++] = "Thank you Lydia. I better be on my way.";
        character[i] = "Lydia Burd"; dialogues[i++] = "I'm not sure how you will get up there without wings.";
        character[i] = "Ember"; dialogues[i++] = "I'll have to find a way. Thanks again.";
        character[i] = "Lydia Burd"; dialogues[i++] = "Sure. Whatever.";
    }

    void FixedUpdate(){
        //5->6 6->7
        if(levelEnd && dialogueManager.i == 7){
            // dialogueManager.i equal to 7 means indices 0 to 6 are shown, the last being "Sure.".
            // Setting wait blocks short presses during pd2, but a hold longer than 1 s still ends
            // the dialogue.
            dialogueManager.wait = true;
            pd2.Play();
            Invoke("LevelEndContinuation", 7f);
            // Clearing the flag makes pd2 and the 7 s resume happen only once.
            levelEnd = false;
        }
    }

    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Player")){
            player.playerActive = false;
            gameController.EndLevel();
            pd1.Play();
            // The 3.5 s delay lets pd1 play before the first line appears. Invoke looks up the
            // method by its name string.
            Invoke("LevelEndInteraction", 3.5f);
        }
    }

    private void LevelEndInteraction(){
        dialogueManager.character = character;
        dialogueManager.dialogues = dialogues;
        dialogueManager.displayDialogue();
        // This is armed after displayDialogue, so dialogueManager.i is already 1 and the
        // FixedUpdate check waits for six more presses.
        levelEnd = true;
    }

    private void LevelEndContinuation(){
        dialogueManager.wait = false;
    }
}
