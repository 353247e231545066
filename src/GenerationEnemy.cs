/*
 * Spawns a random enemy prefab on a circle around the origin at an ever shorter interval, and
 * opens and closes the shared static score round when it starts and when it is destroyed.
 */
using UnityEngine;

public class GenerationEnemy : MonoBehaviour {

    public GameObject[] enemys;
    private float timer = 0;

    public float interval = 0;
    public int radius = 45;
    public float reduce = 0.97f;

    // Use this for initialization
    void Start()
    {
        Score.StartGame();
    }
	
	void FixedUpdate () {
        // Counts physics steps, not seconds; with interval 0 an enemy spawns on every step.
        timer++;
        if (timer > interval)
        {
            int enNum = Random.Range(0, enemys.Length);
            // The angle is in radians and spans about a full turn, so the spawn point lands
            // anywhere on a circle of the given radius in the XZ plane at height 1.
            float angle = Random.value * 3.14f * 2;
            Instantiate(enemys[enNum], new Vector3(Mathf.Sin(angle) * radius, 1, Mathf.Cos(angle) * radius), Quaternion.identity);
            timer = 0;
            // Multiplying by reduce shortens each wait, e.g. 100, then 97, then about 94 steps.
            interval *= reduce;
        }

    }

    void OnDestroy() 
    {
        Score.EndGame();
    
    }
}
