/*
 * Declares a public interstitial ad callback that takes no arguments and returns nothing.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();
}
