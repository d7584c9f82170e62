/*
 * Drops random raindrop prefabs above and around the player on a repeating coroutine. FixedUpdate
 * keeps the last known player position in spawnValues and rerolls the delay every physics step,
 * and the spawner coroutine reads both values each time it spawns.
 */
using UnityEngine;
using System.Collections;

public class RainDrops : MonoBehaviour {

    public GameObject[] raindrops;
    public GameObject player;
    
    public float spawnWait;
    public float spawnMostWait;
    public float spawnLeastWait;
    /// <summary>
    /// Whole seconds to wait before the first drop.
    /// </summary>
    public int startWait;


    private Vector3 spawnValues;
    private bool spawning = false;
    int randRaindrop;

    Vector3 spawnPosition; 

    public GameController gameController;

    // Use this for initialization
    void Start () {
        spawning = true;
        StartCoroutine(spawner ());
	}
    
    void FixedUpdate()
    {
        spawnValues = player.transform.position;
        // The delay used after each spawn is whichever value was rolled most recently, between
        // spawnLeastWait and spawnMostWait.
        spawnWait = Random.Range(spawnLeastWait, spawnMostWait);
    }

    IEnumerator spawner ()
    {
        yield return new WaitForSeconds(startWait);

        while (spawning)
        {
            // The integer overload of Random.Range excludes its upper bound, so any drop can be picked.
            randRaindrop = Random.Range(0,raindrops.Length);

            if (gameController.level == 5)
            {
                // The inner Range picks a point up to 50 units on either side of the player. The
                // outer Range then picks between that point and the player, so drops gather near
                // the player: with x = 10 and an inner roll of 40, the drop lands between 10 and
                // 40.
                spawnPosition = new Vector3(Random.Range(Random.Range(spawnValues.x - 50, spawnValues.x + 50), spawnValues.x), spawnValues.y+25 , spawnValues.z);
                
            }

            else
            {
                // On other levels the spread is narrower: 20 units to the left and 25 to the
                // right.
                spawnPosition = new Vector3(Random.Range(Random.Range(spawnValues.x - 20, spawnValues.x + 25), spawnValues.x), spawnValues.y + 25, spawnValues.z);
            }

            // TransformPoint of the origin is this object's world position, so the drop is also
            // shifted by where the spawner sits.
            Instantiate(raindrops[randRaindrop], spawnPosition + transform.TransformPoint(0, 0, 0), gameObject.transform.rotation);
            
            yield return new WaitForSeconds(spawnWait);
        }
    }
}
