using UnityEngine;

public class removeFire : MonoBehaviour {

    private int currTimer;
    public int timer = 30;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // currTimer starts at zero, so the first frame hides the object. Later activations last
        // timer frames.
        if (currTimer <= 0)
        {
            gameObject.SetActive(false);
            currTimer = timer;
        }
        else
        {
            currTimer--;
        }
	}
}
