// The player's part: starts the game as Unity would, runs frames of 1/60 s and carries out the typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// One frame is 1/60 s ≈ 0.0167 s.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// The scene that was last announced and given its extra opening frame.
    /// </summary>
    static string shownScene = string.Empty;

    // Registers the scenes and prefabs and opens the boot scene, which opens the cover.
    public static void Start()
    {
        Prefabs.Register();
        Scenes.Register();
        Application.LoadLevel("boot");
        Frames(3);
    }

    // Runs frames; a scene that opens gets its first frame (its Start) at once, as the player shows it before any input.
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.RunFrame(FrameTime);
            // A changed scene name after a frame means a scene opened during it. Its extra frame
            // is not counted in count.
            if (Application.loadedLevelName != shownScene)
            {
                shownScene = Application.loadedLevelName;
                Console.WriteLine("[scene " + shownScene + "]");
                Player.RunFrame(FrameTime);
            }
        }
    }

    // The object of that name in the loaded scene (and the objects kept between scenes): an active one first.
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (Transform root in Roots())
        {
            foreach (Transform candidate in root.GetComponentsInChildren<Transform>(true))
            {
                if (candidate.name == name)
                {
                    if (candidate.gameObject.activeInHierarchy)
                    {
                        return candidate.gameObject;
                    }
                    // The first inactive match is kept only as a fallback if no active one turns
                    // up.
                    found = found ?? candidate.gameObject;
                }
            }
        }
        return found;
    }

    public static List<Transform> Roots()
    {
        // The distinct roots of every transform, including objects kept between scenes.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.root).Distinct().ToList();
    }

    static bool Visible(GameObject go)
    {
        Vector3 scale = go.transform.lossyScale;
        // An inactive object, or one with zero world x or y scale (a tween starting hidden),
        // counts as off screen.
        return go.activeInHierarchy && scale.x != 0 && scale.y != 0;
    }

    // Runs one command line; returns false on quit.
    public static bool Run(string line)
    {
        // A null separator array splits on any whitespace.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped and keep the run going.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        string command = words[0];
        string argument = words.Length > 1 ? words[1] : null;
        try
        {
            switch (command)
            {
                case "wait":
                    // Seconds become whole frames: "wait 0.5" runs 0.5 / (1/60) = 30 frames. A
                    // missing number throws ArgumentNullException, reported as unreadable.
                    Frames(Mathf.RoundToInt(float.Parse(argument, CultureInfo.InvariantCulture) / FrameTime));
                    break;
                case "press":
                case "release":
                    Key(argument, command == "press");
                    break;
                case "click":
                    Click(argument);
                    break;
                case "drag":
                    // "drag" needs a name plus dx and dy. Missing words throw
                    // IndexOutOfRangeException, reported as unreadable.
                    Drag(argument, float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
                    break;
                case "menu":
                    // Menu item names may contain spaces, so the remaining words are joined back
                    // with single spaces.
                    Menu(argument, string.Join(" ", words.Skip(2)));
                    break;
                case "type":
                    Type(argument, string.Join(" ", words.Skip(2)));
                    break;
                case "load":
                    Load(argument);
                    break;
                case "show":
                    Console.Write(argument == null ? Show.Screen() : Show.Object(Find(argument), argument));
                    break;
                case "quit":
                    Application.Quit();
                    return false;
                default:
                    Console.WriteLine("unknown command " + command + " (wait, press, release, click, drag, menu, type, load, show, quit)");
                    break;
            }
        }
        catch (CommandException e)
        {
            Console.WriteLine(e.Message);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentNullException)
        {
            Console.WriteLine("cannot read: " + line);
        }
        return true;
    }

    class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }

    static GameObject Target(string name)
    {
        GameObject go = name == null ? null : Find(name);
        if (go == null)
        {
            throw new CommandException("no object named " + name);
        }
        return go;
    }

    // Opens a scene as the editor's play button does: the running game stops (and saves) and starts again in that scene.
    public static void Load(string scene)
    {
        // Quitting first lets the running game stop and save before the new scene loads.
        Application.Quit();
        Application.LoadLevel(scene);
        Frames(2);
    }

    // A key by its KeyCode name, or a touch held on an object's pointer handlers.
    static void Key(string name, bool down)
    {
        KeyCode key;
        // Enum.TryParse also accepts numbers, so a purely numeric name is treated as an object
        // name, not a KeyCode.
        if (Enum.TryParse(name, out key) && !int.TryParse(name, out _))
        {
            Player.Key(key, down);
        }
        else
        {
            GameObject go = Target(name);
            if (!Visible(go))
            {
                throw new CommandException(name + " is not on screen");
            }
            if (down)
            {
                Send<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData { position = ScreenPoint(go) }));
            }
            else
            {
                Send<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData { position = ScreenPoint(go) }));
            }
        }
        Frames(1);
    }

    static void Click(string name)
    {
        GameObject go = Target(name);
        Button button = go.GetComponent<Button>();
        // A Toggle is clicked only when the object has no Button. The disabled check below applies
        // to Buttons only.
        IPointerClickHandler clickable = (IPointerClickHandler)button ?? go.GetComponent<Toggle>();
        if (clickable == null)
        {
            throw new CommandException(name + " is not a button");
        }
        if (!Visible(go))
        {
            throw new CommandException(name + " is not on screen");
        }
        if (button != null && (!button.enabled || !button.interactable))
        {
            throw new CommandException(name + " is disabled");
        }
        // As the event system does, the tap goes to the topmost target: a child button on screen covers its parent.
        foreach (Button cover in go.GetComponentsInChildren<Button>())
        {
            if (cover.gameObject != go && Visible(cover.gameObject))
            {
                throw new CommandException(name + " is covered by " + cover.name);
            }
        }
        // An open dialog's full-screen backdrop covers every button outside the dialog: the tap lands on the backdrop.
        foreach (Dialog dialog in UnityEngine.Object.FindObjectsOfType<Dialog>())
        {
            // A button inside that same dialog is not redirected.
            if (Visible(dialog.backdropButton.gameObject) && go.GetComponentInParent<Dialog>() != dialog)
            {
                Console.WriteLine(name + " is covered by " + dialog.backdropButton.name);
                go = dialog.backdropButton.gameObject;
                clickable = dialog.backdropButton;
            }
        }
        clickable.OnPointerClick(new PointerEventData { position = ScreenPoint(go) });
        Frames(1);
    }

    // Text typed into an input field on screen, in place of what it held.
    static void Type(string name, string text)
    {
        GameObject go = Target(name);
        InputField field = go.GetComponent<InputField>();
        if (field == null)
        {
            throw new CommandException(name + " is not an input field");
        }
        if (!Visible(go))
        {
            throw new CommandException(name + " is not on screen");
        }
        field.text = text;
        Frames(1);
    }

    // A finger put down on the object, moved by dx, dy over a few frames and lifted: pointer events to its handlers
    // (the first object up the hierarchy that has them, as the event system does) and a touch in Input.
    static void Drag(string name, float dx, float dy)
    {
        const int steps = 5;
        GameObject go = Target(name);
        if (!Visible(go))
        {
            throw new CommandException(name + " is not on screen");
        }
        Vector2 position = ScreenPoint(go);
        // The move is split evenly: "drag x 100 0" moves 20 units on each of 5 frames.
        Vector2 delta = new Vector2(dx, dy) / steps;
        Send<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData { position = position }));
        Player.Touch(0, position, TouchPhase.Began);
        Frames(1);
        for (int i = 0; i < steps; i++)
        {
            position += delta;
            Send<IDragHandler>(go, h => h.OnDrag(new PointerEventData { position = position, delta = delta, dragging = true }));
            Player.Touch(0, position, TouchPhase.Moved);
            Frames(1);
        }
        // End-drag and pointer-up are sent together before the touch ends, all on the last frame.
        Send<IEndDragHandler>(go, h => h.OnEndDrag(new PointerEventData { position = position, delta = delta }));
        Send<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData { position = position }));
        Player.Touch(0, position, TouchPhase.Ended);
        Frames(1);
    }

    // Screen point of an object, seen by a camera at its root's origin looking along +z (the UI camera of the scenes).
    static Vector2 ScreenPoint(GameObject go)
    {
        Vector3 p = go.transform.position - go.transform.root.position;
        // The root's origin maps to the screen centre: an object at the origin lands at (width/2,
        // height/2).
        return new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f);
    }

    static void Send<T>(GameObject go, Action<T> call) where T : class
    {
        // Stops at the first object up the chain that has any handler and calls all of its
        // handlers. If none has one, nothing is sent.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] handlers = t.GetComponents<T>();
            if (handlers.Length > 0)
            {
                foreach (T handler in handlers)
                {
                    call(handler);
                }
                return;
            }
        }
    }

    // Runs a [ContextMenu] command of a script on the object, as the editor's context menu does.
    static void Menu(string name, string item)
    {
        GameObject go = Target(name);
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (ContextMenu menu in method.GetCustomAttributes<ContextMenu>())
                {
                    // Only parameterless methods match; the first match found runs.
                    if (menu.menuItem == item && method.GetParameters().Length == 0)
                    {
                        try
                        {
                            method.Invoke(script, null);
                        }
                        catch (TargetInvocationException e)
                        {
                            // An exception inside the command is logged, and its frame still runs.
                            Debug.LogException(e.InnerException);
                        }
                        Frames(1);
                        return;
                    }
                }
            }
        }
        throw new CommandException("no [ContextMenu] " + item + " on " + name);
    }
}
