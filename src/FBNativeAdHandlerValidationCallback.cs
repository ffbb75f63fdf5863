/*
 * Declares a public callback that reports native ad validation as a boolean success flag.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdHandlerValidationCallback(bool success);
}
