/*
 * Adds one point to the shared score each time this object receives the OnDead message.
 */
using UnityEngine;

public class ScoreIteration : MonoBehaviour {

    void OnDead()
    {
        Score.Inc();
    
    }
}
