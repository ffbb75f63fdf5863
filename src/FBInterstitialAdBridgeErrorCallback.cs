/*
 * Declares a public interstitial ad callback that receives an error message string.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}
