/*
 * Lazily loads save thumbnails in a scrolling list, with the same component placed on the
 * ScrollRect and on each item. On the ScrollRect, every scroll change and every enable runs
 * ChangedPosition, which sets each active item's loadImage flag by whether it lies in or near the
 * visible window. On an item, LateUpdate watches that flag: on, it shows a spinning loading image
 * and starts LoadImage with the number after the first underscore in the object's name; off, it
 * stops that coroutine and hides the thumbnail.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.IO;
using System.Collections.Generic;

public class LazyLoadMenuLoad : MonoBehaviour
{
    /// <summary>
    /// Set by the parent ScrollRect's ChangedPosition; true while this item lies in or near the
    /// visible area.
    /// </summary>
    bool loadImage;
    /// <summary>
    /// True once a load has started for the current visible period, so LateUpdate starts only one
    /// coroutine.
    /// </summary>
    bool imageLoading;
    Texture2D texture;
    GameObject loadingObj, imageObj;

    void Start()
    {
        loadImage = false;
        imageLoading = false;
    }

    void Awake()
    {
        // Only the list object has a ScrollRect; items instead cache their Loading and Image
        // children.
        if (transform.GetComponent<ScrollRect>() != null)
            transform.GetComponent<ScrollRect>().onValueChanged.AddListener((a) => { ChangedPosition(); });
        else
        {
            loadingObj = transform.FindChild("Panel").FindChild("Panel1").FindChild("ScreenShot").FindChild("Loading").gameObject;
            imageObj = transform.FindChild("Panel").FindChild("Panel1").FindChild("ScreenShot").FindChild("Image").gameObject;
        }
    }

    void OnEnable()
    {
        if (transform.GetComponent<ScrollRect>() != null)
        {
            Debug.Log("OnEnable");
            // Deferred to the end of the frame so ChangedPosition reads up-to-date rect sizes.
            StartCoroutine(RefreshScroll());
        }
    }

    IEnumerator RefreshScroll()
    {
        yield return new WaitForEndOfFrame();
        ChangedPosition();
    }

    void LateUpdate()
    {
        if (imageObj != null && loadingObj != null)
        {
            if (loadImage && !imageLoading)
            {
                loadingObj.GetComponent<Image>().enabled = true;

                loadingObj.GetComponent<Animation>().Play("Loading0-360");
                imageLoading = true;
                // Started by name so the StopCoroutine("LoadImage") below can cancel it; a name
                // like "Item_7" gives id 7.
                StartCoroutine("LoadImage", int.Parse(transform.name.Split('_')[1]));
            }

            if (!loadImage)
            {
                StopCoroutine("LoadImage");
                imageLoading = false;
                imageObj.GetComponent<Image>().enabled = false;

                // Thumbnails with id 0 or less come from Resources rather than disk and are not
                // destroyed here.
                if (texture != null && int.Parse(transform.name.Split('_')[1]) > 0)
                    Destroy(texture);
            }
        }
    }

    IEnumerator LoadImage(int id)
    {
        SaveItem saveItem = null;
        foreach (SaveItem s in GlobalVariables.listSaveItem)
        {
            if (s.indexName == id)
            {
                saveItem = s;
                break;
            }
        }

        string path = Path.Combine(Parser.GetDataPath(), "SAVED_DESIGNS/thumbnails");
        if (saveItem != null)
        {
            path = Path.Combine(path, saveItem.userName + "_" + saveItem.indexName + ".png");
            path = "file:///" + path;

            // Ids above zero are read as PNG files from the thumbnails folder on disk; others are
            // bundled under Resources.
            if (saveItem.indexName > 0)
            {
                WWW www = new WWW(path);
                yield return www;

                if (www.error != null)
                {
                    Debug.Log("--------------------------- " + www.error);
                    www.Dispose();
                    yield break;
                }

                // Filled by LoadImageIntoTexture with the downloaded image.
                texture = new Texture2D(256, 256);
                www.LoadImageIntoTexture(texture);
                www.Dispose();
            }
            else
                texture = (Texture2D)Resources.Load("XML/SAVED_DESIGNS/thumbnails/" + saveItem.userName + "_" + saveItem.indexName);


            if (texture != null)
            {
                Sprite sprite = new Sprite();
                // Uses a square of side texture.height from the bottom-left corner, with the pivot
                // there too.
                sprite = Sprite.Create(texture, new Rect(0, 0, texture.height, texture.height), new Vector2(0, 0));

                loadingObj.GetComponent<Animation>().Stop("Loading0-360");
                loadingObj.GetComponent<Image>().enabled = false;
                imageObj.GetComponent<Image>().enabled = true;

                imageObj.GetComponent<Image>().sprite = sprite;
            }
        }
    }

    public void ChangedPosition()
    {
        int nrItem = 0;

        // Counts active items only, since inactive ones take no part in the height split below.
        foreach (Transform child in transform.GetComponent<ScrollRect>().transform.GetChild(0).transform)
            if (child.gameObject.activeSelf)
                nrItem++;

        // A container is a RectTransform
        ScrollRect sr = transform.GetComponent<ScrollRect>();
        RectTransform container = sr.transform as RectTransform;

        float offsetPos = 0;
        // Normalized position? Need to translate it to real coordinates by multiplying with the current height
        if (sr.verticalNormalizedPosition > 0.001f)
            offsetPos = (sr.content.rect.height - container.rect.height) * sr.verticalNormalizedPosition;

        //Size of container
        float startC = offsetPos;
        float endC = offsetPos + container.rect.height;

        //Size of each Child
        float img_size = sr.content.rect.height / nrItem;

        float startPoz = 0;
        float endPoz = img_size;

        List<Transform> list_objs = new List<Transform>();

        foreach (Transform child in transform.GetComponent<ScrollRect>().transform.GetChild(0).transform)
            list_objs.Add(child);

        // Reversed so positions count up from the content's bottom, matching the offset above.
        list_objs.Reverse();

        foreach (Transform child in list_objs)
            if (child.gameObject.activeSelf)
            {
                startPoz += img_size;
                endPoz += img_size;

                // An item is unloaded only when it lies wholly past either edge plus a one-item
                // margin. With the numbers above, the k-th item from the bottom spans k*100 to
                // (k+1)*100, so items 4 to 7 load.
                if ((startPoz > endC + img_size && endPoz > endC + img_size) || (startPoz < startC + img_size && endPoz < startC + img_size))
                    child.GetComponent<LazyLoadMenuLoad>().loadImage = false;
                else
                    child.GetComponent<LazyLoadMenuLoad>().loadImage = true;
            }
    }
}
