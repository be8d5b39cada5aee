// Stand-in for the Unity engine: rendering data (mesh, material, shader, textures, renderers); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Loop = 2 }

	public enum AnisotropicFiltering { Enable = 1 }

	public class Mesh : Object
	{
		internal Vector3[] mvertices = new Vector3[0];
		internal int[] mtriangles = new int[0];

		// The getters return copies, as in Unity.
		public Vector3[] vertices { get { return (Vector3[])mvertices.Clone(); } set { mvertices = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
		public int[] triangles { get { return (int[])mtriangles.Clone(); } set { mtriangles = (int[])(value ?? new int[0]).Clone(); } }
		// Nothing reads the uv or the bounds back, so they are not kept.
		public Vector2[] uv { set { } }

		public void RecalculateBounds() { }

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
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader pshader) { shader = pshader; }
		public Material(Material psource)
		{
			shader = psource.shader;
			name = psource.name;
			textures = new Dictionary<string, Texture>(psource.textures);
		}

		// Nothing is drawn, so colours are not kept.
		public void SetColor(string pname, Color pcolor) { }
		public void SetTexture(string pname, Texture ptexture) { textures[pname] = ptexture; }
		public Texture GetTexture(string pname) { return textures.TryGetValue(pname, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		// Nothing is drawn or reads the material back, so it is not kept.
		public Material material { set { } }
	}

	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour { }

	public static class Graphics
	{
		public static void DrawMesh(Mesh pmesh, Matrix4x4 pmatrix, Material pmaterial, int player) { }
	}
}
