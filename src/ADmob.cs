/*
 * Holds the static interstitial ad key that the player script passes to the ad plugin on death.
 */
using UnityEngine;

public class ADmob : MonoBehaviour {
    public static string keyInterstitial = "YOUR_ADMOB_INTERSTITIAL_ID";
	
	private string currenty = "bottom";
    private string currentx = "left";

    void Start(){
	   
    }
}
