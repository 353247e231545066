/*
 * When this object is destroyed, it adds points equal to its whole distance from the object named
 * Player and spawns a floating counter showing that number two units above it.
 */
using UnityEngine;

public class IncScore : MonoBehaviour {


    public GameObject counter;

	
    void OnDestroy()
    {
        // Any failure, such as no Player object in the scene, skips both the points and the
        // counter silently.
        try
        {
            Vector3 playerPos = GameObject.Find("Player").transform.position;
            Vector3 pos = gameObject.transform.position;
            // This is the Euclidean distance, truncated to int below; e.g. an offset of 3, 4, 0
            // gives 5 points.
            float distance = Mathf.Sqrt((pos.x - playerPos.x) * (pos.x - playerPos.x) + (pos.y - playerPos.y) * (pos.y - playerPos.y) + (pos.z - playerPos.z) * (pos.z - playerPos.z));
            Score.Add((int)distance);

            GameObject count = (GameObject)Instantiate(counter, new Vector3(pos.x, pos.y + 2, pos.z), gameObject.transform.rotation);
            count.SendMessage("SetCount", (int)distance);


        }
        catch { }
    }
}
