/* The start: does Unity's part. Builds the scenes (Scenes.cs) and starts with "Home", then reads one
 * command a line from standard input and runs one frame after each, until the input ends. */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Home");
        string line;
        // ReadLine gives null only when standard input ends, and that ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A failed command prints its message, and the loop goes on with the next line;
                // any frames the command had not run yet are skipped.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        // Words are split on spaces, with empty ones dropped, and there is no quoting, so an
        // argument can't hold a space.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.FirstOrDefault())
        {
            // A line of only spaces has no words, so nothing runs, not even a frame.
            case null:
                return;
            case "tap":
                // Calls the public method, as a button wired to it does.
                GameObject go = Find(words[1]);
                // words[1] is the object's path, words[2] the method name, and every later word is
                // one argument.
                string[] args = words.Skip(3).ToArray();
                // The first public method, over the components in order, with that name and
                // argument count wins; overloads with the same count are not told apart by type.
                MethodInfo method = go.GetComponents<Component>().SelectMany(c => c.GetType().GetMethods())
                    .FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == args.Length)
                    ?? throw new ArgumentException("no method " + words[2] + " with " + args.Length + " arguments on " + go.name);
                object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                // The method runs on the first component whose type is or derives from the
                // declaring type. DoNotWrapExceptions lets the method's own exception, not a
                // TargetInvocationException, reach the error line.
                method.Invoke(go.GetComponents<Component>().First(method.DeclaringType.IsInstanceOfType), BindingFlags.DoNotWrapExceptions, null, values, null);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // Seconds become frames at 60 a second: "wait 0.5" gives 30 frames, "wait 0.01"
                // rounds to 1, and "wait 0" runs none.
                frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                break;
            case "set":
                // Sets a public field, as the inspector does.
                Component target = Find(words[1]).GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(words[2]) != null)
                    ?? throw new ArgumentException("no field " + words[2] + " on " + words[1]);
                FieldInfo field = target.GetType().GetField(words[2]);
                field.SetValue(target, Convert(words[3], field.FieldType));
                break;
            case "show":
                // With no path, each root of the scene is printed; with one, only that object's
                // subtree is printed.
                Array.ForEach(words.Length > 1 ? new[] { Find(words[1]) } : Engine.roots.ToArray(), root => Show(root, ""));
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The first object of the scene with the path's first name; each further part of the path is the
    /// N-th child or a name below (themeFrame/2, menuTheme/coinTxt).
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject go = Engine.roots.Select(root => Search(root, parts[0])).FirstOrDefault(found => found != null);
        // The Where is checked before each part, so once a part matches nothing, the rest are
        // skipped and the throw reports the whole path.
        foreach (string part in parts.Skip(1).Where(_ => go != null))
        {
            // A part that parses as an integer is always a child index, never a name, and an index
            // out of range throws.
            go = int.TryParse(part, out int index) ? go.transform.GetChild(index).gameObject : Search(go, part);
        }
        return go ?? throw new ArgumentException("no object " + path);
    }

    public static GameObject Search(GameObject go, string name)
    {
        // Depth-first: the object itself, then each child's subtree in order. Inactive objects are
        // searched too, and null means no match.
        return go.name == name ? go
            : go.transform.Cast<Transform>().Select(child => Search(child.gameObject, name)).FirstOrDefault(found => found != null);
    }

    private static object Convert(string text, Type type)
    {
        // Enums parse by member name; other types go through ChangeType with the invariant
        // culture, so "0.5" reads the same on any machine.
        return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// At most two decimals and no trailing zeros: 0.5 gives "0.5", 1 gives "1" and 0.333 gives
    /// "0.33".
    /// </summary>
    private static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    private static void Show(GameObject go, string indent)
    {
        // An object switched off is left out, together with all its children.
        if (!go.activeSelf)
        {
            return;
        }
        string line = indent + go.name;
        // Position and scale are printed only where they differ from zero and one.
        line += go.transform.localPosition.Equals(Vector3.zero) ? "" : " pos " + go.transform.localPosition;
        line += go.transform.localScale.Equals(Vector3.one) ? "" : " scale " + go.transform.localScale;
        foreach (Component component in go.GetComponents<Component>())
        {
            // Each component type the switch knows appends its state; any other type adds nothing.
            line += component switch
            {
                Text text => " text \"" + text.text.Replace("\n", "\\n") + "\" " + text.color,
                Image image => " image " + image.color + " fill " + Number(image.fillAmount) + (image.sprite != null ? " sprite " + image.sprite.name : "")
                    + (image.enabled ? "" : " disabled"),
                SpriteRenderer sprite => (sprite.sprite != null ? " sprite " + sprite.sprite.name : "") + " " + sprite.color + " layer " + sprite.sortingLayerName,
                CanvasGroup group => " alpha " + Number(group.alpha),
                _ => ""
            };
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
        {
            // Each level down is indented by two more spaces.
            Show(child.gameObject, indent + "  ");
        }
    }
}
