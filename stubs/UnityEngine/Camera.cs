// Stand-in for the Unity engine: the perspective camera (screen <-> world).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		// The first enabled camera on an active scene object tagged MainCamera.
		public static Camera main
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c != null && c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// Camera-space point at depth pdepth for a screen point ((0,0) bottom-left).
		Vector3 Local(Vector3 pscreen, float pdepth)
		{
			float th = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((pscreen.x / Screen.width * 2f - 1f) * th * aspect, (pscreen.y / Screen.height * 2f - 1f) * th, 1f) * pdepth;
		}

		public Ray ScreenPointToRay(Vector3 pposition)
		{
			Vector3 l = Local(pposition, nearClipPlane);
			return new Ray(transform.position + transform.rotation * l, transform.rotation * l);
		}

		public Vector3 ScreenToWorldPoint(Vector3 pposition)
		{
			return transform.position + transform.rotation * Local(pposition, pposition.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 pposition)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (pposition - transform.position);
			float th = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((l.x / (l.z * th * aspect) + 1f) * 0.5f * Screen.width, (l.y / (l.z * th) + 1f) * 0.5f * Screen.height, l.z);
		}
	}
}
