/*
 * Mutes the children of an audio-source container at Start and gives every Button under a UI root
 * a click sound. Start fills audioClips with the container's children, stops each AudioSource and
 * turns off playOnAwake, then walks the UI tree. PlayAudioClip plays a child source by name only
 * when the PlayerPrefs key "sound" exists and parses as true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AudioMenager : MonoBehaviour {

    public GameObject UIRoot;
    public GameObject audioSources;

	// Use this for initialization
	void Start()
    {
        if (UIRoot == null)
        {
            UIRoot = GameObject.Find("UiCanvasMainMenu");
        }
        if (audioSources == null)
        {
            audioSources = GameObject.Find("AudioSources");
        }
        audioClips = new List<Transform>();
        // Each direct child of the container is expected to carry an AudioSource, which is stopped
        // below.
        foreach (Transform child in audioSources.transform)
        {
            audioClips.Add(child);
        }
        foreach (Transform child in audioClips)
        {
            AudioSource audioClip = child.GetComponent<AudioSource>();
            audioClip.playOnAwake = false;
            audioClip.Stop();
        }
        SetAudioClipsOnELements(UIRoot);
    }

    List<Transform> audioClips;

    /// <summary>
    /// Depth-first walk over all descendants of root. Every call adds another listener, so walking
    /// the same tree twice makes buttons play the sound twice.
    /// </summary>
    public void SetAudioClipsOnELements(GameObject root)
    {
        if (root != null)
        {
            foreach (Transform child in root.transform)
            {
                if (child.GetComponent<Button>() != null)
                {
                    Button button = child.GetComponent<Button>();
                    button.onClick.AddListener(() =>
                    {
                        PlayAudioClip("Button");
                    });
                }
                SetAudioClipsOnELements(child.gameObject);
            }
        }
    }

    public void PlayAudioClip(string name)
    {
        // With the key missing, nothing plays. bool.Parse throws if the stored string is not
        // "True" or "False" in any letter case.
        if (PlayerPrefs.HasKey("sound"))
        {
            if (bool.Parse(PlayerPrefs.GetString("sound")))
            {
                audioSources.transform.FindChild(name).GetComponent<AudioSource>().Play();
            }
        }
    }
}
