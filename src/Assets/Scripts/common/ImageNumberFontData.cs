/*
 * Maps a text to sprites by finding each character's position in characters and taking the sprite
 * at that position, so "1x2" gives two sprites, those for 1 and 2.
 */
using UnityEngine;
using System.Collections.Generic;

// The sprites of a number font: sprites[i] draws characters[i].
public class ImageNumberFontData : MonoBehaviour
{
    public string characters = "0123456789$.";
    public List<Sprite> sprites = new List<Sprite>();

    public Sprite[] GetSourceSprite(string text)
    {
        List<Sprite> result = new List<Sprite>();
        foreach (char character in text)
        {
            int index = characters.IndexOf(character);
            // A character that is listed but has no sprite yet, such as "." with only eleven
            // sprites set, is skipped just like an unlisted one.
            if (index >= 0 && index < sprites.Count)
            {
                result.Add(sprites[index]);
            }
        }
        return result.ToArray();
    }
}
