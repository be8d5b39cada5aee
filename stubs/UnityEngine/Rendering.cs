// Stand-in for the Unity engine: rendering data (mesh, material, shader, textures, renderers); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

	public class Mesh : Object
	{
		internal Vector3[] mvertices = new Vector3[0];
		internal int[] mtriangles = new int[0];
		Vector2[] muv = new Vector2[0];

		public Bounds bounds { get; set; }
		// The getters return copies, as in Unity.
		public Vector3[] vertices { get { return (Vector3[])mvertices.Clone(); } set { mvertices = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
		public int[] triangles { get { return (int[])mtriangles.Clone(); } set { mtriangles = (int[])(value ?? new int[0]).Clone(); } }
		public Vector2[] uv { get { return (Vector2[])muv.Clone(); } set { muv = (Vector2[])(value ?? new Vector2[0]).Clone(); } }

		public void RecalculateBounds() { bounds = Bounds.Around(mvertices); }

		// Nothing is lit, so there are no normals to keep.
		public void RecalculateNormals() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string pname) { return new Shader { name = pname }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader pshader) { shader = pshader; }
		public Material(Material psource)
		{
			shader = psource.shader;
			name = psource.name;
			colors = new Dictionary<string, Color>(psource.colors);
			textures = new Dictionary<string, Texture>(psource.textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string pname, Color pcolor) { colors[pname] = pcolor; }
		public Color GetColor(string pname) { return colors.TryGetValue(pname, out Color c) ? c : new Color(0, 0, 0, 0); }
		public void SetTexture(string pname, Texture ptexture) { textures[pname] = ptexture; }
		public Texture GetTexture(string pname) { return textures.TryGetValue(pname, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public Material sharedMaterial;
		bool mowned;

		// Unity: the first read copies the shared material, so changes stay on this renderer.
		public Material material
		{
			get
			{
				if (!mowned && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); mowned = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; mowned = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour { }

	public static class Graphics
	{
		public static void DrawMesh(Mesh pmesh, Matrix4x4 pmatrix, Material pmaterial, int player) { }
	}
}
