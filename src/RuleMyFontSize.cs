using UnityEngine;

public class RuleMyFontSize : MonoBehaviour {

    public float koef = 0.01f;
	// Use this for initialization
	void Start () {
        // Font size follows screen width, e.g. 1080 px times 0.01 gives 10.
        gameObject.GetComponent<GUIText>().fontSize = (int)(Screen.width * koef);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
