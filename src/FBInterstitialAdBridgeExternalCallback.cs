/*
 * Declares internal interstitial ad callbacks keyed by an integer unique ID, one adding an error
 * string.
 */
using UnityEngine;

namespace AudienceNetwork
{
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
