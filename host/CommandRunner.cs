/*
 * Turns text lines into actions on the in-process engine. The constructor resets the engine,
 * registers the scenes and loads the first one. Execute splits each line into words, and Run
 * dispatches on the first word. Commands reach objects by hierarchy path through Find and
 * components by type name through Component. They read and change members by reflection, turning
 * text into values with Parse and printing results with Format. Input commands change the static
 * Input state, which keeps that value across later frames until another command changes it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The engine's part: loads scenes, runs frames and passes on input, clicks and inspector edits.
    /// A bad line prints an error line and the runner goes on.
    /// </summary>
    public class CommandRunner
    {
        /// <summary>
        /// Covers instance and static, public and non-public members. It is combined with
        /// DeclaredOnly while walking base types, because reflecting on a derived type alone does
        /// not return private members that a base class declares.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Unlike commands passed to Execute, a failure while loading the starting scene here is
        /// not caught.
        /// </summary>
        public CommandRunner(string scene)
        {
            Engine.Reset();
            Scenes.Register();
            Engine.Load(scene);
        }

        public void Execute(string line)
        {
            // Only single spaces separate words, and empty entries are dropped, so "frame   5"
            // gives ["frame", "5"]. A blank or all-space line does nothing. A tab is not a
            // separator.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            // Every failure in a command becomes one printed line, so the lines after it still
            // run. A command that is missing a word fails with an index error and is reported the
            // same way.
            try
            {
                Run(words);
            }
            catch (TargetInvocationException e)
            {
                // Method.Invoke and property setters wrap whatever the game code throws. Printing
                // the inner exception shows the game's own exception type and message.
                Console.WriteLine("Error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }

        private static void Run(string[] words)
        {
            switch (words[0])
            {
                case "load":
                    Engine.Load(words[1]);
                    break;
                case "frame":
                    // Takes frame [count] [step] and defaults to one frame of 0.02 seconds. For
                    // example, "frame 50 0.1" calls Engine.Frame(0.1) fifty times. The step is
                    // read with the invariant culture, so "0.5" works in any locale. A count of
                    // zero or less runs no frames.
                    int count = words.Length > 1 ? int.Parse(words[1]) : 1;
                    float step = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0.02f;
                    for (int i = 0; i < count; i++) Engine.Frame(step);
                    break;
                case "call":
                    Call(words);
                    break;
                case "set":
                    Set(words);
                    break;
                case "key":
                    // The key name is case-insensitive, as in "key space down". Any second word
                    // other than "down" releases the key.
                    var key = Enum.Parse<KeyCode>(words[1], true);
                    if (words[2] == "down") Input.keys.Add(key);
                    else Input.keys.Remove(key);
                    break;
                case "axis":
                    // Only axes that already exist in Input.axes can be set; scene builders seed
                    // them. The value goes through Parse as a float.
                    if (!Input.axes.ContainsKey(words[1])) throw new ArgumentException("the Input Manager has no axis " + words[1]);
                    Input.axes[words[1]] = (float) Parse(words[2], typeof(float));
                    break;
                case "pointer":
                    Pointer(words);
                    break;
                case "touch":
                    Input.touchList.Clear();
                    // Replaces any previous touches with a single touch at "x y", and only its
                    // position is set. "touch none" leaves the list empty.
                    if (words[1] != "none") Input.touchList.Add(new Touch { position = (Vector2) Parse(words[1] + "," + words[2], typeof(Vector2)) });
                    break;
                case "trigger":
                    // Any word other than "enter" sends the exit message.
                    Trigger(words[1] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(words[2]), Find(words[3]));
                    break;
                case "show":
                    Show(Find(words[1]));
                    break;
                case "prefs":
                    // Sorted by key so the printout comes out in the same order every time.
                    foreach (var pair in PlayerPrefs.Values.OrderBy(p => p.Key)) Console.WriteLine(pair.Key + " = " + Format(pair.Value));
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }

        /// <summary>
        /// A hierarchy path such as Canvas/Shop/TextCost; inactive objects are found too.
        /// </summary>
        public static GameObject Find(string path)
        {
            // Each segment is looked up among the children of the object found so far, and the
            // first segment among Engine.roots. The first object with a matching name wins, so a
            // duplicate name resolves to the earliest one. Any segment that has no match fails for
            // the whole path.
            GameObject found = null;
            foreach (string name in path.Split('/'))
            {
                var level = found == null ? Engine.roots : found.transform.children.Select(t => t.gameObject).ToList();
                found = level.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("unknown path " + path);
            }
            return found;
        }

        private static object Component(GameObject go, string typeName)
        {
            // "GameObject" returns the object itself, so members of the GameObject can be reached
            // as "GameObject.member". Any other name matches the first component, in component
            // order, whose type or any base type has that simple name. "MonoBehaviour" therefore
            // picks the first script.
            if (typeName == "GameObject") return go;
            return go.components.FirstOrDefault(c => Named(c.GetType(), typeName))
                ?? throw new ArgumentException("no " + typeName + " on " + go.name);
        }

        /// <summary>
        /// Compares simple names only, so a namespace is never part of the match.
        /// </summary>
        private static bool Named(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.Name == name) return true;
            }
            return false;
        }

        /// <summary>
        /// call path Component.Method args, or call - Type.Method args for a static method.
        /// </summary>
        private static void Call(string[] words)
        {
            // Splits at the last dot: "ShopManager.Show" gives type "ShopManager" and method
            // "Show". Text with no dot makes Substring throw, and Execute reports it.
            int dot = words[2].LastIndexOf('.');
            string typeName = words[2].Substring(0, dot), methodName = words[2].Substring(dot + 1);
            // With "-" there is no target, and the type is looked up by simple name in the engine
            // assembly and the game assembly, first match winning. With a target, the component's
            // runtime type is used, which may be a subclass of the named type.
            object target = words[1] == "-" ? null : Component(Find(words[1]), typeName);
            Type type = target?.GetType() ?? new[] { typeof(Object).Assembly, typeof(ShopManager).Assembly }
                .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName)
                ?? throw new ArgumentException("unknown type " + typeName);
            string[] args = words.Skip(3).ToArray();
            // Walks from the most derived type to its bases and tries each overload with the same
            // argument count. The first overload whose arguments all parse is invoked. A
            // FormatException from Parse moves on to the next overload, so "abc" skips an int
            // overload and can reach a string one. Other parse errors, such as an overflow, end
            // the call.
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var method in t.GetMethods(Members | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName && m.GetParameters().Length == args.Length))
                {
                    object[] values;
                    try
                    {
                        values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
                    }
                    catch (FormatException)
                    {
                        continue;
                    }
                    // A static method is invoked without an instance even when a path was given.
                    object result = method.Invoke(method.IsStatic ? null : target, values);
                    // Void methods print nothing, and other results print through Format.
                    if (method.ReturnType != typeof(void)) Console.WriteLine(Format(result));
                    return;
                }
            }
            throw new ArgumentException("no method " + methodName + " with " + args.Length + " arguments on " + type.Name);
        }

        /// <summary>
        /// set path Component.member value: a field or a property, as the inspector does.
        /// </summary>
        private static void Set(string[] words)
        {
            // The value is the rest of the line joined with single spaces, so text containing
            // spaces survives, though runs of spaces shrink to one.
            int dot = words[2].LastIndexOf('.');
            object target = Component(Find(words[1]), words[2].Substring(0, dot));
            string member = words[2].Substring(dot + 1);
            string text = string.Join(" ", words.Skip(3));
            // At each level a field is checked before a property, and derived levels come before
            // bases. A derived member therefore hides a base member with the same name.
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField(member, Members | BindingFlags.DeclaredOnly);
                var property = t.GetProperty(member, Members | BindingFlags.DeclaredOnly);
                if (field != null) field.SetValue(target, Parse(text, field.FieldType));
                else if (property != null) property.SetValue(target, Parse(text, property.PropertyType));
                else continue;
                return;
            }
            throw new ArgumentException("no member " + member + " on " + target.GetType().Name);
        }

        /// <summary>
        /// String is checked first, so text reaches a string member unchanged. Enum names are
        /// case-insensitive, and bool takes "true" or "false" in any case.
        /// </summary>
        private static object Parse(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(bool)) return bool.Parse(text);
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                // Three zeros are appended before indexing, so missing components become 0: "1,2"
                // read as a Vector3 gives (1, 2, 0). Extra components are ignored.
                float[] v = text.Split(',').Select(s => (float) Parse(s, typeof(float))).Concat(new float[3]).ToArray();
                return type == typeof(Vector2) ? (object) new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            }
            if (type.IsArray)
            {
                // Items split on every comma, so an array element cannot itself contain a comma,
                // such as a vector. Empty text gives one empty item.
                string[] items = text.Split(',');
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Parse(items[i], type.GetElementType()), i);
                return array;
            }
            // Uses the invariant culture, so "1.5" read as an int throws FormatException. A
            // non-primitive type throws FormatException too, which Call treats as a reason to try
            // another overload.
            if (type.IsPrimitive) return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            throw new FormatException("cannot read " + text + " as " + type.Name);
        }

        private static void Pointer(string[] words)
        {
            var data = new PointerEventData();
            // The screen position is optional: pointer down|up|drag path [x y]. An unknown action
            // word calls nothing.
            if (words.Length > 4) data.position = (Vector2) Parse(words[3] + "," + words[4], typeof(Vector2));
            // Copies the component list first, so a handler that adds or removes components does
            // not disturb the loop.
            foreach (var c in Find(words[2]).components.ToList())
            {
                if (words[1] == "down" && c is IPointerDownHandler down) down.OnPointerDown(data);
                if (words[1] == "up" && c is IPointerUpHandler up) up.OnPointerUp(data);
                if (words[1] == "drag" && c is IDragHandler drag) drag.OnDrag(data);
            }
        }

        /// <summary>
        /// A trigger contact, reported to the scripts of both objects with the other's collider.
        /// </summary>
        private static void Trigger(string message, GameObject a, GameObject b)
        {
            // Both sides hear the contact: each script on one object gets the message with the
            // other object's Collider, using snapshots of the component lists.
            foreach (var script in a.components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, message, b.GetComponent<Collider>());
            foreach (var script in b.components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, message, a.GetComponent<Collider>());
        }

        private static void Show(GameObject go)
        {
            var t = go.transform;
            Console.WriteLine(go.name + " active=" + go.activeSelf + " tag=" + go.tag + " position=" + t.position
                              + " rotation=" + t.eulerAngles + " scale=" + t.localScale);
            foreach (var c in go.components.Where(c => !(c is Transform)))
            {
                // Shows instance fields of any access except internal ones. Without DeclaredOnly,
                // inherited private fields of base classes are left out.
                var fields = c.GetType().GetFields(Members & ~BindingFlags.Static).Where(f => !f.IsAssembly);
                string enabled = c is Behaviour b ? " enabled=" + b.enabled : "";
                Console.WriteLine("  " + c.GetType().Name + enabled + ": "
                                  + string.Join(", ", fields.Select(f => f.Name.Replace("k__BackingField", "").Trim('<', '>') + "=" + Format(f.GetValue(c)))));
            }
        }

        internal static string Format(object value)
        {
            // The order of cases matters. A Unity object is matched before IEnumerable, so one
            // that is also enumerable prints as its name. A string is matched before IEnumerable,
            // so it is not printed character by character.
            switch (value)
            {
                case null:
                    return "null";
                case Object o:
                    // Uses the object's bool conversion, so a destroyed or missing object prints
                    // "null" rather than its name.
                    return o ? o.name : "null";
                case string s:
                    return s;
                case IEnumerable list:
                    // Recurses into elements, so a list of objects prints as "[Bike0, Bike1]".
                    return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
                default:
                    return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
