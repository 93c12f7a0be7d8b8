// Stand-in for the ad component: prints what an ad would do.
using UnityEngine;

public class admobOnly : MonoBehaviour {
	public void showTheInter() { Debug.Log("Ad: interstitial shown"); }
	public void destroyInter() { Debug.Log("Ad: interstitial closed"); }
}
