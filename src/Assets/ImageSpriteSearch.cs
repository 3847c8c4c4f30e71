/*
 * Editor helper that collects scene components so they can be inspected. Its context-menu commands
 * gather every active Image whose sprite matches a target, or every active tk2dSprite, into public
 * lists shown in the inspector. On Start the object renames itself to its type name and marks
 * itself to survive scene loads, so searches also work after later scenes load.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageSpriteSearch : MonoBehaviour
{
    public string searchName;
    public Sprite searchTargetSprite;
    public List<Image> resultImages = new List<Image>();

    public List<tk2dSprite> result2dSprite = new List<tk2dSprite>();
    // Use this for initialization

    void Start()
    {
        gameObject.name = typeof(ImageSpriteSearch).ToString();
        SetDontDestroyOnLoad();
    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("SearchImage")]
    public void SearchImage()
    {
        // An assigned sprite overrides searchName, so a match is then either that same sprite
        // object or any sprite with its name.
        if (searchTargetSprite != null)
        {
            searchName = searchTargetSprite.name;
        }
        resultImages.Clear();
        List<Image> imageList = GetImageList();
        for (int i = 0; i < imageList.Count; i++)
        {
            if (imageList[i].sprite != null && (imageList[i].sprite == searchTargetSprite || imageList[i].sprite.name == searchName))
            {
                resultImages.Add(imageList[i]);
            }
        }
    }

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so disabled Images are never listed.
    /// </summary>
    public List<Image> GetImageList()
    {
        List<Image> res = new List<Image>();
        res.AddRange(FindObjectsOfType<Image>());
        return res;
    }

    [ContextMenu("SearchTk2dSpriteSprite")]
    public void SearchTk2dSpriteSprite()
    {
        // Unlike SearchImage, nothing is filtered here: every active tk2dSprite is listed.
        result2dSprite.Clear();
        List<tk2dSprite> tk2dList = Get2dSpriteList();
        Debug.Log("Count : " + tk2dList.Count);
        for (int i = 0; i < tk2dList.Count; i++)
        {
            result2dSprite.Add(tk2dList[i]);
        }
    }

    public List<tk2dSprite> Get2dSpriteList()
    {
        List<tk2dSprite> res = new List<tk2dSprite>();
        res.AddRange(FindObjectsOfType<tk2dSprite>());
        return res;
    }

    [ContextMenu("SetDontDestroyOnLoad")]
    public void SetDontDestroyOnLoad()
    {
        DontDestroyOnLoad(gameObject);
    }
}
