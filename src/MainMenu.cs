using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class MainMenu : MonoBehaviour {

	//Story intro variables
	PlayableDirector pd;
	public GameObject storyText;

	//Main menu buttons
	public GameObject mainMenuButtons;
	public GameObject continueButton;
	public GameObject replayButton;
	public GameObject onlineLeaderboardButton;
	public GameObject loadingScreen;

	//Replay level variables
	public GameObject replayMenu;

	//Background music
    public AudioClip bgAudio;
	
    //New game bool
    private bool newGame;
	
	//Controls replay menu that keeps track of all the levels
	public GameObject levelReplayList;

	//Achievement images
	public Sprite gold;
	public Sprite silver;
	public Sprite bronze;

	//Hub
	public GameObject informationHub_Menu;
	public GameObject[] informationHub_content;
	private string[] informationHub_links = new string[2];
	private readonly string informationHubUrl = "http://game-services.example/Applications/Information%20Hub/InformationHub.php";

	//Online Leaderboard
	public GameObject[] ol;
	public GameObject[] personalPositionRows;
	public GameObject[] aroundMe;
	public GameObject[] globalTop;
	private readonly string onlineLeaderboardUrl = "http://game-services.example/Applications/Ember/EmberLeaderboard.php";
	private int olLevel;
	private GameObject[] clones;
	private bool adShow;

	void Awake(){
		//Performance improvements
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//Note: Can't set fullScreen and resolution in update as will conflict with Admob video player
		Screen.SetResolution (Screen.width, Screen.height, true);

		//Load save file
		if(SaveLoadManager.Load()){
			//If level 1 complete, allow level replay
			if(SaveData.currentLevel > 1){

				//Continue button: Level 7 end of content, lock
				if(SaveData.currentLevel > 7){
					continueButton.GetComponent<Button>().interactable = false;
					continueButton.GetComponent<Image>().color = new Color32(0,0,0,0);
					continueButton.transform.Find("Text").GetComponent<Text>().color = new Color32(32,32,32,255);
				}else{
					//Continue button: Any other level, unlock
					continueButton.GetComponent<Button>().interactable = true;
					continueButton.GetComponent<Image>().color = new Color32(255,255,255,255);
					continueButton.transform.Find("Text").GetComponent<Text>().color = Color.white;
				}

				//Replay button: Level 1 or above, unlock
				replayButton.GetComponent<Button>().interactable = true;
				replayButton.GetComponent<Image>().color = new Color32(255,255,255,255);
				replayButton.transform.Find("Text").GetComponent<Text>().color = Color.white;

				//Online leaderboard: Level 1 or above, unlock
				onlineLeaderboardButton.GetComponent<Button>().interactable = true;
				onlineLeaderboardButton.GetComponent<Image>().color = new Color32(255,255,255,255);
				onlineLeaderboardButton.transform.Find("Text").GetComponent<Text>().color = Color.white;

				//populate replay menu with level status
				populateReplayLevelStats();
			}
			//perform hub check for new content
			StartCoroutine(checkInformationHubVersion());
		}

		//Music playing
		AudioSource bgMusic = GameObject.Find ("BackgroundMusic").GetComponent<AudioSource> ();

		// Coming from another scene, the playing track is stopped before its clip is swapped.
		if (BackgroundMusic.currentScene != 0) {

			//Must be stopped before linking new clip
			bgMusic.Stop ();

			//Link new background music audio source and start music
			bgMusic.clip = bgAudio;
			bgMusic.Play ();

			//Set current scene to menu
			BackgroundMusic.currentScene = 0;

		} else {
			//Link new background music audio source and start music
			bgMusic.clip = bgAudio;
			bgMusic.Play ();

		}

		//Story intro variables
		pd = storyText.GetComponent<PlayableDirector> ();

	}

	//Start game
	void Update(){

		//If continue button is pressed
		if (newGame == true) {
			
			//Load story intro
			if (Input.anyKey == true || ((pd != null) && (pd.time > 65))) {
				
				//Set level loading screen visible, unload previous level
				loadingScreen.SetActive(true);

				// Reached on any key, or once the intro timeline passes 65 seconds.
				SceneManager.LoadScene ("Level1");
			}

		}
	}

    //When quit button is pressed
    public void quitGame(){
		Application.Quit();
	}

	//Resume game
	public void loadGame(bool ng){
		//New game
		if (ng == true) {

			//New game indicator
			newGame = true;

			//Set menu buttons and story text active
			mainMenuButtons.SetActive(false);
			storyText.SetActive(true);
			pd.Play();

		}else{

			//Set level loading screen visible, unload previous level
			loadingScreen.SetActive(true);
			// Scenes must be named "Level" plus the saved level number.
			SceneManager.LoadScene ("Level" + SaveData.currentLevel);
		}

	}

	//Open Level replay menu
	public void ReplayMenu(){

		mainMenuButtons.SetActive(false);
		replayMenu.SetActive(true);
	}

	//Populate replay menu
	private void populateReplayLevelStats(){
		// Only completed levels, 1 to currentLevel - 1, are filled. Time and rank are read
		// 1-based, and each "LevelN" child must exist.
		for(int i = 1; i < SaveData.currentLevel; i++){
			Transform levelTransform = levelReplayList.transform.Find("Level" + i);
			levelTransform.transform.Find("Time").GetComponent<Text>().text = formatTime(SaveData.time[i]);
			levelTransform.transform.Find("RankImage").GetComponent<Image>().sprite = setRankImage(SaveData.rank[i]);
			levelTransform.gameObject.SetActive(true);
		}
	}

	//Set rank image
	private Sprite setRankImage(string rank){
		Sprite rankImage;
		// Any other rank, including null, shows bronze.
		if(rank == "Gold"){
			rankImage = gold;
		}else if(rank == "Silver"){
			rankImage = silver;
		}else{
			rankImage = bronze;
		}
		return rankImage;
	}

	//Format timer
	public string formatTime(float _time){
		int intTime = (int) _time;
		int minutes = intTime / 60;
		int seconds = intTime % 60;
		string timeText = System.String.Format("{0:00}:{1:00}", minutes, seconds);

		// Invariant culture keeps '.' as the separator that the split relies on.
		string _timeCheck = _time.ToString (CultureInfo.InvariantCulture);
		string[] subStrings = _timeCheck.Split ('.');
		string MS = "00";

		if (subStrings.Length > 1) {
			MS = subStrings [1].PadRight (2, '0').Substring (0, 2);
		}

		return timeText + ":" + MS;
	}

	//Replay level
	public void ReplayLevel(int level){

		replayMenu.SetActive(false);
		loadingScreen.SetActive(true);
		SceneManager.LoadScene ("Level" + level);

	}

	public void ReturnToMainMenu(){

		deleteClones();

		ol[5].SetActive(true);

		// Back steps one level at a time. Global top returns to around me for the same olLevel,
		// around me returns to the personal table, and anything else returns to the main menu.
		if(ol[9].activeSelf){
			ol[9].SetActive(false);
			onlineLeaderboard_aroundMe(olLevel);
		}else if(ol[8].activeSelf){
			ol[8].SetActive(false);
			ol[10].SetActive(false);
			onlineLeaderboard_mainMenu();
		}else{
			mainMenuButtons.SetActive (true);
			informationHub_Menu.SetActive(false);
			replayMenu.SetActive(false);
			ol[0].SetActive(false);

			//bugfix for AdManager to allow ad when going from online leaderboard back to main menu without refreshing whole game
			adShow = false;
		}
		
	}

	//--Information hub
	public void informationHub(string data){

		// Empty data means open the hub and request content; requestWebData calls back here with
		// the reply.
		if(string.IsNullOrEmpty(data)){
			StartCoroutine(requestWebData());
			mainMenuButtons.SetActive(false);
			informationHub_Menu.SetActive(true);
			informationHub_content[0].GetComponent<RectTransform>().transform.localPosition = Vector3.zero;
		}else{
		   	Dictionary<string, string> dict = new Dictionary<string, string>();
		
			// Data is "key====value" pairs joined by "####". A segment without "====" throws on
			// KeyValue[1], and a repeated key keeps its last value. Each key read below must be
			// present, or the lookup throws.
			string [] results = Regex.Split(data, "####");
			
			for (int i = 0; i < results.Length; i++)
			{
			 	string [] KeyValue = Regex.Split(results [i], "====");
			 	dict[KeyValue[0]] = KeyValue[1];
			}
			
			//update the content
			informationHub_content[6].SetActive(false);
			informationHub_content[0].SetActive(true);
			if(!string.IsNullOrEmpty(dict["title"])){
				informationHub_content[1].GetComponent<Text>().text = dict["title"];
			}
			if(!string.IsNullOrEmpty(dict["bannerImage"])){
				StartCoroutine(setWebImage(dict["bannerImage"]));
			}
			if(!string.IsNullOrEmpty(dict["summary"])){
				informationHub_content[3].GetComponent<Text>().text = dict["summary"];
			}
			if(!string.IsNullOrEmpty(dict["link1"])){
				informationHub_content[4].GetComponent<Text>().text = dict["link1"];
				if(!string.IsNullOrEmpty(dict["link1Url"])){
					informationHub_links[0] = dict["link1Url"];
				}
			} 
			if(!string.IsNullOrEmpty(dict["link2"])){
				informationHub_content[5].GetComponent<Text>().text = dict["link2"];
				if(!string.IsNullOrEmpty(dict["link2Url"])){
					informationHub_links[1] = dict["link2Url"];
				}
			}
			
			//set version locally + hide new sign if latest version
			if(SaveData.informationHub_version != float.Parse(dict["version"], CultureInfo.InvariantCulture)){
				// Saving the new version and hiding "New" marks the content as seen;
				// checkInformationHubVersion compares against this saved value.
				SaveData.informationHub_version = float.Parse(dict["version"], CultureInfo.InvariantCulture);
				SaveLoadManager.Save();
				mainMenuButtons.transform.Find("Information hub").transform.Find("New").gameObject.SetActive(false);
			}
		}

	}

	IEnumerator setWebImage(string url){
		// The using block disposes the request after the texture is assigned.
		using (WWW www = new WWW (url)) {
			yield return www;
			Texture2D img = www.texture;
			informationHub_content[2].GetComponent<RawImage>().texture = img;
		}
	}

	public void informationHub_webLink(int link){
		// link is 0 or 1; a link left unset does nothing.
		if(!string.IsNullOrEmpty(informationHub_links[link])){
			Application.OpenURL(informationHub_links[link]);
		}
	}

	//check version (initial check for new)
	IEnumerator checkInformationHubVersion(){
	
		var form = new Dictionary<string, string> ();
		form.Add ("checkVersion", "null");
	
		UnityWebRequest www = UnityWebRequest.Post (informationHubUrl, form);
		// Sends the form with a known length instead of chunked encoding.
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError) {
			//Unable to check version
			Debug.Log (www.error);
		}else{

			// A body that is not a number makes float.Parse throw. A value that differs from the
			// saved version shows the "New" marker.
			if(float.Parse(www.downloadHandler.text, CultureInfo.InvariantCulture) != SaveData.informationHub_version){
				mainMenuButtons.transform.Find("Information hub").transform.Find("New").gameObject.SetActive(true);
			}
			
		}

		// Disposed on both the success and the error path.
		www.Dispose();
	}

	//gather the message data
	public IEnumerator requestWebData(){
	
		var form = new Dictionary<string, string> ();
	
		UnityWebRequest www = UnityWebRequest.Post (informationHubUrl, form);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError) {
			//Unable to connect to server
			informationHub_content[7].GetComponent<Text>().text = "Error: Cannot contact server.";
		} else{
			informationHub(www.downloadHandler.text);
		}
		www.Dispose();
	}
	
	//--Online Leaderboard

	//initialise
	public void onlineLeaderboard(string data, string mode){

		// Status texts are reset on every call, so an earlier error message is replaced.
		informationHub_content[7].GetComponent<Text>().text = "Establishing connection with server...";
		ol[6].GetComponent<Text>().text = "Establishing connection with server...";
		ol[4].GetComponent<Text>().text = "Please enter a user name for the online leaderboard";

		// Null data and mode is the entry point. With no saved user name the name form is shown;
		// otherwise the saved times are uploaded.
		if(string.IsNullOrEmpty(data) && string.IsNullOrEmpty(mode)){
			mainMenuButtons.SetActive(false);
			ol[0].SetActive(true);

			if(string.IsNullOrEmpty(SaveData.userName)){
				//display online leaderboard for first time user
				ol[5].SetActive(false);
				ol[1].SetActive(true);
			}else{
				StartCoroutine(uploadDownloadData());
						
				//collect ad revenue
				if(!adShow){
					// An ad runs at most once until ReturnToMainMenu clears adShow.
					StartCoroutine(AdManager.runAd());
					adShow = true;
				}

			}
		}else{

			// "false" means the name was refused. Clearing the name makes the recursive call show
			// the name form again.
			if(data == "false"){
				//userName taken + reset locally
				SaveData.userName = string.Empty;
				onlineLeaderboard(null, null);
				return;
			}

			//-clear input field
			ol[1].SetActive(false);
			ol[5].SetActive(false);

			//process server data
		   	Dictionary<string, string> dict = new Dictionary<string, string>();
		
			string [] results = Regex.Split(data, "####");
			
			for (int i = 0; i < results.Length; i++)
			{
				string [] KeyValue = Regex.Split(results [i], "====");
				dict[KeyValue[0]] = KeyValue[1];
				KeyValue = null;
			}

			//update leaderboard
			switch(mode){
				case "personalPosition":
					// Expects level1 to level7, plus a levelNPos entry for each level whose time
					// is not "Zero".
					for(int lvl = 1; lvl <= 7; lvl++){
						if(dict["level" + lvl] == "Zero"){
							personalPositionRows[lvl - 1].transform.Find("Time").GetComponent<Text>().text = "00.00:00";
							personalPositionRows[lvl - 1].transform.Find("Position").GetComponent<Text>().text = "Unranked";
						}else{
							personalPositionRows[lvl - 1].transform.Find("Time").GetComponent<Text>().text = formatTime(float.Parse(dict["level" + lvl], CultureInfo.InvariantCulture));
							personalPositionRows[lvl - 1].transform.Find("Position").GetComponent<Text>().text = formatPosition(dict["level" + lvl + "Pos"]);
						}
					}

					//set scrollrect content
					ol[0].transform.Find("Scroll View").GetComponent<ScrollRect>().content = ol[2].GetComponent<RectTransform>();

					//update utilities
					ol[5].SetActive(false);
					ol[2].SetActive(true);
					ol[7].SetActive(true);

					break;
				// Expects one "level" entry plus four entries per row (LevelTime, Position,
				// UserName, LastUpdate). For example, 21 entries give (21 - 1) / 4 = 5 rows. The
				// value of "level" is 1-based, so 1 to 7 index personalPositionRows 0 to 6. Global
				// top follows the same rules.
				case "aroundMe":
					//hide refresh
					ol[5].SetActive(false);
					ol[8].SetActive(true);
					aroundMe[2].SetActive(true);
					
					//set scrollrect content
					ol[0].transform.Find("Scroll View").GetComponent<ScrollRect>().content = ol[8].GetComponent<RectTransform>();

					//set level
					aroundMe[0].GetComponent<Text>().text = personalPositionRows[int.Parse(dict["level"]) - 1].transform.Find("Level").GetComponent<Text>().text;
					
					//create rows
					for(int rows = 0; rows < (dict.Count - 1) / 4; rows++){
						GameObject newRow = Instantiate(aroundMe[1], aroundMe[1].transform.position, Quaternion.identity);
						newRow.transform.SetParent(ol[8].transform, false);
						
						if(dict["row" + rows + "LevelTime"] == "Zero"){
							newRow.transform.Find("Time").GetComponent<Text>().text = "00:00:00";
							newRow.transform.Find("Position").GetComponent<Text>().text = "Unranked";

						}else{
							newRow.transform.Find("Time").GetComponent<Text>().text = formatTime(float.Parse(dict["row" + rows + "LevelTime"], CultureInfo.InvariantCulture));
							newRow.transform.Find("Position").GetComponent<Text>().text = formatPosition(dict["row" + rows + "Position"]);
						}
						
						newRow.transform.Find("UserName").GetComponent<Text>().text = dict["row" + rows + "UserName"];
						newRow.transform.Find("LastUpdate").GetComponent<Text>().text = dict["row" + rows + "LastUpdate"];

						//Change auto color block
						if(dict["row" + rows + "UserName"] == SaveData.userName){
							// The player's own row gets its own disabled tint; the other colors
							// and the multiplier are copied from the clone.
							Button newRowButton = newRow.GetComponent<Button>();
							var userColorBlock = new ColorBlock();
							userColorBlock.disabledColor = new Color32(83,255,156,50);
							userColorBlock.normalColor = newRowButton.colors.normalColor;
							userColorBlock.highlightedColor = newRowButton.colors.highlightedColor;
							userColorBlock.pressedColor = newRowButton.colors.pressedColor;
							userColorBlock.colorMultiplier = newRowButton.colors.colorMultiplier;
							newRowButton.colors = userColorBlock;
						}
					
						// Clones copy the template's active state, and the template is deactivated
						// after the first fill, so each clone is activated here.
						newRow.SetActive(true);
					}
					aroundMe[1].SetActive(false);

					break;
				case "globalTop":
					//hide refresh
					ol[5].SetActive(false);
					ol[9].SetActive(true);
					
					//set scrollrect content
					ol[0].transform.Find("Scroll View").GetComponent<ScrollRect>().content = ol[9].GetComponent<RectTransform>();

					//set level
					globalTop[0].GetComponent<Text>().text = personalPositionRows[int.Parse(dict["level"]) - 1].transform.Find("Level").GetComponent<Text>().text;
					
					//create rows
					for(int rows = 0; rows < (dict.Count - 1) / 4; rows++){
						GameObject newRow = Instantiate(globalTop[1], globalTop[1].transform.position, Quaternion.identity);
						newRow.transform.SetParent(ol[9].transform, false);
						
						if(dict["row" + rows + "LevelTime"] == "Zero"){
							newRow.transform.Find("Time").GetComponent<Text>().text = "00.00:00";
							newRow.transform.Find("Position").GetComponent<Text>().text = "Unranked";

						}else{
							newRow.transform.Find("Time").GetComponent<Text>().text = formatTime(float.Parse(dict["row" + rows + "LevelTime"], CultureInfo.InvariantCulture));
							newRow.transform.Find("Position").GetComponent<Text>().text = formatPosition(dict["row" + rows + "Position"]);
						}

						newRow.transform.Find("UserName").GetComponent<Text>().text = dict["row" + rows + "UserName"];
						newRow.transform.Find("LastUpdate").GetComponent<Text>().text = dict["row" + rows + "LastUpdate"];

						//Change auto color block
						if(dict["row" + rows + "UserName"] == SaveData.userName){
							Button newRowButton = newRow.GetComponent<Button>();
							var userColorBlock = new ColorBlock();
							userColorBlock.disabledColor = new Color32(83,255,156,50);
							userColorBlock.normalColor = newRowButton.colors.normalColor;
							userColorBlock.highlightedColor = newRowButton.colors.highlightedColor;
							userColorBlock.pressedColor = newRowButton.colors.pressedColor;
							userColorBlock.colorMultiplier = newRowButton.colors.colorMultiplier;
							newRowButton.colors = userColorBlock;
						}

						newRow.SetActive(true);
					}
					globalTop[1].SetActive(false);

					break;
			}

		}

	}

	//Main menu button
	public void onlineLeaderboard_mainMenu(){

		onlineLeaderboard(null, null);
	}
	
	//User name input field: submit button
	public void onlineLeaderboard_userName_submit(){
		
		//grab user name + check if taken/insert
		StartCoroutine(createUserRecord(ol[3].GetComponent<Text>().text));
	}

	//Personal position rows: around me button
	public void onlineLeaderboard_aroundMe(int level){

		//delete childrens if any
		deleteClones();

		//set level globally
		olLevel = level;

		//show refresh
		ol[5].SetActive(true);

		//hide
		ol[2].SetActive(false);
		ol[7].SetActive(false);

		// olLevel, set above, is reused by global top and by back navigation.
		StartCoroutine(getAroundMeData(level));
	}

	//Personal position rows: global top button
	public void onlineLeaderboard_globalTop(){
		
		//delete childrens if any
		deleteClones();

		//hide
		ol[7].SetActive(false);
		ol[8].SetActive(false);

		//show refresh
		ol[5].SetActive(true);
		aroundMe[2].SetActive(false);

		// Uses the level last opened through around me.
		StartCoroutine(getGlobalTopData(olLevel));
	}

	private void deleteClones(){
		// Clean-up runs only if GameObject.Find sees an active clone with this name.
		if(GameObject.Find("AroundMeRow(Clone)")){
			//Grab all rows
			for(int i = 2; i < ol[8].transform.childCount; i++){
				// Children 0 and 1 are kept. Destroy is deferred to the end of the frame, so
				// childCount and the indexes stay fixed during the loop.
				Destroy(ol[8].transform.GetChild(i).gameObject);
			}
		}
		//or does global row exsist
		if(GameObject.Find("GlobalTopRow(Clone)")){
			//Grab all rows
			for(int i = 2; i < ol[9].transform.childCount; i++){
				Destroy(ol[9].transform.GetChild(i).gameObject);
			}
		}
	}

	private string formatPosition(string pos){
		if(pos == "Unranked"){
			return pos;
		}else{
			string suffix = String.Empty;
			int position = int.Parse(pos);
			int ones = position % 10;
			// Teens take "th": 12 gives "12th" and 112 gives "112th", while 22 gives "22nd". Any
			// value other than "Unranked" must parse as an integer, or int.Parse throws.
			int tens = (int) Math.Floor((decimal) position / 10) % 10;
			
			if(tens == 1){ //teenth
				suffix = "th";
			}else{
				switch(ones){ 
					case 1 : suffix = "st"; break;
					case 2 : suffix = "nd"; break;
					case 3 : suffix = "rd"; break;
					default : suffix = "th"; break; 
				}
			}
			return pos + suffix;
		}
	}
	
	//create a user device id for leaderboard
	IEnumerator createUserRecord(string userName){
	
		var form = new Dictionary<string, string> ();
		form.Add ("userNameNew", userName);
		form.Add ("deviceType", SystemInfo.deviceType.ToString ());
	
		UnityWebRequest www = UnityWebRequest.Post (onlineLeaderboardUrl, form);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError) {
			//Unable to connect to server
			ol[4].GetComponent<Text>().text = "Error: Cannot contact server. Try again.";
		} else{

			//check if '.text' is not returning anything back
			if(www.downloadHandler.text == "true"){

				//move onto uploadDownloadData
				SaveData.userName = userName;
				// The name is saved only after the reply "true"; any other reply is shown as the
				// message.
				SaveLoadManager.Save();
				onlineLeaderboard(null, null);
				
			}else{
				ol[4].GetComponent<Text>().text = www.downloadHandler.text;
			}
			
		}
		www.Dispose();
	}

	//Upload + Download online leaderboard data
	IEnumerator uploadDownloadData(){
	
		var form = new Dictionary<string, string> ();
		form.Add ("userNameSave", SaveData.userName);
		form.Add ("currentLevel", SaveData.currentLevel.ToString());
		for(int i = 1; i <= 7; i++){
			// A time of 0 means the level was not played and is sent as "Zero", the same marker
			// the reply parsing checks for.
			if(SaveData.time[i] == 0){
				form.Add ("level" + i, "Zero");
			}else{
				// Invariant culture keeps the decimal separator as '.' whatever the device locale.
				form.Add ("level" + i, SaveData.time[i].ToString(CultureInfo.InvariantCulture));
			}
			
		}

		UnityWebRequest www = UnityWebRequest.Post (onlineLeaderboardUrl, form);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError) {
			//Unable to connect to server
			ol[6].GetComponent<Text>().text = "Error: Cannot contact server.";
		} else{
			//send back true/false and data group
			onlineLeaderboard(www.downloadHandler.text, "personalPosition");	
		}
		www.Dispose();
	}

	//Download around me data
	IEnumerator getAroundMeData(int level){

		var form = new Dictionary<string, string> ();
		form.Add ("userNameAroundMe", SaveData.userName);
		form.Add ("level", level.ToString());

		UnityWebRequest www = UnityWebRequest.Post (onlineLeaderboardUrl, form);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError) {
			//Unable to connect to server
			ol[6].GetComponent<Text>().text = "Error: Cannot contact server.";
		} else{
			//send back true/false and data group
			onlineLeaderboard(www.downloadHandler.text, "aroundMe");	
		}

		www.Dispose();
	}

	//Download global top data
	IEnumerator getGlobalTopData(int level){

		var form = new Dictionary<string, string> ();
		form.Add ("userNameGlobalTop", SaveData.userName);
		form.Add ("level", level.ToString());

		UnityWebRequest www = UnityWebRequest.Post (onlineLeaderboardUrl, form);
		www.chunkedTransfer = false;
		yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError) {
			//Unable to connect to server
			ol[6].GetComponent<Text>().text = "Error: Cannot contact server.";
		} else{
			//send back true/false and data group
			onlineLeaderboard(www.downloadHandler.text, "globalTop");	
		}

		www.Dispose();
	}
}
