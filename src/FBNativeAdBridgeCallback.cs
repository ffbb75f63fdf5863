/*
 * Declares public native ad callbacks: one takes no arguments, one receives an error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();

    public delegate void FBNativeAdBridgeErrorCallback(string error);
}
