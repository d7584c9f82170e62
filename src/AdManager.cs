using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// This is not a MonoBehaviour, so Unity never calls this Awake on its own.
/// </summary>
public class AdManager
{
    void Awake(){
        Advertisement.Initialize("YOUR_GAME_ID", false);
    }
    
    /// <summary>
    /// Waits one frame at a time until an ad is ready and then shows it; if no ad ever becomes
    /// ready, this never ends.
    /// </summary>
    public static IEnumerator runAd(){
        while(!Advertisement.IsReady()){
            yield return null;
        }
        Advertisement.Show();
    }
}
