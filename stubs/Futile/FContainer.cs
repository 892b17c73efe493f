// Stand-in for Futile's FContainer, FStage and FRenderer (outside code, the game's modified fork):
// containers keep their children in drawing order; a stage is the root of a tree and its renderer keeps
// the render partitions and the renderable layers the game registers in them (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class FContainer : FNode
{
	protected List<FNode> _childNodes = new List<FNode>();

	public FContainer()
	{
	}

	public virtual void AddChild(FNode node)
	{
		int index = _childNodes.IndexOf(node);
		if (index >= 0)
		{
			// Already a child: move it to the top
			_childNodes.RemoveAt(index);
			_childNodes.Add(node);
			return;
		}
		node.HandleAddedToContainer(this);
		_childNodes.Add(node);
		if (_isOnStage)
		{
			node.HandleAddedToStage();
		}
	}

	public void AddChildAtIndex(FNode node, int newIndex)
	{
		int index = _childNodes.IndexOf(node);
		if (index >= 0)
		{
			_childNodes.RemoveAt(index);
			_childNodes.Insert(Mathf.Clamp(newIndex, 0, _childNodes.Count), node);
			return;
		}
		node.HandleAddedToContainer(this);
		_childNodes.Insert(Mathf.Clamp(newIndex, 0, _childNodes.Count), node);
		if (_isOnStage)
		{
			node.HandleAddedToStage();
		}
	}

	public void AddChildAtStart(FNode node)
	{
		AddChildAtIndex(node, 0);
	}

	public void RemoveChild(FNode node)
	{
		if (!_childNodes.Contains(node))
		{
			return;
		}
		if (_isOnStage)
		{
			node.HandleRemovedFromStage();
		}
		node.HandleRemovedFromContainer();
		_childNodes.Remove(node);
	}

	public void RemoveAllChildren()
	{
		List<FNode> children = new List<FNode>(_childNodes);
		for (int i = 0; i < children.Count; i++)
		{
			RemoveChild(children[i]);
		}
	}

	public int GetChildCount()
	{
		return _childNodes.Count;
	}

	public FNode GetChildAt(int index)
	{
		return _childNodes[index];
	}

	public override void HandleAddedToStage()
	{
		if (_isOnStage)
		{
			return;
		}
		base.HandleAddedToStage();
		List<FNode> children = new List<FNode>(_childNodes);
		for (int i = 0; i < children.Count; i++)
		{
			children[i].HandleAddedToStage();
		}
	}

	public override void HandleRemovedFromStage()
	{
		if (!_isOnStage)
		{
			return;
		}
		base.HandleRemovedFromStage();
		List<FNode> children = new List<FNode>(_childNodes);
		for (int i = 0; i < children.Count; i++)
		{
			children[i].HandleRemovedFromStage();
		}
	}

	public override void DirtyHierarchy()
	{
		base.DirtyHierarchy();
		for (int i = 0; i < _childNodes.Count; i++)
		{
			_childNodes[i].DirtyHierarchy();
		}
	}

	public override void Redraw(bool shouldForceDirty, bool shouldUpdateDepth, bool shouldUpdateAlpha)
	{
		bool wasMatrixDirty = _isMatrixDirty;
		bool wasAlphaDirty = _isAlphaDirty;
		base.Redraw(shouldForceDirty, shouldUpdateDepth, shouldUpdateAlpha);
		bool forceChildren = shouldForceDirty || wasMatrixDirty;
		bool alphaChildren = shouldUpdateAlpha || wasAlphaDirty;
		for (int i = 0; i < _childNodes.Count; i++)
		{
			if (forceChildren || alphaChildren)
			{
				_childNodes[i].NeedsRedraw = true;
			}
			_childNodes[i].Redraw(forceChildren, shouldUpdateDepth, alphaChildren);
		}
	}

	internal override int AssignDepth(int nextDepth)
	{
		nextDepth = base.AssignDepth(nextDepth);
		for (int i = 0; i < _childNodes.Count; i++)
		{
			nextDepth = _childNodes[i].AssignDepth(nextDepth);
		}
		return nextDepth;
	}

	// Visits the visible nodes of this subtree in drawing order.
	internal void VisitVisible(System.Action<FNode> visit)
	{
		for (int i = 0; i < _childNodes.Count; i++)
		{
			FNode child = _childNodes[i];
			if (!child.isVisible || child.alpha <= 0)
			{
				continue;
			}
			visit(child);
			FContainer childContainer = child as FContainer;
			if (childContainer != null)
			{
				childContainer.VisitVisible(visit);
			}
		}
	}
}

public class FStage : FContainer
{
	private string _name;
	private FRenderer _renderer = new FRenderer();
	private Transform _transform;

	public FStage(string name)
	{
		_name = name;
		_transform = new GameObject("FStage (" + name + ")").transform;
	}

	public string name
	{
		get { return _name; }
	}

	public FRenderer renderer
	{
		get { return _renderer; }
	}

	// The Unity transform the stage's render objects hang under.
	public Transform transform
	{
		get { return _transform; }
	}
}

// A named render partition of a stage: the layers drawn together at one depth band.
public class FRenderPartition
{
	public readonly string name;
	public readonly int id;
	public readonly bool isDynamic;
	public readonly List<FRenderableLayerInterface> renderableLayers = new List<FRenderableLayerInterface>();

	public FRenderPartition(string name, int id, bool isDynamic)
	{
		this.name = name;
		this.id = id;
		this.isDynamic = isDynamic;
	}
}

// Something the renderer updates with its partition and depth each frame.
public interface FRenderableLayerInterface
{
	int SortOrder { get; }
	void Update(FRenderPartition partition, int depth);
}

public class FRenderer
{
	// Partition ids are shared by all stages, so that a stage can reuse another's partition id.
	private static int _nextPartitionId = 0;

	private List<FRenderPartition> _partitions = new List<FRenderPartition>();

	// Adds a partition and returns its id (the given one, or a new one when -1).
	public int AddPartition(string name, bool isDynamic, int partitionId = -1)
	{
		if (partitionId == -1)
		{
			partitionId = _nextPartitionId++;
		}
		else if (partitionId >= _nextPartitionId)
		{
			_nextPartitionId = partitionId + 1;
		}
		_partitions.Add(new FRenderPartition(name, partitionId, isDynamic));
		return partitionId;
	}

	public void AddRenderableLayer(int partitionId, FRenderableLayerInterface layer)
	{
		FRenderPartition partition = GetPartition(partitionId);
		if (partition != null && !partition.renderableLayers.Contains(layer))
		{
			partition.renderableLayers.Add(layer);
		}
	}

	public void RemoveRenderableLayer(int partitionId, FRenderableLayerInterface layer)
	{
		FRenderPartition partition = GetPartition(partitionId);
		if (partition != null)
		{
			partition.renderableLayers.Remove(layer);
		}
	}

	private FRenderPartition GetPartition(int partitionId)
	{
		for (int i = 0; i < _partitions.Count; i++)
		{
			if (_partitions[i].id == partitionId)
			{
				return _partitions[i];
			}
		}
		return null;
	}
}
