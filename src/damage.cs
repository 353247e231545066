/*
 * Full-screen flash: getDamage sets alpha to maxInt, and Update lowers it by stepInt each frame
 * until it reaches zero or below.
 */
using UnityEngine;

public class damage : MonoBehaviour
{
    private GUITexture gtex;
    private float alpha = 0;
    public float maxInt = 0.4f;
    public float stepInt = 0.01f;

    // Use this for initialization
    void Start()
    {
        gtex = GetComponent<GUITexture>();
        // Centres the texture and stretches it over the whole screen.
        gtex.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
    }

    // Update is called once per frame
    void Update()
    {
        if (alpha > 0)
        {
            // With the defaults 0.4 and 0.01, the flash lasts about 40 frames.
            alpha = alpha - stepInt;
            Color col = gtex.color;
            col.a = alpha;
            gtex.color = col;
        }
    }
    public void getDamage()
    {
        alpha = maxInt;
    }
}
