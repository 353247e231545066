/*
 * Blinking link badge: a touch that begins on this GUITexture opens a store page, and each physics
 * step ramps the texture's alpha up or down, reversing direction every interval steps.
 */
using UnityEngine;

public class ugolGUI : MonoBehaviour
{

   
    int direction = -1;
    public int timer;
    public int interval = 100;

    void Update()
    {

        GUITexture gui = gameObject.GetComponent<GUITexture>();
        int i = 0;
        while (i < Input.touchCount)
        {

            Touch t = Input.GetTouch(i);
            if (gui.HitTest(t.position) && t.phase == TouchPhase.Began)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.WelreRix.ZombieMountShooter");
                
            }
            ++i;
        }
    }

    void FixedUpdate()
    {
        timer++;
        Color col = gameObject.GetComponent<GUITexture>().color;
       
        // With interval 100 and a negative direction, alpha falls from 0.89 at timer 1 to -0.11 at
        // timer 101; then the positive branch climbs from -0.09 back to 0.91.
        if (direction > 0)
            gameObject.GetComponent<GUITexture>().color = new Color(col.r, col.g, col.b, (1.0f * (timer - 10)) / interval);
        else
            gameObject.GetComponent<GUITexture>().color = new Color(col.r, col.g, col.b, (1.0f * (interval - timer - 10)) / interval);
           
         
        // Flipping direction and zeroing the timer makes the fade alternate out and in.
        if (timer > interval)
        {
            direction = -direction;
            timer = 0;
        }
    }
    void OnGUI()
    {
        
    }
}
