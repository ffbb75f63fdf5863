/*
 * Runs actions on Unity's main thread: callers enqueue into the static queue, and LateUpdate
 * drains it every frame.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoOnMainThread : MonoBehaviour
{
	public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

	public void LateUpdate()
	{
		while (ExecuteOnMainThread.Count > 0)
		{
			ExecuteOnMainThread.Dequeue().Invoke();
		}
	}
}
