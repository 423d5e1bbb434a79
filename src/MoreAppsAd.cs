/*
 * Ad tile for another app. A tap posts a TapOnMoreAppsAd analytics event carrying this ad's Id,
 * then opens AppLink only from inside the parental gate's callback. Id and AppLink are hidden in
 * the Inspector.
 */
using UnityEngine;

public class MoreAppsAd : MonoBehaviour {

    public UnityEngine.UI.Image icon;
    public GameObject newBadge;
    public UnityEngine.UI.Text title;
    public UnityEngine.UI.Text subtitle;

    [HideInInspector]
    public string AppLink;
	[HideInInspector]
	public string Id;

	public void OnTap () {
        ZenraNia.Singleton<GameManager>.instance.analyticsKit.Post("TapOnMoreAppsAd",
														new System.Collections.Generic.Dictionary<string, object>
														{
															{"SelectedAd", Id }
														});
        ZenraNia.Singleton<UIController>.instance.parentalGate.Show("TapOnMoreAppsAd", () => {
			Application.OpenURL(AppLink);
		});
    }

}
