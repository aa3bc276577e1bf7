// Stand-in for the Unity engine: cameras, renderers, materials, textures, meshes, projectors, text meshes and
// GUI textures. They hold their values; nothing is drawn, as there is no renderer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Whether the pixels last set are on the texture that would be drawn: only Apply puts them there.</summary>
		public bool applied { get; private set; } = true;

		/// <summary>With no renderer there is nothing on the screen to read: the pixels stay blank, but are set.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			applied = false;
		}

		public void Apply()
		{
			applied = true;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { mTextures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return mTextures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { mOffsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 o;
			return mOffsets.TryGetValue(propertyName, out o) ? o : new Vector2(0, 0);
		}
	}

	public class Renderer : Component
	{
		private Material mMaterial;
		public bool enabled = true;

		/// <summary>
		/// A renderer with no material set gets a new blank one here; Unity gives a copy of its
		/// shared material.
		/// </summary>
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public Vector4[] tangents;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Projector : Behaviour
	{
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The camera of the active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				// The camera is not checked for being enabled; Unity's Camera.main returns only an
				// enabled one.
				GameObject o = Engine.Objects.FirstOrDefault(x => x.tag == "MainCamera" && x.activeInHierarchy && x.camera != null);
				return o == null ? null : o.camera;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>A screen point (pixels from the bottom left, z the distance in front) through this perspective camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfHeight = p.z * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * halfWidth, (2 * p.y / Screen.height - 1) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}
	}
}
