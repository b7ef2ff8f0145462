// A plain stand-in of the AdMob ad plug-in's AdMobUIManager: it says with Debug.Log what an ad would do; no ads, no network.
using UnityEngine;

public class AdMobUIManager : MonoBehaviour
{
	public void Init()
	{
		Debug.Log("AdMob: initialised");
	}

	public void CreateSmallbanner()
	{
		Debug.Log("AdMob: small banner shown");
	}

	public void OnGameOver()
	{
		Debug.Log("AdMob: game over, an interstitial ad would show here");
	}
}
