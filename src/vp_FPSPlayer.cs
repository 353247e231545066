/*
 * Handles player health and ads. Start shows a smart banner and records the level. FixedUpdate
 * treats the Parser's downloaded param entries as a flag and a period for showing the banner
 * again. Damage lowers health and flashes the damage overlay; on death it enables the text,
 * replaces the player with a ragdoll and may start an interstitial ad.
 */
using UnityEngine;

public class vp_FPSPlayer : MonoBehaviour
{
    public float maxHealth;
    public GameObject ragdol;
    public GUIText text;
    public GUITexture damage1;
    public int timer;
    public int timer2;
    private bool showBanner;
    public Parser parser;

    public Texture2D medCross; // Health display
    public GUIStyle healthStyle; // For defining size and position of the health display

    [HideInInspector]
    private string currenty = "bottom";
    private string currentx = "middle";

    public float m_Health = 10;
    private string keyWinBanner = "YOUR_ADMOB_BANNER_ID";
    private string keyWinInterstitial = "YOUR_ADMOB_WIN_INTERSTITIAL_ID";

    private int interval = 400;
    private int showInterval = 400;

    // Use this for initialization
    void Start()
    {

         AdMobUnityPlugin.SetPosition(currentx, currenty);
        AdMobUnityPlugin.SetBanner("SMART_BANNER");


        PlayerPrefs.SetInt("level", Application.loadedLevel);

    }

    void FixedUpdate()
    {
        timer++;
        if (timer2 < 1001) timer2++;
        // Nothing below runs until Parser has filled param; entries 2, 3 and 4 must be integer
        // strings, since int.Parse throws otherwise.
        if (parser.param == null) return;
        // After 1000 steps, a positive param[4] lets the banner be set again once per cycle of
        // param[2] steps, because that cycle's reset clears showBanner.
        if ((timer2 > 1000) && (!showBanner) && (int.Parse(parser.param[4])>0))
        {
            AdMobUnityPlugin.SetPosition(currentx, currenty);
            AdMobUnityPlugin.SetBanner("SMART_BANNER");
            showBanner = true;
        }

        if (timer > int.Parse(parser.param[2]))
        {
            print("111111111111111111111111111");
            showBanner = false;
            timer = 0; 
        }

    }




    public void Damage(float damage)
    {
        // Once health is at or below zero, further damage is ignored, so the death steps run only
        // once.
        if (m_Health <= 0) return;
        damage1.GetComponent<damage>().getDamage();
        m_Health -= damage;
        Debug.Log("Health = " + m_Health); 
        if (m_Health <= 0)
        {
            text.enabled = true;
            // Destruction takes effect at the end of the frame, so the transform can still be read
            // for the ragdoll below.
            DestroyObject(this.gameObject);
            Instantiate(ragdol, transform.position, transform.rotation);


            if (parser.param != null && (int.Parse(parser.param[3]) > 0) )
            {

                 AdMobUnityPlugin.StartInterstitial(ADmob.keyInterstitial);
            }
        }



    }

    void OnGUI()
    {
        
    }


}
