/*
 * On devices that report more than minRam megabytes of memory, fades a splash sprite in over timer
 * seconds and then loads the scene at build index 1. On devices that report less, OnGUI shows the
 * littleRAM picture instead.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

    public  SpriteRenderer sr;
    public int timer;
    public Texture littleRAM;
    public int minRam = 800;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (SystemInfo.systemMemorySize > minRam)
        {
            if (Time.time > timer)
            {
                Application.LoadLevel(1);
            }
            else
            {
                Color col = sr.color;
                // Alpha is elapsed time divided by timer, e.g. 1.5 s of a 3 s splash gives 0.5.
                col.a = 1.0f * Time.time / timer;
                sr.color = col;
            }
        }
        
      
	}

    void OnGUI()
    {

        if (SystemInfo.systemMemorySize < minRam)
        {
            GUI.DrawTexture(new Rect((Screen.width - Screen.height) / 2, Screen.height / 4, Screen.height, Screen.height / 2), littleRAM);
            return;
        }
    }

}
