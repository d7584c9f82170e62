using UnityEngine;

public class BackgroundRainAudio : MonoBehaviour
{
    private static BackgroundRainAudio instance = null;
    public static BackgroundRainAudio Instance {
        get {return instance;}
    }

    // Start is called before the first frame update
    public void Start()
    {
        // This runs in Start, not Awake, so a duplicate exists for a moment before it destroys
        // itself.
        if (instance!= null && instance != this){ //If instance already exists and its not this:
            Destroy(this.gameObject); // destroy object
            return;
        }

        instance = this; // else this instance becomes the singleton
        DontDestroyOnLoad(this.gameObject); // This makes it persist through the scenes
    }
}
