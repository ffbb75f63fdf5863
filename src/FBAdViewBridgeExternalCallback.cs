/*
 * Declares internal ad view callbacks that carry an integer unique ID, one also an error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}
