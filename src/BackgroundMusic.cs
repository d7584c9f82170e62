using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
    // Singleton
    private static BackgroundMusic instance = null;
    public static BackgroundMusic Instance {
        get {return instance;}
    }
    /// <summary>
    /// Last level whose track was put on the music source; GameController compares against it to
    /// skip restarting the same track.
    /// </summary>
    public static int currentScene;

    public void Awake()
    {
        // A copy loaded with a later scene removes itself, so the first instance keeps playing
        // without a restart.
        if (instance!= null && instance != this){ //If instance already exists and its not this:
            Destroy(this.gameObject); // destroy object
            return; // then return
        }

        instance = this; // else this instance becomes the singleton
        DontDestroyOnLoad(this.gameObject); // This makes it persist through the scenes
    }
}
