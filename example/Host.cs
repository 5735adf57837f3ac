/*
 * Builds the scene once, then turns each line of standard input into frames of PlayerLoop. press,
 * hold and wait run frames with keys down. touch and leave hand the player and a named object to
 * PlayerLoop, then run one frame. click runs one frame that may invoke a button, and look prints
 * the time, cursor and active hierarchy. Every argument is checked before PlayerLoop is called,
 * and the ArgumentException a bad one raises becomes one printed line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scene, runs the frames, 60 a second, and reads the player's commands
/// from standard input, one a line.
/// </summary>
public static class Host
{
    /// <summary>
    /// Start has to come first, since every command looks objects up in the built scene; the loop
    /// ends when standard input closes and ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Builds the scene and runs its first frame.
    /// </summary>
    public static void Start()
    {
        Scene.Build();
        Frames(1, new KeyCode[0]);
    }

    /// <summary>
    /// A mistaken command, key, number or name gets one line and runs no frame.
    /// </summary>
    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so "  hold  2  W" reads as hold, 2, W. A blank line
        // gives no words at all, which FirstOrDefault turns into the null case that does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] rest = words.Skip(1).ToArray();
        // Only ArgumentException is caught. The helpers throw it while a call's arguments are
        // still being evaluated, so a bad key, number or name stops the command before PlayerLoop
        // is reached.
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "press":
                    Frames(1, Keys(rest));
                    break;
                case "hold":
                    // For hold 0.5 W A, Seconds gives 30 frames, and both keys go down on the
                    // first and stay held through all 30.
                    Frames(Seconds(rest.FirstOrDefault()), Keys(rest.Skip(1)));
                    break;
                case "wait":
                    Frames(Seconds(rest.FirstOrDefault()), new KeyCode[0]);
                    break;
                case "touch":
                    // The words after the command are joined again with single spaces, so a name
                    // containing a space can be given.
                    PlayerLoop.Touch(GameObject.Find("Player"), Named(string.Join(" ", rest)));
                    Frames(1, new KeyCode[0]);
                    break;
                case "leave":
                    PlayerLoop.Leave(GameObject.Find("Player"), Named(string.Join(" ", rest)));
                    Frames(1, new KeyCode[0]);
                    break;
                case "click":
                    Click(Named(rest.FirstOrDefault() ?? ""), rest.Skip(1).Select(Number).ToArray());
                    break;
                case "look":
                    Look();
                    break;
                default:
                    throw new ArgumentException("unknown command: " + words[0]);
            }
        }
        catch (ArgumentException ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    /// <summary>
    /// The keys go down on the first frame and are held on every frame.
    /// </summary>
    private static void Frames(int count, KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            // A count of zero runs no frame at all; a hold or wait of under about 1/120 of a
            // second rounds to that.
            PlayerLoop.Frame(i == 0 ? keys : new KeyCode[0], keys);
        }
    }

    private static KeyCode[] Keys(IEnumerable<string> names)
    {
        // TryParse is case-sensitive and also accepts a plain number; IsDefined then rejects a
        // number that names no KeyCode. So "W" passes and "w" fails.
        return names.Select(x => Enum.TryParse(x, out KeyCode key) && Enum.IsDefined(key) ? key : throw new ArgumentException("unknown key: " + x)).ToArray();
    }

    private static float Number(string text)
    {
        // Only "." is a decimal point, whatever the machine's culture. Negatives fail, and so does
        // NaN, since its comparison with 0 is false.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) && number >= 0 ? number : throw new ArgumentException("not a number: " + text);
    }

    private static int Seconds(string text)
    {
        // 1.5 seconds gives 90 frames; 0.01 seconds gives 0.6, which rounds to 1.
        return (int)Math.Round(Number(text ?? "") * 60);
    }

    private static GameObject Named(string name)
    {
        // GameObject.Find skips inactive objects, so the name of a hidden panel or of a prefab
        // counts as unknown.
        return GameObject.Find(name) ?? throw new ArgumentException("unknown name: " + name);
    }

    /// <summary>
    /// A left click at X Y, or at the button's centre, handled as Update begins; it reaches the
    /// button only through an EventSystem and past the button's raycast filter.
    /// </summary>
    private static void Click(GameObject obj, float[] point)
    {
        Button button = obj.GetComponent<Button>() ?? throw new ArgumentException("not a button: " + obj.name);
        if (point.Length != 0 && point.Length != 2)
        {
            throw new ArgumentException("a click takes a button's name, then X and Y or nothing");
        }
        // Without X and Y, the button's world x and y serve as the point. The InventoryButton, at
        // local (100, 50, 0) under a Canvas at the origin, is clicked at (100, 50).
        Vector2 screenPoint = point.Length == 2 ? new Vector2(point[0], point[1]) : new Vector2(obj.transform.position.x, obj.transform.position.y);
        // The EventSystem and the filter are checked inside the callback, during the frame, not
        // when the command is read, so an EventSystem added in an earlier frame is found.
        PlayerLoop.Frame(new KeyCode[0], new KeyCode[0], () =>
        {
            ICanvasRaycastFilter filter = obj.GetComponent<ICanvasRaycastFilter>();
            if (!UnityEngine.Object.FindObjectOfType<EventSystem>())
            {
                Console.WriteLine("the click reaches nothing: the scene has no EventSystem");
            }
            else if (filter != null && !filter.IsRaycastLocationValid(screenPoint, null))
            {
                Console.WriteLine("the click misses " + obj.name);
            }
            else
            {
                button.onClick.Invoke();
            }
        });
    }

    /// <summary>
    /// What the screen would show: every active object under its parent, with what its parts show.
    /// </summary>
    private static void Look()
    {
        Console.WriteLine($"time {Time.time:F2}s, time scale {Time.timeScale}, cursor {(Cursor.visible ? "visible" : "hidden")} {Cursor.lockState}");
        foreach (GameObject root in PlayerLoop.roots)
        {
            Print(root.transform, "");
        }
    }

    private static void Print(Transform transform, string indent)
    {
        // Returning here also skips every child, so anything under an inactive object is hidden,
        // as the contents of the Prefabs holder are.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        Vector3 scale = transform.localScale;
        string line = $"{indent}{transform.gameObject.name} at {transform.position} rotation {transform.eulerAngles}";
        if (scale.x != 1 || scale.y != 1 || scale.z != 1)
        {
            line += " scale " + scale;
        }
        Console.WriteLine(line + string.Concat(transform.gameObject.GetComponents<Component>().Select(Shows)));
        for (int i = 0; i < transform.childCount; i++)
        {
            Print(transform.GetChild(i), indent + "  ");
        }
    }

    private static string Shows(Component part)
    {
        // Arms are tried in order. SpriteRenderer derives from Renderer, so its arm must come
        // first or a sprite would print as a material.
        return part switch
        {
            Text text => $" | text \"{text.text}\"",
            Image image => " | image " + (image.sprite?.name ?? "none"),
            SpriteRenderer sprite => " | sprite " + (sprite.sprite?.name ?? "none"),
            Animator animator => " | animator" + string.Concat(animator.integers.Select(x => $" {x.Key}={x.Value}")) + string.Concat(animator.triggers.Select(x => $" trigger {x.Key} x{x.Value}")),
            Light light => " | light " + light.color,
            ParticleSystem particles => particles.isStopped ? " | particles stopped" : " | particles playing",
            Renderer renderer => " | material" + string.Concat(renderer.material.floats.Select(x => $" {x.Key}={x.Value:F3}")),
            CinemachineFreeLook camera => $" | Dutch {camera.m_Lens.Dutch:F1}",
            _ => ""
        };
    }
}
