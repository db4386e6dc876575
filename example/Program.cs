// The example host: does the engine's part for the scripts (builds objects as a scene does, runs frames, sends input),
// driven by commands, one a line, from the file named on the command line or else from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
    /// <summary>
    /// Instance members of one type only, public or not; Methods, Member and Fill climb BaseType
    /// themselves, so each level is searched once.
    /// </summary>
    const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
    /// <summary>
    /// Static members of one type only, used when a path starts at a Static record instead of an
    /// object.
    /// </summary>
    const BindingFlags Statics = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Types lists every type in both assemblies for FindType, and Fill treats only classes from
    /// these assemblies as plain serializable data.
    /// </summary>
    static readonly Assembly[] Assemblies = { Assembly.Load("Stubs"), Assembly.Load("Src") };
    static readonly Type[] Types = Assemblies.SelectMany(a => a.GetTypes()).ToArray();
    /// <summary>
    /// Objects made by "new", by their given name; a second "new" with the same name replaces the
    /// entry, and Obj falls back to GameObject.Find for other names.
    /// </summary>
    static readonly Dictionary<string, GameObject> Names = new();
    /// <summary>
    /// Level name to command file, set by "level" and read by the level builder in Main.
    /// </summary>
    static readonly Dictionary<string, string> Levels = new();
    /// <summary>
    /// One asset per name, created by Asset on first use.
    /// </summary>
    static readonly Dictionary<string, Object> Assets = new();
    /// <summary>
    /// The least number of words for each command, the command word counted; e.g. "set A.x 1" needs
    /// 3. Optional words (new's parent, push's values, mouse's down or up) are checked by the
    /// command itself.
    /// </summary>
    static readonly Dictionary<string, int> Arity = new() { ["new"] = 2, ["add"] = 3, ["set"] = 3, ["push"] = 2, ["call"] = 2, ["send"] = 3,
        ["active"] = 3, ["get"] = 2, ["mouse"] = 3, ["track"] = 3, ["frames"] = 2, ["wait"] = 2, ["resource"] = 3, ["level"] = 3 };
    /// <summary>
    /// Failed lines across all files; any failure makes Main return 1.
    /// </summary>
    static int errors;

    // A class named where an object is: its static members.
    record Static(Type Type);

    static int Main(string[] args)
    {
        // Runs the level's file with waking deferred, wakes what it built together, then restores
        // the caller's setting, so a level loaded inside Act goes back to immediate waking. An
        // unregistered level does nothing.
        EngineHost.LevelBuilder = level =>
        {
            if (!Levels.TryGetValue(level, out string file)) return;
            bool defer = EngineHost.DeferWake;
            EngineHost.DeferWake = true;
            Run(File.OpenText(file), file + " ");
            EngineHost.WakeDeferred();
            EngineHost.DeferWake = defer;
        };
        // Deferral starts on, so objects built by the first commands wait until a command runs the
        // engine.
        EngineHost.DeferWake = true;
        // Top-level errors get no file prefix; a level's errors are prefixed with its file name.
        Run(args.Length > 0 ? File.OpenText(args[0]) : Console.In, "");
        return errors > 0 ? 1 : 0;
    }

    static void Run(TextReader input, string where)
    {
        string line;
        for (int n = 1; (line = input.ReadLine()) != null; n++)
        {
            // A word is either a quoted run kept with its quotes or any run of non-blank
            // characters; e.g. set A.T.text "hi there" gives three words.
            string[] t = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value).ToArray();
            // Only a line whose first word starts with # is skipped; a # later in a line is an
            // ordinary word.
            if (t.Length == 0 || t[0].StartsWith("#")) continue;
            // Each line fails alone: its error is printed with file and line, counted, and the
            // next line still runs.
            try { Do(t); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                // The message is the innermost one, past any TargetInvocationException wrappers
                // that reflection calls add.
                Console.WriteLine($"error: {where}line {n}: {e.Message}");
                errors++;
            }
        }
    }

    static void Do(string[] t)
    {
        if (!Arity.TryGetValue(t[0], out int arity)) throw new Exception("unknown command " + t[0]);
        if (t.Length < arity) throw new Exception("too few words");
        switch (t[0])
        {
            case "new":
                // "new NAME [PARENT]": the parent is looked up by Obj, and the new object has no
                // components.
                var go = new GameObject(t[1]);
                if (t.Length > 2) go.transform.parent = Obj(t[2]).transform;
                Names[t[1]] = go;
                break;
            case "add":
                go = Obj(t[1]);
                // FindType accepts a short or full name (nested types written with '.') and only
                // Component types.
                go.AddComponent(FindType(t[2], typeof(Component)) ?? throw new Exception("unknown type " + t[2]));
                // Every MonoBehaviour on the object is filled, not just the new one; Fill only
                // sets null fields, so values set earlier stay.
                foreach (var c in go.GetComponents<MonoBehaviour>()) Fill(c, 0);
                break;
            case "set":
                // "set PATH VALUE": the value is parsed for the type of the last member on the
                // path.
                var (o, p) = Target(t[1]);
                SetPath(o, p, type => Value(t[2], type));
                break;
            case "push":
                (o, p) = Target(t[1]);
                // The path must lead to an IList; the element type is the array's element type or
                // the list's first generic argument.
                var list = (IList)GetPath(o, p);
                Type et = list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0];
                // With no values, one default-constructed element is appended with its serialized
                // fields filled; e.g. "push A.C.items" on an empty list leaves one item.
                var added = (t.Length > 2 ? t.Skip(2).Select(v => Value(v, et)) : new[] { Fill(Activator.CreateInstance(et), 0) }).ToList();
                // Lists grow in place; an array cannot, so a longer copy is built, the values
                // placed after the old ones, and the copy written back through the path.
                if (list is not Array old) added.ForEach(i => list.Add(i));
                else { var a = Array.CreateInstance(et, old.Length + added.Count); old.CopyTo(a, 0); for (int i = 0; i < added.Count; i++) a.SetValue(added[i], old.Length + i); SetPath(o, p, _ => a); }
                break;
            case "call":
                Act(() => Call(t[1], t.Skip(2).ToArray()));
                break;
            case "send":
                go = Obj(t[1]);
                // Candidates are the instance methods of every component and their base types with
                // that name; the first one-parameter overload picks the argument type, else
                // object, which makes Value guess.
                var receivers = go.GetComponents<Component>().SelectMany(c => Methods(c.GetType())).Where(m => m.Name == t[2]).ToList();
                if (receivers.Count == 0) throw new Exception($"{t[1]} has no {t[2]}");
                Type pt = receivers.Select(m => m.GetParameters()).Where(ps => ps.Length == 1).Select(ps => ps[0].ParameterType).FirstOrDefault() ?? typeof(object);
                object arg = t.Length > 3 ? Value(t[3], pt) : null;
                // The argument is parsed outside Act, so a bad value fails before any deferred
                // objects wake.
                Act(() => { if (t.Length > 3) go.SendMessage(t[2], arg, SendMessageOptions.DontRequireReceiver); else go.SendMessage(t[2], SendMessageOptions.DontRequireReceiver); });
                break;
            case "active":
                // "active NAME true|false"; bool.Parse rejects other words.
                Act(() => Obj(t[1]).SetActive(bool.Parse(t[2])));
                break;
            case "get":
                (o, p) = Target(t[1]);
                Console.WriteLine($"{t[1]} = {Show(GetPath(o, p))}");
                break;
            case "mouse":
                // "mouse X Y [down|up]": no fourth word passes null; coordinates use invariant
                // culture, so the decimal mark is always a dot.
                bool? down = t.Length < 4 ? null : t[3] == "down" ? true : t[3] == "up" ? false : throw new Exception("down or up, not " + t[3]);
                Act(() => EngineHost.SetMouse(new Vector3(float.Parse(t[1], Inv), float.Parse(t[2], Inv), 0), down));
                break;
            case "track":
                // "track NAME STATUS" calls SetStatus on NAME's Vuforia.TrackableBehaviour
                // component, passing only the status word.
                Act(() => Call(t[1] + ".Vuforia.TrackableBehaviour.SetStatus", t[2..3]));
                break;
            case "frames":
                Act(() => EngineHost.Frames(int.Parse(t[1])));
                break;
            case "wait":
                Act(() => EngineHost.Wait(float.Parse(t[1], Inv)));
                break;
            case "resource":
                EngineHost.RegisterResource(t[1], Obj(t[2]));
                break;
            case "level":
                // "level NAME FILE" only registers; the file runs when the level builder is asked
                // for NAME, and registering again replaces the file.
                Levels[t[1]] = t[2];
                break;
        }
    }

    // Objects built by commands wake together, as a loaded scene's do, before the scripts run; what they add wakes at once.
    static void Act(Action a)
    {
        // Waking turns immediate while the action runs, and the finally defers it again even if
        // the action throws, so later commands' objects wait for the next Act.
        EngineHost.DeferWake = false;
        try { EngineHost.WakeDeferred(); a(); }
        finally { EngineHost.DeferWake = true; }
    }

    /// <summary>
    /// "call PATH.METHOD ARGS": the path minus its last word gives the target; a Static record
    /// searches only static methods, an object its instance methods up the base chain.
    /// </summary>
    static void Call(string spec, string[] args)
    {
        var (o, p) = Target(spec);
        object target = GetPath(o, p[..^1]);
        var st = target as Static;
        // The first method with that name whose parameters past the given words are all optional
        // wins, own type before base types; missing arguments take their default values.
        MethodInfo m = Methods(st?.Type ?? target.GetType(), st != null ? Statics : Declared).FirstOrDefault(x => x.Name == p[^1] && x.GetParameters().Length >= args.Length
            && x.GetParameters().Skip(args.Length).All(q => q.IsOptional)) ?? throw new Exception($"no method {p[^1]} taking {args.Length}");
        object r = m.Invoke(st != null ? null : target, m.GetParameters().Select((q, i) => i < args.Length ? Value(args[i], q.ParameterType) : q.DefaultValue).ToArray());
        // Only non-void results are printed, as "PATH = value".
        if (m.ReturnType != typeof(void)) Console.WriteLine($"{spec} = {Show(r)}");
    }

    // NAME, or a path "A/B" through the children (inactive ones too).
    static GameObject Obj(string path)
    {
        // A registered object counts only while it still exists, since a destroyed one converts to
        // false.
        if (Names.TryGetValue(path, out GameObject go) && go) return go;
        int i = path.LastIndexOf('/');
        if (i < 0) return GameObject.Find(path) ?? throw new Exception("no object " + path);
        // For "A/B/C", A/B is resolved first by the same rules, then its direct children are
        // searched and the first named C is returned.
        Transform parent = Obj(path[..i]).transform;
        for (int k = 0; k < parent.childCount; k++)
            if (parent.GetChild(k).name == path[(i + 1)..]) return parent.GetChild(k).gameObject;
        throw new Exception("no object " + path);
    }

    /// <summary>
    /// The first match in Types order wins when two types share a short name.
    /// </summary>
    static Type FindType(string name, Type baseType) =>
        Types.FirstOrDefault(x => (x.Name == name || x.FullName.Replace('+', '.') == name) && baseType.IsAssignableFrom(x));

    // NAME[.TYPE][.MEMBER...]: the object or its component, and the members to follow; or TYPE.MEMBER...: a class's statics.
    static (object, string[]) Target(string spec)
    {
        // Words after the object name are tried as a component type from the shortest prefix up;
        // e.g. "P.Rigidbody.velocity.x" takes P's Rigidbody and follows velocity then x.
        string[] p = spec.Split('.');
        GameObject go;
        try { go = Obj(p[0]); }
        catch (Exception)
        {
            // When the first word names no object, the longest dotted prefix naming any type is
            // used as a class's statics; e.g. "N.C.M" tries N.C.M, then N.C, then N.
            for (int k = p.Length; k > 0; k--)
                if (FindType(string.Join(".", p[..k]), typeof(object)) is Type type) return (new Static(type), p[k..]);
            // With no matching type, the original "no object" error is rethrown.
            throw;
        }
        for (int k = 2; k <= p.Length; k++)
        {
            Type type = FindType(string.Join(".", p[1..k]), typeof(Component));
            // A type found but missing from the object is an error; longer prefixes are not tried.
            if (type != null) return (go.GetComponent(type) ?? throw new Exception($"{p[0]} has no {type.Name}"), p[k..]);
        }
        // With no component type, the remaining words are members of the GameObject itself.
        return (go, p[1..]);
    }

    /// <summary>
    /// Yields the type's own methods first, then each base type's, so an overridden method appears
    /// once per level that declares it.
    /// </summary>
    static IEnumerable<MethodInfo> Methods(Type t, BindingFlags flags = Declared)
    {
        for (; t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(flags)) yield return m;
    }

    // The member of an object, or a class's static one, and the object to read it on (null for a static).
    static (MemberInfo, object) Member(object o, string name)
    {
        // Fields are tried before properties at each level, and the nearest type declaring the
        // name wins; a static member is read with a null object.
        var st = o as Static;
        for (Type b = st?.Type ?? o.GetType(); b != null; b = b.BaseType)
        {
            MemberInfo m = (MemberInfo)b.GetField(name, st != null ? Statics : Declared) ?? b.GetProperty(name, st != null ? Statics : Declared);
            if (m != null) return (m, st != null ? null : o);
        }
        throw new Exception($"{st?.Type.Name ?? o.GetType().Name} has no {name}");
    }

    // A step is a dictionary's key (as shown), a list's index or a member.
    static object Get(object o, string name)
    {
        // Keys are matched by their Show text, so an enum or number key is written as Show prints
        // it.
        if (o is IDictionary d && d.Keys.Cast<object>().FirstOrDefault(k => Show(k) == name) is object key) return d[key];
        // A step that parses as an integer always indexes a list, never names a member.
        if (int.TryParse(name, out int i)) return ((IList)o)[i];
        var (m, on) = Member(o, name);
        return m is FieldInfo f ? f.GetValue(on) : ((PropertyInfo)m).GetValue(on);
    }

    /// <summary>
    /// An empty path returns the object itself.
    /// </summary>
    static object GetPath(object o, string[] p) => p.Aggregate(o, Get);

    /// <summary>
    /// Walks to the last step and asks value for that step's type, so the same text parses as a
    /// float, a vector or an object as needed.
    /// </summary>
    static void SetPath(object o, string[] p, Func<Type, object> value)
    {
        if (p.Length > 1)
        {
            object inner = Get(o, p[0]);
            SetPath(inner, p[1..], value);
            // A value-type step comes back as a boxed copy; after changing it, the copy is written
            // back into its parent. E.g. "set A.transform.position.x 2" sets x on a copy of
            // position, then stores position on the transform.
            if (inner.GetType().IsValueType) SetPath(o, p[..1], _ => inner);
        }
        else if (int.TryParse(p[0], out int i)) ((IList)o)[i] = value(o.GetType().IsArray ? o.GetType().GetElementType() : o.GetType().GetGenericArguments()[0]);
        else
        {
            var (m, on) = Member(o, p[0]);
            if (m is FieldInfo f) f.SetValue(on, value(f.FieldType));
            else ((PropertyInfo)m).SetValue(on, value(((PropertyInfo)m).PropertyType));
        }
    }

    // The scene's serialized fields are never null: lists, arrays, strings and [Serializable] classes come filled.
    static object Fill(object o, int depth)
    {
        // The depth limit of 7 stops endless filling through classes that contain themselves.
        for (Type b = o.GetType(); b != null && depth < 7; b = b.BaseType)
            foreach (FieldInfo f in b.GetFields(Declared))
            {
                Type ft = f.FieldType;
                // Readonly and [NonSerialized] fields are skipped, and so are non-public fields
                // without [SerializeField].
                if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                // Plain means a concrete serializable class from the two assemblies that is not a
                // Unity object; only these are created and filled field by field.
                bool plain = ft.IsClass && ft.IsSerializable && Assemblies.Contains(ft.Assembly) && !typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract;
                if (f.GetValue(o) == null)
                {
                    // Null strings become "", arrays empty, List<T> and plain classes new
                    // instances; other nulls, such as Unity object references, stay null.
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || plain) f.SetValue(o, Activator.CreateInstance(ft));
                }
                // An existing plain instance is filled too, so nested nulls in it are also set.
                if (plain) Fill(f.GetValue(o), depth + 1);
            }
        return o;
    }

    // VALUE by the target's type: null, "text", numbers, true/false, x,y[,z[,w]], an enum member, NAME, NAME.TYPE, an asset's NAME.
    static object Value(string s, Type t)
    {
        // "null" is accepted for any type, value types included.
        if (s == "null") return null;
        t = Nullable.GetUnderlyingType(t) ?? t;
        // A quoted word loses its quotes and is returned as a string whatever the target type.
        if (s.StartsWith('"')) return s.Trim('"');
        if (t == typeof(string)) return s;
        // Enum members are parsed by name.
        if (t.IsEnum) return Enum.Parse(t, s);
        // With no type to go by: bool, then int, then float, then a vector by comma count, else an
        // object, component or class. E.g. "1,2,3" splits into 3 parts, index 1, so a Vector3.
        if (t == typeof(object))
            return bool.TryParse(s, out bool b) ? b : int.TryParse(s, out int i) ? i : float.TryParse(s, NumberStyles.Float, Inv, out float x) ? x
                : s.Contains(',') ? Value(s, new[] { typeof(Vector2), typeof(Vector3), typeof(Vector4) }[s.Split(',').Length - 2]) : Target(s).Item1;
        if (t.IsPrimitive) return Convert.ChangeType(s, t, Inv);
        // Other structs are built by a constructor taking the comma-separated floats; e.g. "1,2"
        // for Vector2 calls new Vector2(1f, 2f).
        if (t.IsValueType) return Activator.CreateInstance(t, s.Split(',').Select(v => (object)float.Parse(v, Inv)).ToArray());
        if (t == typeof(GameObject)) return Obj(s);
        // Non-component Unity objects, such as textures and clips, are assets looked up by name.
        if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t)) return Asset(s, t);
        var (o, rest) = Target(s);
        if (rest.Length > 0) throw new Exception("not an object: " + s);
        // A GameObject is replaced by its component of the wanted type.
        o = o is GameObject go ? go.GetComponent(t) : o;
        return t.IsInstanceOfType(o) ? o : throw new Exception($"{s} has no {t.Name}");
    }

    // An asset of the scene, made at its name's first use (a texture 64x64, a clip a second of silence), the same one after.
    static Object Asset(string name, Type t)
    {
        if (!Assets.TryGetValue(name, out Object a))
        {
            // The AudioClip has 44100 samples at 44100 Hz, one second; a type that Texture2D fits,
            // such as Texture, gets a 64x64 Texture2D; other types use a constructor, non-public
            // allowed.
            Assets[name] = a = t == typeof(AudioClip) ? AudioClip.Create(name, 44100, 1, 44100, false) : t == typeof(Material) ? new Material((Shader)null)
                : t == typeof(RenderTexture) ? new RenderTexture(64, 64, 24) : t.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D(64, 64)
                : (Object)Activator.CreateInstance(t, true);
            a.name = name;
        }
        // A later use must fit the cached asset's type: a name first made as a Texture2D can be
        // asked for as a Texture, but not as an AudioClip.
        return t.IsInstanceOfType(a) ? a : throw new Exception($"{name} is a {a.GetType().Name}");
    }

    /// <summary>
    /// Strings come before IEnumerable so they print whole; Unity objects print their name or null
    /// once destroyed; classes without their own ToString print their public fields.
    /// </summary>
    static string Show(object v) => v switch
    {
        null => "null",
        Object u => u ? u.name : "null",
        string s => s,
        bool b => b ? "true" : "false",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]",
        IFormattable f => f.ToString(null, Inv),
        _ when v.GetType().IsClass && v.ToString() == v.GetType().ToString() =>
            "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + "=" + Show(f.GetValue(v)))) + "}",
        _ => v.ToString()
    };
}
