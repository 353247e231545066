/*
 * Draws a shop screen that initializes the payment manager on start, buys the "admob" product when
 * it is ready, and returns to scene 0 on Back.
 */
using UnityEngine;

public class shop : MonoBehaviour {
    private void Start()
    {
        GPaymnetManagerExample.init();
    }


    private void Update()
    {

    }

    private void OnGUI()
    {

        // Button and label rects below are relative to this group's top-left corner, set 100
        // pixels left of and above screen center.
        GUI.BeginGroup(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 700, 600));



        GUI.Label(new Rect(180, 70, 200, 50), "ENG: Disabling ads forever,\nRU:  Отключение рекламы навсегда");
        if (GUI.Button(new Rect(0, 70, 150, 50), "Advertising OFF ~ 1$"))
        {
            // Without initialization, an error dialog is shown instead of a purchase.
            if (GPaymnetManagerExample.isInited)
            {
                Singletone<AndroidInAppPurchaseManager>.instance.purchase("admob");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }

        if (GUI.Button(new Rect(0, 235, 150, 50), "Back")) {

            Application.LoadLevel(0);
        }

        GUI.EndGroup();

    }

}
