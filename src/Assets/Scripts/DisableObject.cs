/*
 * LoadScroll looks up the ModelMenager on a fixed scene path and refreshes its scroll holder.
 * Start resets blockAnimation to false.
 */
using UnityEngine;
using UnityEngine.UI;


public class DisableObject : MonoBehaviour 
{
    public bool blockAnimation;

    // Use this for initialization
    void Start () 
    {
        blockAnimation = false;
    }

    public void LoadScroll()
    {
        // The FindChild chain needs every object on the path to exist. The null check covers only
        // a missing ModelMenager component.
        ModelMenager modelMenager = GameObject.Find("ShoeStandScene").transform.FindChild("HolderCamera").FindChild("SceneCamera").GetComponent<ModelMenager>();
        if (modelMenager != null)
        {
            modelMenager.RefreshScrollHolder();
        }
    }

    public void EnableAnimation()
    {
    }

    public void BlockAnimation()
    {
    }
}
