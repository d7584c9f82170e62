/*
 * Shows a conversation one line at a time from two parallel arrays that the level-end scripts
 * assign. A short key press advances to the next line, and a hold longer than one second skips to
 * the end. After the last line, or a skip, it hides the box and opens GameController's
 * end-of-level stats.
 */
using UnityEngine.UI;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public GameObject dialogueBox;
    public GameController gameController;
    public Text charName;
    public Text charDialogue;
    public string[] character;
    public string[] dialogues;
    /// <summary>
    /// Index of the next line to show. A value of 0 means no conversation is running, so
    /// FixedUpdate ignores keys.
    /// </summary>
    public int i = 0;
    public bool wait = false;
    float buttonPress = 0;

    public void displayDialogue() {
        if(!dialogueBox.activeSelf){
            dialogueBox.SetActive(true);
        }

        // The length comes from character alone, so dialogues must be at least as long.
        int arrLength = character.Length;
        if(i < arrLength){
            charName.text = character[i];
            charDialogue.text = dialogues[i];
            i++;
        }else{
            // This runs on the call after the last line is shown. With 23 lines, the 24th call
            // finds i equal to 23, resets it and closes.
            i = 0;
            dialogueBox.SetActive(false);
            gameController.EndOfLevelStats();
        }
    }

    // I used fixed update to avoid loosing frames while spamming the spacebar for checking if key is being held down
    void FixedUpdate(){
        // buttonPress adds up the seconds a key is held. On release, under 1 s shows the next line
        // unless wait is set. Over 1 s ends the conversation even while waiting. Exactly 1 s does
        // neither.
        if(i > 0) { // to avoif error when starting new scene
            if(Input.anyKey) {
            buttonPress+= 1.0f * Time.deltaTime;
            }else {
                if(buttonPress > 0 && buttonPress < 1f && !wait){
                    displayDialogue();
                }else if(buttonPress > 1){
                    i = 0;                  
                    dialogueBox.SetActive(false);                  
                    gameController.EndOfLevelStats();
                }

                buttonPress = 0;
            }
        }
    }
}
