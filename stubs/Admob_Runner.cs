// A plain stand-in for the ad service's runner: there is no ad network here, so an interstitial is only announced.
using UnityEngine;

public class Admob_Runner : MonoBehaviour
{
    public void ShowInterstitial() => Debug.Log("Ad: an interstitial would show here");
}
