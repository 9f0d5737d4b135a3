using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the scripts keep statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, after resetting what the engine and the scripts keep between tests.
static class Game
{
    public static StringWriter Output;

    public static void Start(string scene = "mainmenu")
    {
        Host.Reset();
        foreach (System.Type type in typeof(Controller).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<") && !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            type.TypeInitializer?.Invoke(null, null);
        }
        System.Console.SetOut(Output = new StringWriter());
        Scenes.Register();
        Application.LoadLevel("mainmenu");
        Host.Step();
        if (scene != "mainmenu")
        {
            Application.LoadLevel(scene);
            Host.Step();
        }
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    public static GameObject Obj(string name) => Object.FindObjectsOfType<GameObject>(true).First(g => g.name == name);

    public static T Get<T>(string name) => Obj(name).GetComponent<T>();

    // A child of a task row or shop element, found through its parent's name.
    public static GameObject Child(string parent, string child) => Obj(parent).transform.Find(child).gameObject;

    public static string Text(string name) => Get<Text>(name).text;

    public static string Text(string parent, string child) => Child(parent, child).GetComponent<Text>().text;

    public static Vector3 Position(string name) => Obj(name).transform.position;

    public static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).sqrMagnitude < 1e-4, expected + " != " + actual);

    public static int Money => PlayerPrefs.GetInt("money");
}
