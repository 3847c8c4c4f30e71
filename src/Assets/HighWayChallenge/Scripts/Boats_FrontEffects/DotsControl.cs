/*
 * Shows a row of page indicator dots tied to a PageSelect. At start, dots past the page count are
 * hidden by deactivating their parent objects, and the current page's dot is lit. Each frame, if
 * the page differs from the last lit index, the old dot is darkened and the new one lit. An editor
 * context-menu action collects the layout elements and dot images in hierarchy order and renames
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DotsControl : MonoBehaviour
{
    public PageSelect pageSelect;
    public List<LayoutElement> dotLayoutElements = new List<LayoutElement>();
    public List<Image> dots = new List<Image>();
    public Sprite lightDotSprite;
    public Sprite darkDotSprite;
    /// <summary>
    /// Index of the dot currently lit; Update compares it with the page so sprites change only when
    /// the page moves.
    /// </summary>
    public int oldIndex;

	// Use this for initialization
	void Start ()
    {
        for (int i = 0; i < dots.Count; i++)
        {
            // With 3 pages and 5 dots, dots 3 and 4 have their parents turned off.
            if (i >= pageSelect.maxPage)
            {
                dots[i].rectTransform.parent.gameObject.SetActive(false);
            }
        }
        InitDots(pageSelect.nowPage);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (oldIndex != pageSelect.nowPage)
        {
            FreshLightDots(pageSelect.nowPage);
        }
	}

    public void FreshLightDots(int targetIndex)
    {
        // Both indices wrap by the dot count, so with 4 dots page 5 lights dot 1. An empty dots
        // list would make this modulo throw.
        dots[oldIndex % dots.Count].sprite = darkDotSprite;
        dots[targetIndex % dots.Count].sprite = lightDotSprite;

        oldIndex = targetIndex;
    }

    public void InitDots(int targetIndex)
    {
        for (int i = 0; i < dots.Count; i++)
        {
            // A targetIndex outside the list leaves every dot dark while oldIndex still records
            // it.
            if (i != targetIndex)
            {
                dots[i].sprite = darkDotSprite;
            }
            else
            {
                dots[i].sprite = lightDotSprite;
            }
            // Each call appends another index to the existing name, so repeated calls keep growing
            // it.
            dots[i].name = dots[i].name + " " + i;
        }
        oldIndex = targetIndex;
    }

    [ContextMenu("GetDotImages")]
    public void GetDotImages()
    {
        dotLayoutElements.Clear();
        dotLayoutElements.AddRange(gameObject.GetComponentsInChildren<LayoutElement>());
        // Sorting by sibling index makes list order follow the children's order under their
        // parent, whatever order GetComponentsInChildren returned.
        dotLayoutElements.Sort((a, b) => { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); });
        for (int i = 0; i < dotLayoutElements.Count; i++)
        {
            dotLayoutElements[i].name = "Element" + (i + 1);
        }

        dots.Clear();
        dots.AddRange(gameObject.GetComponentsInChildren<Image>());
        // Images are ordered by their parent's sibling index, so each image takes the slot of the
        // element that holds it.
        dots.Sort((a, b) => { return a.transform.parent.GetSiblingIndex() - b.transform.parent.GetSiblingIndex(); });
        for (int i = 0; i < dots.Count; i++)
        {
            dots[i].name = "Dot" + (i + 1);
        }
    }
}
