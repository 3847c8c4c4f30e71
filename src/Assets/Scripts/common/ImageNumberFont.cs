/*
 * Draws a string as a row of child images: SetText asks the font data for one sprite per known
 * character, grows a reusable pool of images until it is long enough, then shows and fills the
 * first ones and hides the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// Shows a text such as a coin count in sprite digits, one image per character.
public class ImageNumberFont : MonoBehaviour
{
    public ImageNumberFontData fontData;
    public List<Image> characterImages = new List<Image>();
    public string text;

    public void SetText(string value)
    {
        text = value;
        Sprite[] sprites = fontData.GetSourceSprite(value);
        // Images are only ever added, never destroyed, so setting "120" and then "5" leaves three
        // images with only the first shown.
        while (characterImages.Count < sprites.Length)
        {
            Image characterImage = new GameObject("Character" + characterImages.Count, typeof(RectTransform)).AddComponent<Image>();
            characterImage.transform.SetParent(transform, false);
            characterImages.Add(characterImage);
        }
        for (int i = 0; i < characterImages.Count; i++)
        {
            characterImages[i].gameObject.SetActive(i < sprites.Length);
            if (i < sprites.Length)
            {
                characterImages[i].sprite = sprites[i];
            }
        }
    }
}
