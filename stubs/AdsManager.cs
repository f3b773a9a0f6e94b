// Stand-in for the ad service, which is not rebuilt: no ad is fetched or shown; an interstitial prints one line.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void ShowInterstitial ()
	{
		Console.WriteLine ("[ad] An interstitial ad would show here.");
	}
}
