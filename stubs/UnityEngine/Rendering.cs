// Stand-in for UnityEngine's rendering types (outside code): Mesh, MeshFilter, Renderer, MeshRenderer, SpriteRenderer,
// Material, Shader, Texture, Texture2D, RenderTexture, Camera, Graphics and their enums. There is no GPU here:
// they are plain objects that keep what they are given; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off,
		On
	}

	public enum GraphicsDeviceType
	{
		Null = 4,
		OpenGLES2 = 8
	}
}

namespace UnityEngine
{
	public enum MeshTopology
	{
		Triangles = 0,
		Quads = 2
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGBA32 = 4
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Color32[] colors32;
		public int[] triangles;
		public Vector2[] uv;
		public Vector2[] uv2;
		public Bounds bounds;

		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			triangles = indices;
		}

		public void UploadMeshData(bool markNoLongerReadable)
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public bool receiveShadows = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		private static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

		// Every name finds a shader: one per name.
		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!propertyIds.TryGetValue(name, out id))
			{
				id = propertyIds.Count + 1;
				propertyIds[name] = id;
			}
			return id;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public int renderQueue = -1;
		public Texture mainTexture;
		private readonly Dictionary<int, object> properties = new Dictionary<int, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public void SetFloat(string name, float value)
		{
			properties[Shader.PropertyToID(name)] = value;
		}

		public void SetFloat(int nameID, float value)
		{
			properties[nameID] = value;
		}

		public void SetColor(int nameID, Color value)
		{
			properties[nameID] = value;
		}

		public void SetTexture(string name, Texture value)
		{
			properties[Shader.PropertyToID(name)] = value;
		}

		public void SetVectorArray(string name, Vector4[] values)
		{
			properties[Shader.PropertyToID(name)] = values;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// Keeps a real pixel array (bottom row first, as Unity's) that reads and writes go through.
	public class Texture2D : Texture
	{
		private Color32[] pixels;

		public Texture2D(int width, int height)
			: this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			pixels = (Color32[])colors.Clone();
		}

		// Nothing is ever drawn: the pixels stay as they are.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		// The pixels as a PNG, encoded by SixLabors.ImageSharp 2.1.13 (top row first, as a PNG keeps them).
		public byte[] EncodeToPNG()
		{
			using (var image = new SixLabors.ImageSharp.Image<SixLabors.ImageSharp.PixelFormats.Rgba32>(width, height))
			using (var stream = new System.IO.MemoryStream())
			{
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						Color32 pixel = pixels[(height - 1 - y) * width + x];
						image[x, y] = new SixLabors.ImageSharp.PixelFormats.Rgba32(pixel.r, pixel.g, pixel.b, pixel.a);
					}
				}
				SixLabors.ImageSharp.ImageExtensions.SaveAsPng(image, stream);
				return stream.ToArray();
			}
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture GetTemporary(int width, int height)
		{
			return new RenderTexture(width, height, 0);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}

		public void Release()
		{
		}
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public int cullingMask = -1;
		public Color backgroundColor;

		public void Render()
		{
		}
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
		{
		}
	}
}
