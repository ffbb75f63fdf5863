/*
 * Declares public ad view callbacks: one takes no arguments, one takes an error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();

    public delegate void FBAdViewBridgeErrorCallback(string error);
}
