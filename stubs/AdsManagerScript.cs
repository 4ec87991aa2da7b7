// Stand-in for the game's ads manager (object "Ads_manager_google"): no ad network; showing an ad
// is printed.
using UnityEngine;

public class AdsManagerScript : MonoBehaviour
{
    public void ShowAdsEndGame()
    {
        Debug.Log("Ad: end-of-game ad shown");
    }
}
