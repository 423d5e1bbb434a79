/*
 * Editor-created asset holding one app's identity and in-app purchase settings. AdBundleLoader
 * compares appNameID against bundle units to skip this app's own ads.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewAppDefinition.asset", menuName = "Create App Definition")]
public class AppDefinition : ScriptableObject
{
    [Header(" --- App Info --- ")]
    public string appNameID;
    public string appNameString;
    public string appID;
    public bool isFullVersion = false;

    [Space(20)]
    [Header(" --- In-App Info --- ")]
    public string fullVersionProtectionKey;
    public float inAppPriceUSD;
    public string inAppId;
}
