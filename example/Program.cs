/*
 * Each non-blank line is trimmed, echoed, then run, and Run takes the first word as the command.
 * Input commands queue mouse, axis or key state through Host and step frames so that scripts see
 * it. Lookup commands go through Named, Path or Active, which print why an object is missing and
 * return null. A failing command only prints an error, and the loop goes on with the next line.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Does Unity's part: loads the menu, then runs one typed command a line (see README); a frame is Host.Step().
public static class Program
{
    /// <summary>
    /// Invariant culture: "0.5" parses, and Show prints numbers, with a dot under any locale.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("mainmenu");
        // One frame, so the menu's scripts get Start and Update before the first command.
        Host.Step();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Say("> " + line);
            // Commands read a[0] and a[1] without checking the count. "wait" alone leaves a empty,
            // so a[0] throws and the first catch prints missing argument; a bad number or key name
            // reaches the second catch.
            try { Run(line); }
            catch (System.IndexOutOfRangeException) { Say("missing argument"); }
            catch (System.Exception e) { Say("error: " + e.Message); }
        }
    }

    static void Say(string text)
    {
        System.Console.WriteLine(text);
    }

    static float F(string s)
    {
        return float.Parse(s, inv);
    }

    public static void Run(string line)
    {
        int space = line.IndexOf(' ');
        string cmd = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        string[] a = arg.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // All words but the last, rejoined with single spaces, name the object, and the last word
        // names the method: "send Picker 2.0 Foo" gives "Picker 2.0" and "Foo". With one word or
        // none, head is the whole argument.
        string head = a.Length > 1 ? string.Join(" ", a, 0, a.Length - 1) : arg;
        GameObject go;
        switch (cmd)
        {
            case "scene": Application.LoadLevel(arg); break;
            case "wait": Host.Run(F(a[0])); break;
            case "click":
                // Only an active object can be clicked, and onClick is invoked directly, with no
                // mouse input.
                go = Active(arg);
                if (!go) break;
                Button button = go.GetComponent<Button>();
                if (button) button.onClick.Invoke(); else Say(arg + " has no Button");
                break;
            case "swipe": Swipe(new Vector3(F(a[0]), F(a[1]), 0)); break;
            case "tap":
                Vector3 p = new Vector3(F(a[0]), F(a[1]), 0);
                // Press, then release a frame later, so scripts see GetMouseButtonDown and then
                // GetMouseButtonUp at the same point.
                Host.SetMouse(p, true); Host.Step();
                Host.SetMouse(p, false); Host.Step();
                break;
            case "mouse": Host.SetAxes(F(a[0]), F(a[1])); Host.Step(); break;
            case "key": Host.PressKey((KeyCode)System.Enum.Parse(typeof(KeyCode), a[0], true)); Host.Step(); break;
            case "touch": Touch(a); break;
            case "send": go = Named(head); if (go) go.SendMessage(a[a.Length - 1]); break;
            case "start": go = Named(head); if (go) StartNamed(go, a[a.Length - 1]); break;
            case "show": go = Path(arg); if (go) Say(Show(go)); break;
            case "pick": go = Named("Picker 2.0"); if (go) go.GetComponent<ColorPicker>().CurrentColor = new Color(F(a[0]), F(a[1]), F(a[2])); break;
            case "pref": Say(arg + " = " + (Host.Pref(arg) ?? "(unset)")); break;
            default: Say("unknown command: " + cmd); break;
        }
    }

    // Any scene object of that name, an active one first.
    static GameObject Named(string name)
    {
        // The first match is kept and is replaced only by an active one while the kept one is
        // inactive, so among several active objects the first found wins.
        GameObject found = null;
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>(true))
            if (go.name == name && (!found || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
        if (!found) Say("no object " + name);
        return found;
    }

    // The first name is found as by Named, each next one among the children of the last.
    static GameObject Path(string path)
    {
        string[] names = path.Split('/');
        GameObject go = Named(names[0]);
        // Returns null at the first missing child, after printing it; for example
        // "PanelTasks/TaskCrystals/TextTask".
        for (int i = 1; go && i < names.Length; i++)
        {
            Transform child = go.transform.Find(names[i]);
            if (!child) Say(go.name + " has no child " + names[i]);
            go = child ? child.gameObject : null;
        }
        return go;
    }

    static GameObject Active(string name)
    {
        // GameObject.Find sees only active objects. Named then tells a hidden object from an
        // absent one, and prints "no object" itself when the object is absent.
        GameObject go = GameObject.Find(name);
        if (!go && Named(name)) Say(name + " is hidden");
        return go;
    }

    static void Swipe(Vector3 delta)
    {
        Vector3 centre = new Vector3(540, 960, 0);
        Host.SetMouse(centre, true); Host.Step();
        for (int i = 1; i <= 4; i++) { Host.SetMouse(centre + delta * (i / 4f), true); Host.Step(); }
        Host.SetMouse(centre + delta, false); Host.Step();
    }

    static void Touch(string[] a)
    {
        // Splits the words into two names, with the shortest first name tried first: "Main Camera
        // Player" fails at "Main", then pairs "Main Camera" with "Player". Only the first split
        // that finds two active objects makes contact.
        for (int i = 1; i < a.Length; i++)
        {
            GameObject x = GameObject.Find(string.Join(" ", a, 0, i)), y = GameObject.Find(string.Join(" ", a, i, a.Length - i));
            if (!x || !y) continue;
            string reason = Host.Contact(x, y);
            if (reason != null) Say(reason);
            return;
        }
        // For exactly two words, Active prints which one is hidden or missing; it checks the
        // second only when the first is found.
        if (a.Length != 2) Say("touch needs two active objects");
        else if (Active(a[0])) Active(a[1]);
    }

    static void StartNamed(GameObject go, string method)
    {
        // The gameObject test leaves out children, so only the object's own scripts count, and the
        // first one with the method wins.
        foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            if (mb.gameObject == go && mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null)
            {
                mb.StartCoroutine(method);
                return;
            }
        Say(go.name + " has no method " + method);
    }

    static string Show(GameObject go)
    {
        Vector3 p = go.transform.position, r = go.transform.rotation.eulerAngles;
        string s = string.Format(inv, "{0}: {1} at ({2:0.##}, {3:0.##}, {4:0.##}), rotation ({5:0.##}, {6:0.##}, {7:0.##})", go.name, go.activeInHierarchy ? "active" : "inactive", p.x, p.y, p.z, r.x, r.y, r.z);
        Text text = go.GetComponent<Text>();
        Animator animator = go.GetComponent<Animator>();
        Renderer renderer = go.GetComponent<Renderer>();
        Image image = go.GetComponent<Image>();
        if (text) s += ", text \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
        if (animator) s += ", animator " + (animator.state ?? "none") + (animator.enabled ? "" : " (disabled)");
        if (renderer) s += ", renderer " + (renderer.enabled ? "on" : "off");
        if (renderer && renderer.material) s += ", colour " + renderer.material.color;
        if (image) s += ", sprite " + (image.overrideSprite ? image.overrideSprite.name : "none");
        return s;
    }
}
