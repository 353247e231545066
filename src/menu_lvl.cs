/*
 * Pauses the game by showing the menus object and setting timeScale to zero when the round ends or
 * Escape is held. While the round is still running, an on-screen MENU button toggles the same
 * pause on and off. Start records the loaded level and the camera draw distance in PlayerPrefs.
 */
using UnityEngine;

public class menu_lvl : MonoBehaviour {

    public GUIStyle skin;
    public Camera cam;
    public GameObject menus;

    private int level;
    private bool menuHidden = true;

	// Use this for initialization
	void Start () {
        level = Application.loadedLevel;
        // Stores the level index and a fixed far clip of 60, which is read straight back for the
        // camera.
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetFloat("Cam", 60f);
        if (cam != null)
        {
            cam.farClipPlane = PlayerPrefs.GetFloat("Cam");
        }
	}

	
	// Update is called once per frame
	void Update () {

        if (Score.isEnd)
        {
            menus.SetActive(true);
            Time.timeScale = 0.0f;
            menuHidden = false;

        }
        // Escape only pauses the game; resuming is done through the MENU button.
        if ( (Input.GetKey("escape")) && (!Score.isEnd))
        {
            menus.SetActive(true);
            Time.timeScale = 0.0f;
            menuHidden = false;
        }
	}



    void OnGUI()
    {

        skin.fontSize = Screen.height/20;

        float _x = (float)(Screen.width * 0.76);
        float _y = (float)(Screen.height * 0.02);
        float w = (float)(Screen.width * 0.22);
        float h = (float)(Screen.height * 0.15);


        // The button is still drawn after the round ends, but clicks on it are ignored from then
        // on.
        if ((GUI.Button(new Rect(_x, _y, w, h), "MENU", skin)) && (!Score.isEnd))
        {
            if (menuHidden)
            {
                menus.SetActive(true);
                Time.timeScale = 0.0f;
                menuHidden = false;
            }
            else
            {
                menus.SetActive(false);
                Time.timeScale = 1.0f;
                menuHidden = true;
            }

        }

    }

}
