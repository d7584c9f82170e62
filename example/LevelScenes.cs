/*
 * Builds a level scene in code, through the builders that Scenes.Register registers for Level(n)
 * with n from 1 to 8. Level first makes what every level shares: a canvas whose GUI panels mostly
 * start inactive, and a GameController wired to them. Level 8 then adds only a credits object and
 * returns. Levels 1 to 7 add a tagged player, a camera and a storm that are both handed the
 * player, a rain spawner with an inactive raindrop template, and a dialogue manager. The switch
 * then adds the level's end through End<T>, which fills its public fields by type, and Touching
 * makes tagged colliders for console touches.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Level n: what every level holds, then the player's world (levels 1–7), the level's end and its props.</summary>
    static void Level(int n)
    {
        GameObject canvas = UI("Canvas", null);
        // Fields can be set after AddComponent because the script has not woken yet: Engine.Load
        // builds with its building flag set, so Activated returns early and Awake runs only once
        // the whole scene is built and its root objects are activated.
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.level = n;
        // Two thresholds that rise ten seconds per level and stay thirty apart: level 3 gets 70
        // and 100, and level 7 gets 110 and 140.
        game.levelRanktimes = new[] { 40f + 10f * n, 70f + 10f * n };
        game.rankGold = new Sprite("Gold");
        game.rankSilver = new Sprite("Silver");
        game.rankBronze = new Sprite("Bronze");
        game.bgAudio = new AudioClip($"Level {n} music");
        game.gui = UI("GUI", canvas);
        Label("In-game GUI", game.gui, $"Level {n}");
        MakeButton("Return", game.gui, game.QuitLevel);
        // Show skips an object whose own active flag is off, along with all its children, so these
        // inactive panels stay off the screen listing until something activates them.
        game.playerInstructions = UI("Player instructions", canvas, false);
        Label("Instructions", game.playerInstructions, "[player instructions]");
        game.playerStats = UI("Player stats", canvas, false);
        game.playerTime = Label("Time", game.playerStats, "");
        game.playerRank = Label("Rank", game.playerStats, "");
        game.playerRankImage = UI("Trophy", game.playerStats, true, typeof(Image)).GetComponent<Image>();
        game.loadingScreen = UI("Loading screen", canvas, false);
        Label("Loading", game.loadingScreen, "Loading...");
        game.debugTMP = Label("Debug", canvas, "", false);

        // Level 8 keeps the shared GUI and the GameController but gets no player, camera, rain or
        // dialogue, because the return skips all of them.
        if (n == 8)
        {
            Level8End credits = new GameObject("Credits").AddComponent<Level8End>();
            credits.gameController = game;
            credits.creditsButton = UI("Credits button", canvas, true, typeof(Image), typeof(Button));
            // Alpha 0 makes the button's Image fully transparent, but it is still a Button on an
            // object named "Credits button", which is the name the console's click command looks
            // up.
            credits.creditsButton.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
            credits.creditsButton.GetComponent<Button>().onClick.AddListener(credits.finished);
            return;
        }

        // The Player tag lets the console's touch command pick this object as the default second
        // party. The Collider is needed because Engine.Touch refuses an other object without one,
        // and PlayerController reads the Rigidbody in Awake.
        GameObject player = new GameObject("Player", typeof(Rigidbody), typeof(Collider), typeof(PlayerController)) { tag = "Player" };
        PlayerController controller = player.GetComponent<PlayerController>();
        // FixedUpdate sets the x velocity to the axis times this speed, so a full axis of 1 gives
        // 5 units per second, and a cleared playerActive forces 0.
        controller.speed = 5f;
        GameObject camera = new GameObject("Main Camera", typeof(CameraController));
        camera.transform.position = new Vector3(0f, 2f, -10f);
        camera.GetComponent<CameraController>().player = player;
        GameObject storm = new GameObject("Storm", typeof(StormController));
        storm.transform.position = new Vector3(-15f, 5f, 0f);
        storm.GetComponent<StormController>().player = player;

        // An inactive root. Its raindrop child is active itself but not in the hierarchy, so
        // Engine.Active leaves out its Rigidbody and the velocity below never moves it, and Show
        // skips the whole branch.
        GameObject prefabs = UI("Prefabs", null, false);
        GameObject raindrop = UI("Raindrop", prefabs, true, typeof(Rigidbody), typeof(Collider));
        raindrop.tag = "Raindrop";
        raindrop.GetComponent<Rigidbody>().velocity = new Vector3(0f, -10f, 0f);
        RainDrops rain = new GameObject("RainDrops").AddComponent<RainDrops>();
        rain.raindrops = new[] { raindrop };
        rain.player = player;
        rain.spawnLeastWait = 0.5f;
        rain.spawnMostWait = 1.5f;
        rain.startWait = 2;
        rain.gameController = game;
        new GameObject("Ground", typeof(GroundController), typeof(DestroyRaindrops), typeof(Collider));
        GameObject rainAudio = new GameObject("BackgroundRainAudio", typeof(BackgroundRainAudio), typeof(AudioSource));
        rainAudio.GetComponent<AudioSource>().clip = new AudioClip("Rain");
        rainAudio.GetComponent<AudioSource>().Play();

        DialogueManager dialogue = new GameObject("DialogueManager").AddComponent<DialogueManager>();
        dialogue.gameController = game;
        dialogue.dialogueBox = UI("Dialogue box", canvas, false);
        dialogue.charName = Label("Name", dialogue.dialogueBox, "");
        dialogue.charDialogue = Label("Line", dialogue.dialogueBox, "");

        // Only levels 1 to 7 reach this switch. Each case adds the level's end and its props, and
        // any other n would add nothing.
        switch (n)
        {
            case 1:
                Ant ant = End<Ant>("Ant", controller, dialogue, game);
                ant.timeline1 = new GameObject("Timeline", typeof(PlayableDirector));
                // The returned object is dropped here. For example, touch Ant TimelineFinish makes
                // Engine.Touch hand the Ant's scripts this object's collider, whose object is
                // tagged Finish.
                Touching("TimelineFinish", "Finish");
                Cherry cherry = new GameObject("Cherry", typeof(Collider)).AddComponent<Cherry>();
                cherry.ignitionTime = 2f;
                cherry.stem = new GameObject("Stem");
                cherry.stemFlame = new GameObject("Stem flame", typeof(ParticleSystem), typeof(AudioSource));
                cherry.cherry = new GameObject("Cherry fruit", typeof(Rigidbody));
                cherry.cherry.GetComponent<Rigidbody>().isKinematic = true;
                new GameObject("Optimisation", typeof(Optimisation));
                break;
            case 2:
                Level2End end2 = End<Level2End>("Level2End", controller, dialogue, game);
                end2.pd1 = new GameObject("Timeline1", typeof(PlayableDirector)).GetComponent<PlayableDirector>();
                end2.pd2 = new GameObject("Timeline2", typeof(PlayableDirector)).GetComponent<PlayableDirector>();
                Sticks sticks = new GameObject("Sticks", typeof(AudioSource), typeof(Collider)).AddComponent<Sticks>();
                sticks.ignitionTime = 1.5f;
                // The stick becomes a child of the Sticks object itself, which is reached through
                // the component's gameObject.
                sticks.stick = UI("Stick", sticks.gameObject, true, typeof(ParticleSystem));
                break;
            case 3:
                // End returns the component, so the level's own field is set on it directly after
                // End has filled its shared fields.
                End<Level3End>("Level3End", controller, dialogue, game).pd = new GameObject("Timeline", typeof(PlayableDirector)).GetComponent<PlayableDirector>();
                Touching("TimelineFinish", "Finish");
                break;
            case 4:
                End<Level4End>("Level4End", controller, dialogue, game).owl = new GameObject("Owl", typeof(Animator)).GetComponent<Animator>();
                break;
            case 5:
                Level5End end5 = End<Level5End>("Level5End", controller, dialogue, game);
                // A root with no parent that starts inactive at x = 120.
                end5.rBank = UI("River bank", null, false);
                end5.rBank.transform.position = new Vector3(120f, 0f, 0f);
                end5.snail = new GameObject("Snail", typeof(Animator)).GetComponent<Animator>();
                end5.rainDrop = new GameObject("Falling raindrop");
                GameObject bark = new GameObject("HalfBark", typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
                HalfBark halfBark = bark.AddComponent<HalfBark>();
                // HalfBark is added to the same object whose Rigidbody, particle child and
                // collider child it is given.
                halfBark.halfBark = bark.GetComponent<Rigidbody>();
                halfBark.splash = UI("Splash", bark, true, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
                halfBark.bottomCollider = UI("Bottom collider", bark, true, typeof(Collider));
                halfBark.jumpingObjects = new GameObject("Jumping objects");
                Touching("Water", "Water");
                Touching("BarkFinish", "Finish");
                Touching("Respawn", "Respawn");
                break;
            case 6:
                End<Level6End>("Level6End", controller, dialogue, game).butterfly = new GameObject("Butterfly", typeof(Animator)).GetComponent<Animator>();
                break;
            case 7:
                Level7End end7 = End<Level7End>("Level7End", controller, dialogue, game);
                // These are the player's own Rigidbody, the one PlayerController moves, and the
                // camera object built above.
                end7.playerBody = player.GetComponent<Rigidbody>();
                end7.playerCam = camera;
                end7.endingCam = UI("Ending camera", null, false, typeof(Animator));
                end7.playerWeather = new GameObject("Player weather");
                end7.endingWeather = UI("Ending weather", null, false);
                // This is the RainDrops spawner's own object, not the raindrop template.
                end7.rainDrops = rain.gameObject;
                break;
        }
    }

    /// <summary>The level's end: a trigger holding its script, handed the player, dialogue and game controller.</summary>
    static T End<T>(string name, PlayerController player, DialogueManager dialogue, GameController game) where T : MonoBehaviour
    {
        T end = new GameObject(name, typeof(Collider)).AddComponent<T>();
        // Type.GetFields with no flags lists only public fields, both instance and static. A field
        // is set only when its declared type equals one of the three exactly, so a field typed as
        // a base class is skipped, and two fields of the same type both get the same object.
        foreach (var field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(PlayerController)) field.SetValue(end, player);
            if (field.FieldType == typeof(DialogueManager)) field.SetValue(end, dialogue);
            if (field.FieldType == typeof(GameController)) field.SetValue(end, game);
        }
        return end;
    }

    /// <summary>A tagged object with a collider, for the host to touch other objects with.</summary>
    static GameObject Touching(string name, string tag) => new GameObject(name, typeof(Collider)) { tag = tag };
}
