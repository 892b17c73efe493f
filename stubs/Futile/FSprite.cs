// Stand-in for Futile's atlases, elements, shaders, FSprite and FSpriteMesh (outside code, the game's
// modified fork). No images are loaded: every element name gives a blank placeholder element of a fixed
// size, so that sprites have a size to lay out with.
using System.Collections.Generic;
using UnityEngine;

public class FAtlas
{
	public readonly string name;

	public FAtlas(string name)
	{
		this.name = name;
	}
}

public class FAtlasElement
{
	// The size every placeholder element reports, in points.
	public const float PlaceholderSize = 32;

	public readonly string name;
	public readonly FAtlas atlas;
	public readonly Vector2 sourceSize = new Vector2(PlaceholderSize, PlaceholderSize);

	public FAtlasElement(string name, FAtlas atlas)
	{
		this.name = name;
		this.atlas = atlas;
	}
}

public class FAtlasManager
{
	private FAtlas _placeholderAtlas = new FAtlas("placeholder");
	private List<string> _loaded = new List<string>();

	public void LoadAtlas(string atlasPath, TextureFormat format, bool applyMipMaps)
	{
		Load(atlasPath);
	}

	public bool LoadImage(string imagePath)
	{
		Load(imagePath);
		return true;
	}

	public void LoadAtlasFromTexture(string name, Texture texture)
	{
		Load(name);
	}

	public void UnloadAtlas(string name)
	{
		_loaded.Remove(name);
	}

	public FAtlasElement GetElementWithName(string elementName)
	{
		return new FAtlasElement(elementName, _placeholderAtlas);
	}

	private void Load(string name)
	{
		if (!_loaded.Contains(name))
		{
			_loaded.Add(name);
		}
	}
}

public class FShader
{
	public static readonly FShader AlphaFringe = new FShader("AlphaFringe");
	public static readonly FShader AlphaFringeMasked = new FShader("AlphaFringeMasked");
	public static readonly FShader AlphaMask = new FShader("AlphaMask");
	public static readonly FShader Mask = new FShader("Mask");
	public static readonly FShader Canvas = new FShader("Canvas");
	public static readonly FShader Textured = new FShader("Textured");
	public static readonly FShader InstancedSprite = new FShader("InstancedSprite");

	public readonly string name;
	private Shader _shader;

	public FShader(string name)
	{
		this.name = name;
	}

	public Shader shader
	{
		get
		{
			if (_shader == null)
			{
				_shader = Shader.Find(name);
			}
			return _shader;
		}
	}
}

public class FSprite : FNode
{
	protected FAtlasElement _element;
	protected FShader _shader;
	protected int _partitionId;
	protected int _layer;
	protected Color32 _color = Futile.white;

	public FSprite(string elementName) : this(elementName, FShader.AlphaFringe, 0, 0)
	{
	}

	public FSprite(string elementName, int partitionId, int layer) : this(elementName, FShader.AlphaFringe, partitionId, layer)
	{
	}

	public FSprite(string elementName, FShader shader, int partitionId, int layer)
	{
		_element = Futile.atlasManager.GetElementWithName(elementName);
		_shader = shader;
		_partitionId = partitionId;
		_layer = layer;
	}

	public Color32 color
	{
		get { return _color; }
		set
		{
			_color = value;
			_isAlphaDirty = true;
			_needsRedraw = true;
		}
	}

	public float width
	{
		get { return _scaleX * _element.sourceSize.x; }
		set { scaleX = value / _element.sourceSize.x; }
	}

	public float height
	{
		get { return _scaleY * _element.sourceSize.y; }
		set { scaleY = value / _element.sourceSize.y; }
	}
}

// A textured quad mesh made from an element, drawn by FInstancedSprite.
public class FSpriteMesh
{
	private FAtlasElement _element;
	private Mesh _mesh;

	public FSpriteMesh(string elementName)
	{
		_element = Futile.atlasManager.GetElementWithName(elementName);
	}

	public float Width
	{
		get { return _element.sourceSize.x; }
	}

	public float Height
	{
		get { return _element.sourceSize.y; }
	}

	public Mesh Mesh
	{
		get
		{
			if (_mesh == null)
			{
				_mesh = new Mesh();
			}
			return _mesh;
		}
	}

	public Texture Texture
	{
		get { return null; }
	}
}
