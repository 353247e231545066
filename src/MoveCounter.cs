/*
 * Floating score popup: SetCount writes the number into a TextMesh and also uses it as the font
 * size, Start sends the popup drifting upward and turns it toward the Player, and Update fades its
 * alpha until the object removes itself.
 */
using UnityEngine;

public class MoveCounter : MonoBehaviour {



    public GameObject text;
    public float transparent = 1;
    

    public void SetCount(int count)
    {
        text.GetComponent<TextMesh>().text = count.ToString();
        // The font size grows with the value, so a 20-point hit shows larger than a 5-point one.
        text.GetComponent<TextMesh>().fontSize = count;
    }


	// Use this for initialization
	void Start () {
        // Popups created within the first second after a level loads are destroyed at once.
        if (Time.timeSinceLevelLoad < 1.0) Destroy(gameObject);

        try
        {

            gameObject.rigidbody.velocity = new Vector3(0, 1, 0);
            gameObject.transform.localScale /= 2;

            Vector3 player = GameObject.Find("Player").transform.position;
            gameObject.transform.LookAt(player);
            

        }
        catch { }




	}
	
	// Update is called once per frame
	void Update () {
        // Alpha drops by 0.01 each frame, so starting from 1 the popup lasts about 100 frames.
        transparent -= 0.01f;
        Color mColor = text.GetComponent<TextMesh>().color;
        text.GetComponent<TextMesh>().color = new Color(mColor.r, mColor.g, mColor.b, transparent);
        if (transparent <= 0) Destroy(gameObject);

	}
}
