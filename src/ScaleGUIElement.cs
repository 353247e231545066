using UnityEngine;

public class ScaleGUIElement : MonoBehaviour {
    public float koef = 0.1f;
	// Use this for initialization
	void Start () {
        Rect rect = gameObject.GetComponent<GUITexture>().pixelInset;
        float width = rect.width;
        float height = rect.height;
        // Height becomes koef of screen height and width keeps the aspect ratio, e.g. 0.1 times
        // 1080 gives 108.
        gameObject.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, koef * Screen.height * width / height, koef * Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
