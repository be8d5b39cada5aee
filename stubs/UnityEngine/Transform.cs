// Stand-in for the Unity engine: Transform (hierarchy, local and world pose).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 mlocalPosition = Vector3.zero, mlocalScale = Vector3.one;
		Quaternion mlocalRotation = Quaternion.identity;
		Transform mparent;
		readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		#region Hierarchy

		public Transform parent
		{
			get { return mparent; }
			set
			{
				if (ReferenceEquals(value, mparent)) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				if ((object)value != null) { Vector3 ps = value.lossyScale; s = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z)); }
				mlocalScale = s;
				Engine.ActiveChanged(gameObject);
			}
		}

		static float Div(float pa, float pb) { return pb == 0f ? pa : pa / pb; }

		// Sets the parent, keeping the local pose.
		internal void Attach(Transform pparent)
		{
			if (mparent != null) mparent.children.Remove(this);
			mparent = pparent;
			if (pparent != null) pparent.children.Add(this);
		}

		public Transform root { get { return mparent == null ? this : mparent.root; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index outside 0 to childCount - 1 throws the List indexer's
		/// ArgumentOutOfRangeException in this stub, while Unity throws a UnityException saying the
		/// child is out of bounds.
		/// </summary>
		public Transform GetChild(int pindex) { return children[pindex]; }
		/// <summary>
		/// Enumerates a copy of the child list taken at the call, so children reparented inside a
		/// foreach are all still visited; Unity walks the live children, where reparenting inside
		/// the loop skips some.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// A child by name, or a path of names separated by '/'.
		public Transform Find(string pname)
		{
			Transform t = this;
			foreach (string part in pname.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		#endregion
		#region Pose

		public Vector3 localPosition { get { return mlocalPosition; } set { mlocalPosition = value; } }
		public Quaternion localRotation { get { return mlocalRotation; } set { mlocalRotation = value; } }
		public Vector3 localScale { get { return mlocalScale; } set { mlocalScale = value; } }
		public Vector3 localEulerAngles { get { return mlocalRotation.eulerAngles; } set { mlocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return mparent == null ? mlocalPosition : mparent.localToWorldMatrix.MultiplyPoint3x4(mlocalPosition); }
			set { mlocalPosition = mparent == null ? value : mparent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return mparent == null ? mlocalRotation : mparent.rotation * mlocalRotation; }
			set { mlocalRotation = mparent == null ? value : Quaternion.Inverse(mparent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return mparent == null ? mlocalScale : Vector3.Scale(mparent.lossyScale, mlocalScale); } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(mlocalPosition, mlocalRotation, mlocalScale);
				return mparent == null ? m : mparent.localToWorldMatrix * m;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		#endregion
		#region Moves and conversions

		public void Rotate(Vector3 peulerAngles, Space prelativeTo = Space.Self) { Turn(Quaternion.Euler(peulerAngles), prelativeTo); }
		public void Rotate(Vector3 paxis, float pangle, Space prelativeTo = Space.Self) { Turn(Quaternion.AngleAxis(pangle, paxis), prelativeTo); }

		void Turn(Quaternion pq, Space prelativeTo)
		{
			if (prelativeTo == Space.Self) mlocalRotation = mlocalRotation * pq;
			else rotation = pq * rotation;
		}

		public void LookAt(Transform ptarget) { LookAt(ptarget.position, Vector3.up); }
		public void LookAt(Vector3 pworldPosition) { LookAt(pworldPosition, Vector3.up); }
		public void LookAt(Vector3 pworldPosition, Vector3 pworldUp) { rotation = Quaternion.LookRotation(pworldPosition - position, pworldUp); }

		public void Translate(Vector3 ptranslation, Space prelativeTo = Space.Self)
		{
			position += prelativeTo == Space.Self ? TransformDirection(ptranslation) : ptranslation;
		}

		public Vector3 TransformDirection(Vector3 pdirection) { return rotation * pdirection; }
		public Vector3 InverseTransformDirection(Vector3 pdirection) { return Quaternion.Inverse(rotation) * pdirection; }
		public Vector3 TransformPoint(Vector3 pposition) { return localToWorldMatrix.MultiplyPoint3x4(pposition); }
		public Vector3 InverseTransformPoint(Vector3 pposition) { return worldToLocalMatrix.MultiplyPoint3x4(pposition); }

		#endregion
	}
}
