/*
 * Builds the main menu scene in code: a MainMenu component is given its music, rank sprites and
 * panels, and each button's onClick is bound to one of its methods. Of the canvas panels, only the
 * main button row starts active. The story text, loading screen, replay menu, information hub and
 * online leaderboard are all built inactive. Several MainMenu fields take arrays of objects in a
 * fixed order, and Row makes inactive leaderboard row templates.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The main menu: its buttons, replay list, information hub and online leaderboard.</summary>
    static void MainMenu()
    {
        new GameObject("BackgroundMusic", typeof(BackgroundMusic), typeof(AudioSource));
        new GameObject("AdManager", typeof(AdManager));
        GameObject canvas = UI("Canvas", null);
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.bgAudio = new AudioClip("Menu music");
        menu.gold = new Sprite("Gold");
        menu.silver = new Sprite("Silver");
        menu.bronze = new Sprite("Bronze");

        // A chained assignment: the local and the menu's field hold the same panel, which the
        // buttons below are parented to.
        GameObject buttons = menu.mainMenuButtons = UI("Main menu buttons", canvas);
        MakeButton("New game", buttons, () => menu.loadGame(true));
        // Locked makes these three buttons start non-interactable, so the console's click command
        // reports them as not interactable until something enables them.
        menu.continueButton = Locked(MakeButton("Continue", buttons, () => menu.loadGame(false)));
        menu.replayButton = Locked(MakeButton("Replay", buttons, menu.ReplayMenu));
        menu.onlineLeaderboardButton = Locked(MakeButton("Online leaderboard", buttons, menu.onlineLeaderboard_mainMenu));
        // MakeButton returns the button, so the hidden New label becomes its child beside its
        // Text. The hub is opened with an empty string argument.
        Label("New", MakeButton("Information hub", buttons, () => menu.informationHub("")), "New", false);
        MakeButton("Quit", buttons, menu.quitGame);

        menu.storyText = UI("Story text", canvas, false, typeof(PlayableDirector));
        Label("Story", menu.storyText, "[story intro]");
        menu.loadingScreen = UI("Loading screen", canvas, false);
        Label("Loading", menu.loadingScreen, "Loading...");

        menu.replayMenu = UI("Replay menu", canvas, false);
        menu.levelReplayList = UI("Level replay list", menu.replayMenu);
        // level copies n on each pass because the lambda captures a variable, and a for loop has
        // one n shared by all passes. Capturing n instead would make every row call
        // ReplayLevel(8), which is the value n holds when the loop ends.
        for (int n = 1; n <= 7; n++)
        {
            int level = n;
            GameObject row = MakeButton("Level" + level, menu.levelReplayList, () => menu.ReplayLevel(level), false);
            Label("Time", row, "");
            UI("RankImage", row, true, typeof(Image));
        }
        MakeButton("Return", menu.replayMenu, menu.ReturnToMainMenu);

        menu.informationHub_Menu = UI("Information hub menu", canvas, false);
        GameObject hubContent = UI("Hub content", menu.informationHub_Menu, false, typeof(RectTransform));
        GameObject hubLoading = UI("Hub loading", menu.informationHub_Menu);
        // The order puts hubContent at index 0, its title, banner, summary and two links at 1 to
        // 5, hubLoading at 6 and its status label at 7. Each Label result is turned into its
        // object.
        menu.informationHub_content = new[] {
            hubContent,
            Label("Title", hubContent, "").gameObject,
            UI("Banner", hubContent, true, typeof(RawImage)),
            Label("Summary", hubContent, "").gameObject,
            Link("Link1", hubContent, () => menu.informationHub_webLink(0)),
            Link("Link2", hubContent, () => menu.informationHub_webLink(1)),
            hubLoading,
            Label("Hub status", hubLoading, "Establishing connection with server...").gameObject,
        };
        MakeButton("Return", menu.informationHub_Menu, menu.ReturnToMainMenu);

        GameObject board = UI("Online leaderboard", canvas, false);
        GameObject namePanel = UI("User name panel", board, false);
        GameObject scrollView = UI("Scroll View", board, true, typeof(ScrollRect));
        GameObject personal = UI("Personal positions", scrollView, false, typeof(RectTransform));
        GameObject aroundList = UI("Around me list", scrollView, false, typeof(RectTransform));
        GameObject globalList = UI("Global top list", scrollView, false, typeof(RectTransform));
        GameObject refresh = UI("Refresh", board);
        // Kept in a local because the same button goes into two of the arrays below.
        GameObject globalTopButton = MakeButton("Global top", board, menu.onlineLeaderboard_globalTop, false);
        menu.ol = new[] {
            board, namePanel, personal,
            Label("NameInput", namePanel, "").gameObject,
            Label("Prompt", namePanel, "").gameObject,
            refresh,
            Label("Status", refresh, "").gameObject,
            Label("Personal header", board, "Select a level to see the players around you", false).gameObject,
            aroundList, globalList,
            globalTopButton,
        };
        MakeButton("Submit", namePanel, menu.onlineLeaderboard_userName_submit);
        // The row for level n goes at index n - 1, so level 1 is element 0 and level 7 is element
        // 6.
        menu.personalPositionRows = new GameObject[7];
        for (int n = 1; n <= 7; n++)
        {
            int level = n;
            GameObject row = menu.personalPositionRows[n - 1] = UI("LevelRow" + level, personal, true, typeof(Button));
            // Each row is a button named LevelRow1 to LevelRow7 that calls
            // onlineLeaderboard_aroundMe with its own level, using the same per-pass copy as the
            // replay rows.
            row.GetComponent<Button>().onClick.AddListener(() => menu.onlineLeaderboard_aroundMe(level));
            Label("Level", row, "Level " + level);
            Label("Time", row, "");
            Label("Position", row, "");
        }
        menu.aroundMe = new[] {
            Label("Around me title", aroundList, "").gameObject,
            Row("AroundMeRow", aroundList),
            globalTopButton,
        };
        menu.globalTop = new[] { Label("Global top title", globalList, "").gameObject, Row("GlobalTopRow", globalList) };
        MakeButton("Return", board, menu.ReturnToMainMenu);
    }

    /// <summary>How a button looks before the save unlocks it.</summary>
    static GameObject Locked(GameObject button)
    {
        button.GetComponent<Button>().interactable = false;
        button.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        // transform.Find looks up the child named Text that MakeButton adds. A button built any
        // other way would have no such child, and calling GetComponent on the null result would
        // throw.
        button.transform.Find("Text").GetComponent<Text>().color = new Color32(32, 32, 32, 255);
        return button;
    }

    static GameObject Link(string name, GameObject parent, System.Action onClick)
    {
        GameObject link = Label(name, parent, "").gameObject;
        // Unlike MakeButton, a link is a Text with a Button added afterwards, so it has no Image
        // and no Text child.
        link.AddComponent<Button>().onClick.AddListener(onClick);
        return link;
    }

    /// <summary>A leaderboard row template: a display-only button tinted by its disabled colour.</summary>
    static GameObject Row(string name, GameObject parent)
    {
        // Built inactive and non-interactable, as a template. Show lists a non-interactable button
        // together with its disabled tint.
        GameObject row = UI(name, parent, false, typeof(Button));
        Button button = row.GetComponent<Button>();
        button.interactable = false;
        // ColorBlock is a struct, so colors returns a copy, and the white, fully transparent
        // disabled colour only takes effect once the copy is assigned back.
        ColorBlock colors = button.colors;
        colors.disabledColor = new Color32(255, 255, 255, 0);
        button.colors = colors;
        foreach (string part in new[] { "Time", "Position", "UserName", "LastUpdate" }) Label(part, row, "");
        return row;
    }
}
