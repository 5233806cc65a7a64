using UnityEngine;

public class heyzapCalling : MonoBehaviour {

		// Start is called once before the first execution of Update after the MonoBehaviour is created
    [System.NonSerializedAttribute]
		public static bool adShown = false;
	void Start () {
	HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	// Update is called once per frame
	void Update () {
	
	if (HZInterstitialAd.isAvailable("default")) {
	// The static flag outlives this component, so later scene loads show no further ad unless
	// reset.
	if (adShown==false) {
	adShown = true;
	HZInterstitialAd.show("default");
	}
		
		}

	}


}
