// Stand-in for Futile's facet nodes and render layers (outside code, the game's modified fork): the
// base of the game's FGeoSprite. FGeoSprite reaches into these internals; since nothing is drawn, a
// facet node never gets facets in a render layer (_firstFacetIndex stays -1), so it never fills vertices.
using UnityEngine;

public enum FFacetType
{
	Triangle,
	Quad
}

// What a facet node is drawn with: the facet type, shader, atlas, layer, sub-partition and the node
// whose space the render layer lives in (null for world space).
public class FFacetRenderContext
{
	public readonly FFacetType facetType;
	public readonly FShader shader;
	public readonly FAtlas atlas;
	public readonly int layer;
	public readonly int subPartitionId;
	public readonly FNode transform;

	public FFacetRenderContext(FFacetType facetType, FShader shader, FAtlas atlas, int layer, int subPartitionId, FNode transform)
	{
		this.facetType = facetType;
		this.shader = shader;
		this.atlas = atlas;
		this.layer = layer;
		this.subPartitionId = subPartitionId;
		this.transform = transform;
	}
}

public class FFacetRenderLayer
{
	public Vector3[] vertices = new Vector3[0];
	public Vector3[] normals = new Vector3[0];
	public Color32[] colors = new Color32[0];
	public FStage stage;

	public void HandleVertsChange()
	{
	}

	public void HandleColorsChange()
	{
	}
}

public class FTriangleRenderLayer : FFacetRenderLayer
{
	// Frees pooled meshes (there are none).
	public static void PruneMeshPool()
	{
	}
}

public class FQuadRenderLayer : FFacetRenderLayer
{
	// Frees pooled meshes (there are none).
	public static void PruneMeshPool()
	{
	}
}

public class FFacetNode : FNode
{
	protected FFacetRenderContext _context;
	protected int _partitionId;
	protected int _numberOfFacetsNeeded;
	protected FFacetRenderLayer _renderLayer;
	protected int _firstFacetIndex = -1;

	protected void Init(int partitionId, FFacetRenderContext context, int numberOfFacetsNeeded)
	{
		_partitionId = partitionId;
		_context = context;
		_numberOfFacetsNeeded = numberOfFacetsNeeded;
	}

	public int partitionId
	{
		get { return _partitionId; }
		set
		{
			_partitionId = value;
			_needsRedraw = true;
		}
	}

	public int firstFacetIndex
	{
		get { return _firstFacetIndex; }
	}

	// True while the node's partition rebuilds its render layers (never, as nothing is drawn).
	protected bool IsPartitionRebuilding
	{
		get { return false; }
	}

	// Asks the render partition for facets; no render layer hands any out.
	protected void UpdateFacets()
	{
		_firstFacetIndex = -1;
	}

	public virtual void ReserveFacets()
	{
	}
}
