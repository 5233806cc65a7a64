// A plain stand-in for the analytics and banner-ad plug-ins on the shop object, which receive
// gunselection's messages; each prints what it received.
using UnityEngine;

public class AnalyticsBanner : MonoBehaviour
{
	void ChangeScreen() => Debug.Log("analytics: ChangeScreen");
	void ButtonPressed(string button) => Debug.Log("analytics: ButtonPressed " + button);
	void HideBanner() => Debug.Log("banner: HideBanner");
}
