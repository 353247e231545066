/*
 * Keeps at most one enemy alive here, respawning it at this object's position and rotation once
 * time physics steps have passed since the previous one was destroyed.
 */
using UnityEngine;

public class generateStopEnemy : MonoBehaviour {

    public GameObject enemy;
    public GameObject enemyPrefab;
    public int time;
    private int timer = 0;

	// Use this for initialization
	void Start () {

        
	
	}
	
	void FixedUpdate () {
        // Destroyed Unity objects compare equal to null, so the countdown only advances while no
        // enemy exists.
        if (enemy == null)
        {
            timer++;
            if (timer >= time)
            {
                enemy = (GameObject) Instantiate(enemyPrefab, gameObject.transform.position, gameObject.transform.rotation);
                timer = 0;
            }
        }
	
	}
}
