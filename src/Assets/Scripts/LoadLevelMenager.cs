/*
 * Loads scene index 1 asynchronously on start and moves a progress bar toward the load's progress
 * by at most 0.01 per frame so it fills smoothly; smaller gaps snap to the exact value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadLevelMenager : MonoBehaviour
{
    AsyncOperation async;
    public Image progressBar;

    void Start()
    {
        StartCoroutine(LoadALevel(1));
    }

	void LateUpdate () 
	{
        if (async != null && progressBar != null)
        {
            if (async.progress - progressBar.fillAmount != 0)
            {
                if (async.progress - progressBar.fillAmount > 0.01f)
                    progressBar.fillAmount += 0.01f;
                else
                    progressBar.fillAmount = async.progress;
            }
        }
	}

    IEnumerator LoadALevel(string levelName)
    {
        // Waits one frame before the load begins.
        yield return null;
        async = Application.LoadLevelAsync(levelName);
    }

    IEnumerator LoadALevel(int index)
    {
        yield return null;
        async = Application.LoadLevelAsync(index);
    }
}
