/*
 * Starts Unity Ads when the object wakes, and runAd is a coroutine that checks once per frame
 * until an ad is ready and then shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    void Awake(){
        Advertisement.Initialize("YOUR_GAME_ID", false);
    }
    
    public static IEnumerator runAd(){
        while(!Advertisement.IsReady()){
            yield return null;
        }
        Advertisement.Show();
    }
}
