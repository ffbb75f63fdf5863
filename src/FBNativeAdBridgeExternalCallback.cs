/*
 * Declares internal native ad callbacks carrying an integer unique ID, one also an error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
}
