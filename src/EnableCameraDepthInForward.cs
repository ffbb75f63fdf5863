/*
 * At Start, turns on the attached camera's depth texture, unless a depth texture mode is already
 * set.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
	void Start () {
		Set();
	}

	void Set()
	{
		if(GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
			GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
	}
}
