// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, messages by name, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string method, object arg = null)
        {
            var m = Engine.Find(GetType(), method, arg != null);
            return m == null ? null : Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, method, arg), method);
        }
        public void StopCoroutine(string method) => Engine.StopRoutines(this, method);
        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Engine.now + time });
        public void InvokeRepeating(string method, float time, float rate) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Engine.now + time, rate = rate, repeat = true });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == method);
        public bool IsInvoking(string method) => Engine.invokes.Any(i => i.owner == (object)this && i.method == method);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int frame;
        internal double until = -1;
        internal Coroutine waitFor;
    }

    internal static partial class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public bool repeat; }
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                found = all.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
            }
            return methods[(type, name, withArg)] = found;
        }

        // Calls a method by name (any visibility, base classes too); errors are printed, as the engine logs them.
        internal static object Call(object target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name, arg != null);
            if (m == null) return null;
            var ps = m.GetParameters();
            try { return m.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) }); }
            catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e, target.GetType().Name + "." + name); return null; }
        }

        internal static object Convert(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            return v is IConvertible && typeof(IConvertible).IsAssignableFrom(t) ? System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture) : v;
        }

        internal static void Report(Exception e, string where) => Console.Error.WriteLine("Exception in " + where + ": " + e);

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy) { Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = owner, method = method };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, string method)
        {
            foreach (var c in routines) if (c.owner == (object)owner && (method == null || c.method == method)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            c.endOfFrame = false; c.waitFor = null; c.until = -1;
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex, "coroutine of " + c.owner.GetType().Name); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
                switch (e.Current)
                {
                    // This stub's WWW has finished loading when it is built, so the coroutine goes
                    // on in the same step instead of waiting as in Unity.
                    case WWW _: continue;
                    case IEnumerator inner: c.stack.Push(inner); continue;
                    case Coroutine other: if (other.done) continue; c.waitFor = other; break;
                    case WaitForSeconds w: c.until = now + w.seconds; break;
                    case WaitForEndOfFrame _: c.endOfFrame = true; break;
                }
                c.frame = frameCount;
                return;
            }
        }

        internal static void RunRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done || c.endOfFrame != endOfFrame) continue;
                if (!endOfFrame && (c.frame >= frameCount || (c.waitFor != null && !c.waitFor.done) || (c.until >= 0 && now < c.until - 1e-6))) continue;
                Advance(c);
            }
        }

        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
                while (invokes.Contains(i) && now >= i.due - 1e-6)
                {
                    if (!i.owner) { invokes.Remove(i); break; }
                    if (i.repeat) i.due += Math.Max(i.rate, 1e-4); else invokes.Remove(i);
                    Call(i.owner, i.method);
                }
        }
    }
}
