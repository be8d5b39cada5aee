// Stand-in for the Unity engine: its inner workings (scene components, message calls, lifecycle, Destroy,
// coroutines and their yield instructions, level loading, the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float pseconds) { seconds = pseconds; } }
	public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } public float progress { get { return isDone ? 1f : 0f; } } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	internal static class Engine
	{
		// Components of scene objects in the order they were added (destroyed ones leave at the end of the frame).
		internal static readonly List<Component> live = new List<Component>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string level;
		// Tolerance for times reached by adding frames of 1/60 s.
		const float Epsilon = 1E-04f;
		static AsyncOperation levelOperation;

		#region Message calls

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> calls = new Dictionary<(Type, string), MethodInfo>();

		// The methods of that name (at most one parameter) of the most derived class declaring any.
		internal static MethodInfo[] Methods(Type ptype, string pname)
		{
			if (methods.TryGetValue((ptype, pname), out MethodInfo[] found)) return found;
			found = new MethodInfo[0];
			for (Type t = ptype; t != null && found.Length == 0; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == pname && m.GetParameters().Length <= 1).ToArray();
			return methods[(ptype, pname)] = found;
		}

		internal static bool Accepts(MethodInfo pm, object pvalue)
		{
			ParameterInfo[] ps = pm.GetParameters();
			return ps.Length == 0 || (pvalue == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(pvalue));
		}

		// Exceptions are logged and the frame goes on, as in Unity.
		internal static object Invoke(Component pc, MethodInfo pm, object[] pargs)
		{
			try { return pm.Invoke(pc, pargs); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static object Call(Component pc, string pname)
		{
			Type t = pc.GetType();
			if (!calls.TryGetValue((t, pname), out MethodInfo m)) calls[(t, pname)] = m = Methods(t, pname).FirstOrDefault(pm => pm.GetParameters().Length == 0);
			return m == null ? null : Invoke(pc, m, null);
		}

		#endregion
		#region Lifecycle

		internal static void Wake(Component pc)
		{
			if (pc.awoken) return;
			pc.awoken = true;
			Call(pc, "Awake");
			if (pc is Behaviour b && b.enabled && !pc.dying && pc.gameObject.on) Call(pc, "OnEnable");
		}

		internal static void ActiveChanged(GameObject pgo)
		{
			if (pgo.asset || pgo.pending || pgo.dying || pgo.destroyed) return;
			if (pgo.activeInHierarchy) Activated(pgo); else Deactivated(pgo);
		}

		static void Activated(GameObject pgo)
		{
			if (pgo.on || pgo.pending) return;
			pgo.on = true;
			foreach (Component c in pgo.components.ToArray())
			{
				if (!pgo.on) return;
				if (c.dying) continue;
				if (!c.awoken) Wake(c);
				else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
			}
			foreach (Transform child in pgo.transform)
				if (pgo.on && child.gameObject.activeSelf) Activated(child.gameObject);
		}

		static void Deactivated(GameObject pgo)
		{
			if (!pgo.on) return;
			pgo.on = false;
			foreach (Component c in pgo.components.ToArray())
			{
				if (c is Behaviour b && b.enabled && c.awoken && !c.dying) Call(c, "OnDisable");
				if (c is MonoBehaviour mb) StopCoroutines(mb, null);
			}
			foreach (Transform child in pgo.transform) Deactivated(child.gameObject);
		}

		// A detached hierarchy (a clone) joins the scene: Awake and OnEnable where active (during a build, after it).
		internal static void AddToScene(GameObject proot)
		{
			foreach (GameObject go in Subtree(proot))
			{
				go.asset = false;
				live.AddRange(go.components);
				Made(go);
			}
			ActiveChanged(proot);
		}

		// Objects made while a scene is built are active, but Awake and OnEnable run when the build is over,
		// as when Unity loads a scene (so Awake finds every object of the scene).
		static int building;
		static readonly List<GameObject> built = new List<GameObject>();

		internal static void Build(Action pbuilder)
		{
			building++;
			try { pbuilder(); }
			finally { building--; }
			if (building > 0) return;
			GameObject[] made = built.ToArray();
			built.Clear();
			foreach (GameObject go in made) go.pending = false;
			foreach (GameObject go in made) ActiveChanged(go);
		}

		internal static void Made(GameObject pgo)
		{
			if (building == 0) return;
			pgo.on = false;
			pgo.pending = true;
			built.Add(pgo);
		}

		static List<GameObject> Subtree(GameObject pgo)
		{
			List<GameObject> tree = new List<GameObject> { pgo };
			for (int i = 0; i < tree.Count; i++)
				foreach (Transform child in tree[i].transform) tree.Add(child.gameObject);
			return tree;
		}

		#endregion
		#region Destroy

		internal static void Destroy(Object po, float pdelay)
		{
			if (po == null || po.dying) return;
			float at = Time.time + pdelay;
			int i = doomed.FindIndex(d => ReferenceEquals(d.Key, po));
			if (i < 0) doomed.Add(new KeyValuePair<Object, float>(po, at));
			else if (at < doomed[i].Value) doomed[i] = new KeyValuePair<Object, float>(po, at);
		}

		// Destroys at once: a GameObject with its children, a component, or an asset. A second call does nothing.
		internal static void DestroyNow(Object po)
		{
			if (po == null || po.dying || po is Transform) return;
			po.dying = true;
			if (po is GameObject go)
			{
				List<GameObject> tree = Subtree(go);
				foreach (GameObject g in tree) { g.dying = true; g.components.ForEach(c => c.dying = true); }
				foreach (GameObject g in tree) g.components.ToArray().ToList().ForEach(Unload);
				go.transform.Attach(null);
				tree.ForEach(g => { g.on = false; g.destroyed = true; });
			}
			else if (po is Component c)
			{
				Unload(c);
				c.gameObject.components.Remove(c);
			}
			else po.destroyed = true;
		}

		static void Unload(Component pc)
		{
			pc.dying = true;
			if (pc is Behaviour b && b.enabled && pc.awoken && pc.gameObject.on) Call(pc, "OnDisable");
			if (pc.awoken) Call(pc, "OnDestroy");
			if (pc is MonoBehaviour mb) StopCoroutines(mb, null);
			pc.destroyed = true;
		}

		#endregion
		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour powner, IEnumerator proutine, string pmethod)
		{
			if (proutine == null) return null;
			if (!powner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + powner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = powner, routine = proutine, method = pmethod };
			routines.Add(co);
			Step(co);
			return co;
		}

		// Runs the coroutine to its next yield.
		static void Step(Coroutine pco)
		{
			pco.frame = Time.frameCount;
			bool more;
			try { more = pco.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || pco.done) { Finish(pco); return; }
			object y = pco.routine.Current;
			pco.wait = y is IEnumerator nested ? StartCoroutine(pco.owner, nested, null) : y;
			if (y is WaitForSeconds w) pco.resumeAt = Time.time + w.seconds;
		}

		static void Finish(Coroutine pco)
		{
			pco.done = true;
			routines.Remove(pco);
		}

		internal static void StopCoroutines(MonoBehaviour powner, string pmethod)
		{
			foreach (Coroutine co in routines.ToArray())
				if (ReferenceEquals(co.owner, powner) && (pmethod == null || co.method == pmethod)) Finish(co);
		}

		// Resumes, once per frame and not in the frame they yielded, the coroutines whose wait is over.
		static void ResumeCoroutines()
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done || co.frame == Time.frameCount) continue;
				if (co.owner.dying || !co.owner.gameObject.on) { Finish(co); continue; }
				bool ready;
				switch (co.wait)
				{
					case WaitForSeconds _: ready = Time.time >= co.resumeAt - Epsilon; break;
					case Coroutine c: ready = c.done; break;
					case AsyncOperation op: ready = op.isDone; break;
					case WWW www: ready = www.Wait(); break;
					default: ready = true; break;
				}
				if (ready) Step(co);
			}
		}

		#endregion
		#region Frame and levels

		internal static AsyncOperation LoadLevel(string pname)
		{
			level = pname;
			return levelOperation = new AsyncOperation();
		}

		internal static IEnumerable<GameObject> Roots()
		{
			return live.OfType<Transform>().Where(t => !t.destroyed && t.parent == null).Select(t => t.gameObject).ToList();
		}

		// Calls the method on every enabled, active behaviour that was in the scene when the pass began.
		static void Pass(string pmethod, bool pstart = false)
		{
			for (int i = 0, n = live.Count; i < n; i++)
			{
				Component c = live[i];
				if (!(c is Behaviour b) || !b.enabled || c.dying || !c.gameObject.on || (pstart ? c.started : !c.started)) continue;
				if (pstart) c.started = true;
				if (Call(c, pmethod) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
		}

		internal static void Frame()
		{
			Time.frameCount++;
			Pass("Start", true);
			Pass("FixedUpdate");
			Physics.Step(Time.deltaTime);
			Pass("Update");
			ResumeCoroutines();
			Pass("LateUpdate");
			for (int i; (i = doomed.FindIndex(d => d.Value - Epsilon <= Time.time)) >= 0;)
			{
				Object o = doomed[i].Key;
				doomed.RemoveAt(i);
				DestroyNow(o);
			}
			if (level != null)
			{
				string name = level;
				AsyncOperation op = levelOperation;
				level = null;
				foreach (GameObject root in Roots()) if (!root.keep) DestroyNow(root);
				if (builders.TryGetValue(name, out Action build)) Build(build);
				else Debug.LogError("Level '" + name + "' couldn't be loaded");
				op.isDone = true;
			}
			live.RemoveAll(c => c.destroyed);
			Input.EndFrame();
		}

		// Back to an empty scene at time 0 (every root destroyed at once).
		internal static void Reset()
		{
			foreach (GameObject root in Roots()) DestroyNow(root);
			live.Clear();
			routines.Clear();
			doomed.Clear();
			built.Clear();
			builders.Clear();
			level = null;
			Time.frameCount = 0;
		}

		#endregion
	}
}
