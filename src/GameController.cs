using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameController : MonoBehaviour
{
    // Used in Timer
    private float time; // This is the actual time that gets populated from 00.00.00
    private string setRank;
    private Sprite setRankImage;
    public int level;
    public GameObject playerInstructions;
    public GameObject playerStats; // The End of the level stats menu
    public Text playerTime; // These are the ui items in the end of level stats menu
    public Text playerRank;
    public Sprite rankBronze;
    public Sprite rankSilver;
    public Sprite rankGold;
    public Image playerRankImage; // This is the trophy that renders with what level rank the player got

    /// <summary>
    /// Index 0 is the gold cutoff and index 1 the silver cutoff, in seconds; any time at or above
    /// index 1 is bronze.
    /// </summary>
    public float[] levelRanktimes = new float[2]; // To be populated in Unity with the specific level Rnak times

    private bool newRecord = false;
    private float levelTime; // The finished run's time, which the stats screen shows

    public GameObject loadingScreen;
    public GameObject gui;
    public AudioClip bgAudio;
    public Text debugTMP;
    void Awake() {
        Application.targetFrameRate = 60; // Hopefully fixes the android screen issue while playing
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if(level == 1){
            playerInstructions.SetActive(true);
            Invoke("removePlayerInstructions", 6);
        }
        BackgroundAudio();
    }

    void FixedUpdate() {
        // The timer also keeps running through cutscenes, but EndLevel has already saved the time
        // by then.
        time += Time.deltaTime;

        if(playerStats.activeSelf && Input.anyKey) {
            playerStats.SetActive(false);
            loadingScreen.SetActive(true);
            // Scene names must follow "Level" plus a number; for example, level 3 loads "Level4".
            SceneManager.LoadScene("Level" + (++level).ToString());
        }
    }

    void removePlayerInstructions(){
        playerInstructions.SetActive(false);
    }

    public void EndLevel(){
        // Want to set the next level stats active
        if(level == SaveData.currentLevel || SaveData.currentLevel == 0){
            SaveData.currentLevel = level + 1;
        }

        levelTime = time;
        // A stored 0 is treated as no time yet, so the first finish always counts as a record.
        if(levelTime < SaveData.time[level] || SaveData.time[level] == 0){
            newRecord = true;
        }

        CalculateRank();
        // Only a record replaces the stored time and rank.
        if(newRecord){
            SaveData.time[level] = levelTime;
            SaveData.rank[level] = setRank;
        }
        gui.transform.GetChild(0).gameObject.SetActive(false); // this is the gui element

    }

    public void EndOfLevelStats(){
        // changes things in the level stats end screen
        if(!playerStats.activeSelf)
            playerStats.SetActive(true);

        // Shows the run's time, which EndLevel has already kept, so EndLevel must run first.
        playerTime.text = formatTime(levelTime);
        playerRank.text = setRank;
        playerRankImage.sprite = setRankImage;
        if(newRecord){
            // Writes to disk only when a record was set.
            SaveLoadManager.Save();
        }
        
    }

    void CalculateRank(){
        // Comparisons are strict: a time equal to a cutoff falls to the next rank down.
        if(levelTime < levelRanktimes[0]) {
            setRank = "Gold";
            setRankImage = rankGold;
        } else if(levelTime < levelRanktimes[1]) {
            setRank = "Silver";
            setRankImage = rankSilver;
        } else {
            setRank = "Bronze";
            setRankImage = rankBronze;
        }
    }

    public void QuitLevel(){
        //This is the main return button
        if(level == 1 && playerInstructions.activeSelf){
            playerInstructions.SetActive(false);  // this is to hide the level 1 / scene 2 instructions
        }
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("_MainMenu");
    }

    // Extracts the time from second lot of minutes in time.time
    public string formatTime(float _time) {
        // For example, 125.678 gives 2 minutes, 5 seconds and 67 hundredths, shown as "02:05:67";
        // the hundredths are truncated, not rounded.
        int _getOnlyMinutes = ((int)_time/60);
        int _getOnlySeconds = ((int)_time%60);
        
        string _min = string.Format("{0:00}:{1:00}", _getOnlyMinutes, _getOnlySeconds);
        string _ms = ((int)((_time - (int)_time) * 100)).ToString("00");

        return _min + ":" + _ms;
    }

    private void BackgroundAudio() {
        // Level 1 keeps the track it started with; later levels change the clip only once per
        // level, so reloading the same level does not restart the music.
        if(level > 1 && BackgroundMusic.currentScene != level && GameObject.Find("BackgroundMusic") != null) {
            AudioSource audio = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();
            audio.Stop(); // Because we have a different background audio track for each level
            audio.clip = bgAudio;
            audio.Play();
            BackgroundMusic.currentScene = level;
        }
    }

    private void debugFuncTMP(){
        // Used for debugging, realtime values can be shown throug gui, like below shows fps.
        debugTMP.text = (1/Time.deltaTime).ToString();
    }

    void Update(){
        debugFuncTMP();
    }
}
