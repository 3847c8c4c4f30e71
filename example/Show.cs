// What `show` prints: the objects with their active state, texts, images and buttons, and the public fields of scripts;
// for one object, also the local position and turn of it and its children.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Show
{
    // Everything on screen: the active objects that are not scaled away, without their fields.
    public static string Screen()
    {
        // The listing starts with the loaded scene's name, and each root is then walked at depth
        // 1, showing visible objects only and no fields.
        StringBuilder text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        foreach (Transform root in Game.Roots())
        {
            Tree(text, root, 1, false, true);
        }
        return text.ToString();
    }

    public static string Object(GameObject go, string name)
    {
        // Fields are listed only for this object, since its children are walked with fields off;
        // hidden and inactive children still appear.
        if (go == null)
        {
            return "no object named " + name + "\n";
        }
        StringBuilder text = new StringBuilder();
        Tree(text, go.transform, 0, true, false);
        return text.ToString();
    }

    static void Tree(StringBuilder text, Transform t, int depth, bool fields, bool visibleOnly)
    {
        // In screen mode an inactive object, or one scaled to zero on x or y, is dropped with its
        // whole subtree, because the return comes before the children are walked.
        if (visibleOnly && (!t.gameObject.activeSelf || t.localScale.x == 0 || t.localScale.y == 0))
        {
            return;
        }
        string indent = new string(' ', depth * 2);
        text.Append(indent).Append(t.name);
        // These marks only show in full mode: there an inactive object is marked inactive, and an
        // active one scaled exactly to zero is marked hidden.
        if (!t.gameObject.activeSelf)
        {
            text.Append(" (inactive)");
        }
        else if (t.localScale == Vector3.zero)
        {
            text.Append(" (hidden)");
        }
        if (!visibleOnly)
        {
            text.Append(" at ").Append(t.localPosition);
            if (t.localEulerAngles != Vector3.zero)
            {
                text.Append(" turned ").Append(t.localEulerAngles);
            }
        }
        foreach (Component c in t.GetComponents<Component>())
        {
            // In screen mode a MonoBehaviour whose type comes from outside MonoBehaviour's own
            // assembly is not described; every other component goes through Describe, which
            // returns null for what is left out.
            string shown = visibleOnly && c is MonoBehaviour && c.GetType().Assembly != typeof(MonoBehaviour).Assembly ? null : Describe(c);
            if (shown != null)
            {
                text.Append("  ").Append(shown);
            }
        }
        text.Append('\n');
        if (fields)
        {
            // Public fields are dumped for scripts from outside MonoBehaviour's assembly, indented
            // one level under the object's line.
            foreach (MonoBehaviour script in t.GetComponents<MonoBehaviour>())
            {
                if (script.GetType().Assembly != typeof(MonoBehaviour).Assembly)
                {
                    Fields(text, script, indent + "  ");
                }
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Tree(text, t.GetChild(i), depth + 1, false, visibleOnly);
        }
    }

    static string Describe(Component c)
    {
        // The checks run in order, so the named types are caught before the last branch, which
        // prints any other outside script as <Name> or <Name off>; null means nothing is printed.
        if (c is Text)
        {
            return "text \"" + ((Text)c).text + "\"" + Colour(((Text)c).color);
        }
        if (c is InputField)
        {
            return "input \"" + ((InputField)c).text + "\"";
        }
        if (c is Image)
        {
            Image image = (Image)c;
            // A white image with no sprite and full fill prints nothing, even when disabled; one
            // with sprite Dot and fill 0.5 prints "image Dot fill 0.5".
            string shown = (image.sprite ? " " + image.sprite.name : "") + (image.fillAmount < 1 ? " fill " + Value(image.fillAmount) : "") + Colour(image.color);
            return shown.Length == 0 ? null : "image" + shown + (image.enabled ? "" : " (off)");
        }
        if (c is Button)
        {
            return ((Button)c).enabled ? "[button]" : "[button disabled]";
        }
        if (c is AudioSource)
        {
            // Sound and particles are shown only while playing, and renderers only when switched
            // off.
            return ((AudioSource)c).isPlaying ? (((AudioSource)c).mute ? "[playing, muted]" : "[playing]") : null;
        }
        if (c is Camera)
        {
            return ((Camera)c).enabled ? "[camera]" : "[camera off]";
        }
        if (c is ParticleSystem)
        {
            return ((ParticleSystem)c).isPlaying ? "[playing]" : null;
        }
        if (c is Renderer)
        {
            return ((Renderer)c).enabled ? null : "[renderer off]";
        }
        if (c is ImageNumberFont)
        {
            return "digits \"" + ((ImageNumberFont)c).text + "\"";
        }
        if (c is MonoBehaviour && c.GetType().Assembly != typeof(MonoBehaviour).Assembly)
        {
            return "<" + c.GetType().Name + (((MonoBehaviour)c).enabled ? "" : " off") + ">";
        }
        return null;
    }

    static string Colour(Color color)
    {
        // White is the default and is left out; red gives " colour (1, 0, 0, 1)".
        return color == Color.white ? "" : " colour " + Value(color);
    }

    static void Fields(StringBuilder text, MonoBehaviour script, string indent)
    {
        text.Append(indent).Append(script.GetType().Name).Append(":\n");
        // Only public instance fields are listed, each on its own line two spaces under the
        // script's name.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            text.Append(indent).Append("  ").Append(field.Name).Append(" = ").Append(Value(field.GetValue(script))).Append('\n');
        }
    }

    public static string Value(object value)
    {
        // A destroyed Unity object compares false through Unity's bool conversion, so it prints as
        // null as well.
        if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
        {
            return "null";
        }
        if (value is UnityEngine.Object)
        {
            return ((UnityEngine.Object)value).name;
        }
        if (value is string)
        {
            return "\"" + value + "\"";
        }
        if (value is float)
        {
            // Up to two decimals in invariant culture: 0.333 prints as 0.33 and 2.0 as 2.
            return ((float)value).ToString("0.##", CultureInfo.InvariantCulture);
        }
        if (value is Color)
        {
            Color c = (Color)value;
            return "(" + Value(c.r) + ", " + Value(c.g) + ", " + Value(c.b) + ", " + Value(c.a) + ")";
        }
        // Strings are handled above, so they are never listed character by character.
        IEnumerable items = value as IEnumerable;
        if (items != null && !(value is Delegate))
        {
            StringBuilder list = new StringBuilder("[");
            int count = 0;
            foreach (object item in items)
            {
                if (count++ > 0)
                {
                    list.Append(", ");
                }
                // A comma goes before every item after the first; at the 13th item "..." is
                // written instead and the loop stops, so 20 items print the first 12 followed by
                // ", ...]".
                if (count > 12)
                {
                    list.Append("...");
                    break;
                }
                list.Append(Value(item));
            }
            return list.Append("]").ToString();
        }
        // A plain serializable class (a track section, a camera view, a record) by its public fields.
        Type type = value.GetType();
        if (type.IsClass && type.IsSerializable)
        {
            return "{" + string.Join(", ", type.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " = " + Value(f.GetValue(value)))) + "}";
        }
        // Anything else, such as an int or a struct like Vector3, is printed by Convert.ToString
        // in invariant culture.
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
