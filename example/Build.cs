// The scene builder's tools: objects, scripts, buttons as a scene file would wire them, and the defaults that Unity's
// serialization gives fields a scene leaves empty (empty strings, arrays and lists; blank placeholder children and assets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Component types that Default turns into a new child object carrying one. It checks them in
    /// this order and takes the first one the field's type derives from, so a RectTransform field
    /// matches the Transform entry.
    /// </summary>
    static readonly Type[] placeholderComponents =
    {
        typeof(Transform), typeof(Image), typeof(Text), typeof(Button), typeof(Slider), typeof(Toggle), typeof(AudioSource),
        typeof(ParticleSystem), typeof(Camera), typeof(Renderer), typeof(TrailRenderer), typeof(Rigidbody), typeof(Collider),
        typeof(Animator), typeof(LayoutElement), typeof(GridLayoutGroup)
    };

    public static GameObject Go(string name, Component parent = null, params Type[] components)
    {
        // A child of a UI object must itself have a RectTransform, so that type is put first. With
        // no parent the object is a root and keeps a plain Transform unless the caller lists one.
        bool ui = parent != null && parent.transform is RectTransform;
        List<Type> types = new List<Type>(components);
        if (ui)
        {
            types.Insert(0, typeof(RectTransform));
        }
        GameObject go = new GameObject(name, types.ToArray());
        if (parent != null)
        {
            // With worldPositionStays false the new object keeps its identity local position,
            // rotation and scale, so it sits at the parent's origin.
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    public static RectTransform Ui(string name, Component parent = null)
    {
        GameObject go = Go(name, parent, typeof(RectTransform));
        return (RectTransform)go.transform;
    }

    // A UI object at the root of a prefab or scene, holding the script.
    public static T UiRoot<T>(string name) where T : Component
    {
        return Go(name, null, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    public static T Add<T>(string name, Component parent = null) where T : Component
    {
        return Go(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Returns the component so the call chains after Add or Ui; Add&lt;Image&gt;("Icon",
    /// panel).At(10, 20) puts Icon 10 right of and 20 above panel's origin.
    /// </summary>
    public static T At<T>(this T component, float x, float y, float z = 0) where T : Component
    {
        component.transform.localPosition = new Vector3(x, y, z);
        return component;
    }

    public static Button Button(string name, Component parent, UnityEngine.Object target, string method, UnityEngine.Object argument = null)
    {
        return Clickable(Go(name, parent), target, method, argument);
    }

    // Makes the object a button (with its image and click sound) that calls target.method(argument) when clicked.
    public static Button Clickable(GameObject go, UnityEngine.Object target, string method, UnityEngine.Object argument = null)
    {
        Button button = go.AddComponent<Button>();
        go.AddComponent<Image>();
        go.AddComponent<ButtonClickSound>().button = button;
        // A null target adds no listener. SelfButton depends on this, because the argument it
        // passes is the button, which exists only after this call.
        if (target != null)
        {
            button.onClick.AddPersistentListener(target, method, argument);
        }
        return button;
    }

    // A button that calls target.method with itself, as the game's handlers that take the source button expect.
    public static Button SelfButton(string name, Component parent, UnityEngine.Object target, string method)
    {
        Button button = Button(name, parent, null, null);
        button.onClick.AddPersistentListener(target, method, button);
        return button;
    }

    // A named UI tween on the object, starting hidden.
    public static UITween Tween(string tweenName, Component target, float autoHideDelay = -1)
    {
        UITween tween = target.gameObject.AddComponent<UITween>();
        tween.tweenName = tweenName;
        tween.autoHideDelay = autoHideDelay;
        // Zero scale hides the object, and Game's Visible check treats it as off screen until the
        // tween shows it.
        target.transform.localScale = Vector3.zero;
        return tween;
    }

    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    public static List<Sprite> Sprites(string prefix, int count)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            sprites.Add(Sprite(prefix + i));
        }
        return sprites;
    }

    // What Unity's serialization gives a scene's scripts for the fields it leaves empty.
    public static GameObject Fill(GameObject root)
    {
        // Inactive objects are included. The array is taken once, here, so the placeholder
        // children made below are not visited.
        foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (script.GetType().Assembly == typeof(MonoBehaviour).Assembly)
            {
                continue;
            }
            // Walks each class from the script's own type up to, but not including, MonoBehaviour.
            // DeclaredOnly makes every level list only its own fields, so none is seen twice.
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields Unity would serialize that are not readonly and are null now.
                    // Value-type fields box to non-null and are never touched, nor are fields the
                    // scene or an initializer already set.
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly && field.GetValue(script) == null)
                    {
                        // A null from Default, as for an interface or a delegate type, leaves the
                        // field null.
                        object value = Default(script, field.Name, field.FieldType);
                        if (value != null)
                        {
                            field.SetValue(script, value);
                        }
                    }
                }
            }
        }
        return root;
    }

    /// <summary>
    /// The checks run in order and the first that fits gives the value; name is the field's name,
    /// given to each placeholder. For example, an AudioSource field named engineSound gets a child
    /// engineSound holding an AudioSource whose clip is an AudioClip also named engineSound.
    /// </summary>
    static object Default(MonoBehaviour script, string name, Type type)
    {
        if (type == typeof(string))
        {
            return string.Empty;
        }
        if (type.IsArray)
        {
            return Array.CreateInstance(type.GetElementType(), 0);
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            // Only List<T> is made empty here; other generic collections fall through to the last
            // check.
            return Activator.CreateInstance(type);
        }
        if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture) || type == typeof(Texture2D))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        if (type == typeof(Material))
        {
            return new Material(name);
        }
        foreach (Type component in placeholderComponents)
        {
            if (component.IsAssignableFrom(type) && !type.IsAbstract)
            {
                // The child goes under the script's object, and it is a UI child if that object is
                // UI. A Transform field adds no component, since every object already has one.
                GameObject child = Go(name, script, type == typeof(Transform) ? new Type[0] : new[] { type });
                if (type == typeof(AudioSource))
                {
                    child.GetComponent<AudioSource>().clip = new AudioClip { name = name };
                }
                return type == typeof(Transform) || type == typeof(RectTransform) ? child.transform : child.GetComponent(type);
            }
        }
        // A plain class Unity would serialize inline, such as a [Serializable] class with a
        // parameterless constructor, gets a fresh instance. Delegates and the base library's own
        // classes are left out, and the new instance's null fields are not filled in turn.
        if (type.IsClass && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly)
        {
            return Activator.CreateInstance(type);
        }
        return null;
    }
}
