/*
 * Holds an Inspector-set array of MoreAppsUnit entries and has no behavior of its own.
 */
using UnityEngine;

public class MoreAppsAssetBundle : MonoBehaviour {
    public MoreAppsUnit[] moreAppsUnits;
}
