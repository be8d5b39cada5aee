// Stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour (activation, components, messages, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's GameObject and component classes: activation changes, new components and
	/// coroutines go through Engine, while GetComponent and SendMessage search the object's own
	/// component list and skip destroyed entries.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		// asset: part of a loaded prefab or a clone being made, not in the scene; keep: a root kept by DontDestroyOnLoad;
		// on: active in the scene as far as its behaviours were told; pending: made during a scene build.
		internal bool asset, keep, on, pending;
		bool mactiveSelf = true;

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string pname) : this(pname, false) { }

		internal GameObject(string pname, bool passet)
		{
			name = pname;
			asset = passet;
			on = !passet;
			if (!passet) Engine.Made(this);
			transform = new Transform();
			Attach(transform);
		}

		#region Activation

		public bool activeSelf { get { return mactiveSelf; } }
		internal bool activeSelfRaw { set { mactiveSelf = value; } }
		public bool activeInHierarchy { get { return mactiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool pvalue)
		{
			if (mactiveSelf == pvalue) return;
			mactiveSelf = pvalue;
			Engine.ActiveChanged(this);
		}

		public void SetActiveRecursively(bool pstate)
		{
			SetActive(pstate);
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(pstate);
		}

		#endregion
		#region Components

		Component Attach(Component pc)
		{
			pc.mgameObject = this;
			components.Add(pc);
			if (!asset)
			{
				Engine.live.Add(pc);
				if (on) Engine.Wake(pc);
			}
			return pc;
		}

		public Component AddComponent(Type ptype) { return Attach((Component)Activator.CreateInstance(ptype, true)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component[] GetComponents(Type ptype) { return components.Where(c => !c.destroyed && ptype.IsInstanceOfType(c)).ToArray(); }
		public Component GetComponent(Type ptype) { return GetComponents(ptype).FirstOrDefault(); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponentsInChildren(Type ptype, bool pincludeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(ptype, pincludeInactive, found);
			return found.ToArray();
		}

		void Collect(Type ptype, bool pincludeInactive, List<Component> pfound)
		{
			if (!pincludeInactive && !activeInHierarchy) return;
			pfound.AddRange(GetComponents(ptype));
			foreach (Transform child in transform) child.gameObject.Collect(ptype, pincludeInactive, pfound);
		}

		public T[] GetComponentsInChildren<T>(bool pincludeInactive = false) { return GetComponentsInChildren(typeof(T), pincludeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type ptype, bool pincludeInactive = false) { return GetComponentsInChildren(ptype, pincludeInactive).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool pincludeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), pincludeInactive); }

		#endregion
		#region Messages

		public void SendMessage(string pmethodName, SendMessageOptions poptions) { SendMessage(pmethodName, null, poptions); }

		// Every method of that name on every component; one without parameters is called even when a value is given.
		public void SendMessage(string pmethodName, object pvalue, SendMessageOptions poptions)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					if (c.destroyed) continue;
					var m = Engine.Methods(c.GetType(), pmethodName).FirstOrDefault(pm => Engine.Accepts(pm, pvalue));
					if (m == null) continue;
					received = true;
					Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { pvalue });
				}
			if (!received && poptions == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + pmethodName + " has no receiver!");
		}

		#endregion
	}

	public class Component : Object
	{
		internal GameObject mgameObject;
		internal bool awoken, started;

		public GameObject gameObject { get { return mgameObject; } }
		public Transform transform { get { return mgameObject.transform; } }
		public override string name { get { return mgameObject?.name; } set { mgameObject.name = value; } }
		public string tag { get { return mgameObject.tag; } set { mgameObject.tag = value; } }

		public T GetComponent<T>() { return mgameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool pincludeInactive = false) { return mgameObject.GetComponentInChildren<T>(pincludeInactive); }
		public T[] GetComponentsInChildren<T>(bool pincludeInactive = false) { return mgameObject.GetComponentsInChildren<T>(pincludeInactive); }

		public void SendMessage(string pmethodName, object pvalue, SendMessageOptions poptions) { mgameObject.SendMessage(pmethodName, pvalue, poptions); }
	}

	public class Behaviour : Component
	{
		bool menabled = true;
		internal bool enabledRaw { set { menabled = value; } }

		public bool enabled
		{
			get { return menabled; }
			set
			{
				if (menabled == value) return;
				menabled = value;
				if (awoken && !dying && !destroyed && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator proutine) { return Engine.StartCoroutine(this, proutine, null); }
		public Coroutine StartCoroutine(string pmethodName) { return StartCoroutine(pmethodName, null); }

		public Coroutine StartCoroutine(string pmethodName, object pvalue)
		{
			var m = Engine.Methods(GetType(), pmethodName).FirstOrDefault(pm => Engine.Accepts(pm, pvalue));
			if (m == null) { Debug.LogError("Coroutine '" + pmethodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, Engine.Invoke(this, m, m.GetParameters().Length == 0 ? null : new[] { pvalue }) as IEnumerator, pmethodName);
		}

		// Stops the coroutines started by that method name.
		public void StopCoroutine(string pmethodName) { Engine.StopCoroutines(this, pmethodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
	}
}
