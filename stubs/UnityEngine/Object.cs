// Stand-in for the Unity engine: Object (name, fake null, Destroy, Instantiate, Find), attributes, small enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string pmenuName) { } }

	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		string mname = "";
		// dying: its destruction runs (OnDestroy); destroyed: gone, compares equal to null.
		internal bool dying, destroyed;

		public virtual string name { get { return mname; } set { mname = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object pother) { return pother is Object ? ReferenceEquals(this, pother) : pother == null && destroyed; }
		public override int GetHashCode() { return id; }

		static bool Dead(Object po) { return ReferenceEquals(po, null) || po.destroyed; }
		public static bool operator ==(Object pa, Object pb) { return Dead(pa) || Dead(pb) ? Dead(pa) && Dead(pb) : ReferenceEquals(pa, pb); }
		public static bool operator !=(Object pa, Object pb) { return !(pa == pb); }
		public static implicit operator bool(Object po) { return !Dead(po); }

		#region Destroy

		// Deferred to the end of the frame (or of the frame in which the delay has passed).
		public static void Destroy(Object pobj, float pt = 0f) { Engine.Destroy(pobj, pt); }

		public static void DontDestroyOnLoad(Object ptarget)
		{
			GameObject go = ptarget as GameObject ?? (ptarget as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		#endregion
		#region Find

		public static Object[] FindObjectsOfType(Type ptype)
		{
			List<Object> found = new List<Object>();
			foreach (Component c in Engine.live)
			{
				if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
				if (ptype == typeof(GameObject)) { if (c is Transform) found.Add(c.gameObject); }
				else if (ptype.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type ptype) { return FindObjectsOfType(ptype).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		#endregion
		#region Instantiate

		public static Object Instantiate(Object poriginal) { return Clone(poriginal, null, Quaternion.identity); }
		public static Object Instantiate(Object poriginal, Vector3 pposition, Quaternion protation) { return Clone(poriginal, pposition, protation); }

		static Object Clone(Object poriginal, Vector3? pposition, Quaternion protation)
		{
			GameObject src = poriginal as GameObject ?? (poriginal as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)poriginal.MemberwiseClone();
				copy.name = poriginal.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = pposition ?? src.transform.position;
			root.transform.localRotation = pposition.HasValue ? protation : src.transform.rotation;
			Engine.AddToScene(root);
			return poriginal is Component ? map[poriginal] : root;
		}

		static GameObject CloneTree(GameObject psrc, Transform pparent, Dictionary<Object, Object> pmap)
		{
			GameObject go = new GameObject(psrc.name, true) { tag = psrc.tag, layer = psrc.layer, activeSelfRaw = psrc.activeSelf };
			Transform t = go.transform, st = psrc.transform;
			pmap[psrc] = go;
			pmap[st] = t;
			t.Attach(pparent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in psrc.components)
				if (!(c is Transform)) pmap[c] = go.AddComponent(c.GetType());
			for (int i = 0; i < st.childCount; i++) CloneTree(st.GetChild(i).gameObject, t, pmap);
			return go;
		}

		// Engine-owned fields (above Component) are not copied but enabled; engine components copy all their fields,
		// scripts their public and [SerializeField] ones.
		static void CopyFields(Component psrc, Component pdst, Dictionary<Object, Object> pmap)
		{
			if (psrc is Behaviour b) ((Behaviour)pdst).enabledRaw = b.enabled;
			bool engine = psrc.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = psrc.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
						f.SetValue(pdst, Remap(f.GetValue(psrc), pmap));
		}

		static object Remap(object pvalue, Dictionary<Object, Object> pmap)
		{
			if (pvalue is Object o) return pmap.TryGetValue(o, out Object clone) ? clone : o;
			if (pvalue is Array a)
			{
				Array copy = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), pmap), i);
				return copy;
			}
			if (pvalue is IList l && pvalue.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(pvalue.GetType());
				foreach (object e in l) copy.Add(Remap(e, pmap));
				return copy;
			}
			return pvalue;
		}

		#endregion
	}
}
