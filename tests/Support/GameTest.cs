using System.Reflection;
using UnityEngine;

// The base of every job test: one game-server stand-in for the run, the game's settings pointed at it, the
// gamedata bundles in persistentDataPath (as UpdateAsset leaves them), and a fresh engine for each test.
public abstract class GameTest : IDisposable
{
    public static readonly GameServer.Server Server;
    public static readonly string DataFolder;

    static GameTest()
    {
        // A new folder per process, so runs never share data files.
        DataFolder = Path.Combine(Path.GetTempPath(), "chefbear-tests-" + Guid.NewGuid().ToString("N"));
        Server = new GameServer.Server { Log = null };
        Server.Start();
        // Set once per process, before any test creates the game's settings.
        Environment.SetEnvironmentVariable("CHEFBEAR_DATA", DataFolder);
        Environment.SetEnvironmentVariable("CHEFBEAR_SERVER", Server.Address);
        Environment.SetEnvironmentVariable("CHEFBEAR_ASSETS", Server.AssetsAddress);
        Environment.SetEnvironmentVariable("CHEFBEAR_LOGHUB", Server.LogHubAddress);
        Environment.SetEnvironmentVariable("CHEFBEAR_SQLAPI", Server.Address);
        // Copied once per run. A test that changes files there changes them for every later test.
        CopyFolder(Server.AssetsFolder, DataFolder);
    }

    protected GameTest()
    {
        // Both are reset before each test, so Sent sees only this test's requests.
        Host.Reset();
        Server.ClearRequests();
    }

    public virtual void Dispose()
    {
        foreach (string name in answered)
        {
            // Setting null ends the override, so the next test gets the data file's answer again.
            Server.SetResponse(name, null);
        }
        answered.Clear();
        Host.Reset();
    }

    private static readonly HashSet<string> answered = new HashSet<string>();

    // Answers /Authenticate/<name> with these fields instead of the data file's until the test ends.
    protected static void Answer(string name, string json)
    {
        answered.Add(name);
        Server.SetResponse(name, json);
    }

    protected static void CopyFolder(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            // GetRelativePath keeps the subfolders, and Copy overwrites existing files.
            string target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    // The request bodies sent to /Authenticate/<name>.
    protected static List<string> Sent(string name)
    {
        return Server.Requests.Where(r => r.Path == "/Authenticate/" + name).Select(r => r.Body).ToList();
    }

    // Plays frames until the condition holds (at most `seconds` of game time).
    public static bool Until(Func<bool> done, float seconds)
    {
        // Runs at most seconds / Time.Step frames, checking before each one. With a step of 0.02,
        // two seconds means up to 100 frames. The last check runs after the final frame.
        for (int i = 0; i < seconds / Time.Step && !done(); i++)
        {
            Host.Frame();
        }
        return done();
    }

    // The hint frame (HintFrame) shown last, or null.
    protected static GameObject LastHintFrame()
    {
        // The null test skips destroyed objects. "Last" follows Host.AllObjects order.
        return Host.AllObjects.LastOrDefault(o => o != null && o.name == "HintFrame");
    }

    public static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    // An object kept the way a prefab is: under an inactive holder, so nothing wakes before it is instantiated.
    public static GameObject Kept(string name)
    {
        var holder = new GameObject("Prefab");
        holder.SetActive(false);
        return Make(name, holder.transform);
    }

    // A private or public field or property of a game object, as a scene sets it.
    protected static void Set(object target, string member, object value)
    {
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // This walks the base types one at a time with DeclaredOnly, so private members of a base
        // class are found. At each level the field wins over a property of the same name.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(member, flags | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
            PropertyInfo p = t.GetProperty(member, flags | BindingFlags.DeclaredOnly);
            if (p != null) { p.SetValue(target, value); return; }
        }
        throw new MissingMemberException(target.GetType().Name, member);
    }

    protected static T Get<T>(object target, string member)
    {
        var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // Passing a Type reads a static member. Passing an instance reads from that object.
        Type type = target as Type ?? target.GetType();
        object obj = target is Type ? null : target;
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(member, flags | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(obj);
            PropertyInfo p = t.GetProperty(member, flags | BindingFlags.DeclaredOnly);
            if (p != null) return (T)p.GetValue(obj);
        }
        throw new MissingMemberException(type.Name, member);
    }

    protected static object Call(object target, string method, params object[] args)
    {
        var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        Type type = target as Type ?? target.GetType();
        // Matches only by name and argument count, so the first such overload is used whatever its
        // parameter types. First throws when nothing matches.
        MethodInfo m = type.GetMethods(flags).First(x => x.Name == method && x.GetParameters().Length == args.Length);
        return m.Invoke(target is Type ? null : target, args);
    }
}
