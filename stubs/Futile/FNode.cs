// Stand-in for Futile's FNode and FMatrix (outside code, the game's modified fork): the node tree's
// transforms, alpha (an int 0..255), visibility, stage membership and the per-node update and touch hooks.
// Nothing is drawn; the matrices are real because the game hit-tests and converts coordinates with them.
using System;
using UnityEngine;

public class FMatrix
{
	public float a = 1;
	public float b = 0;
	public float c = 0;
	public float d = 1;
	public float tx = 0;
	public float ty = 0;

	public FMatrix()
	{
	}

	public FMatrix(float a, float b, float c, float d, float tx, float ty)
	{
		Set(a, b, c, d, tx, ty);
	}

	public void Set(float a, float b, float c, float d, float tx, float ty)
	{
		this.a = a;
		this.b = b;
		this.c = c;
		this.d = d;
		this.tx = tx;
		this.ty = ty;
	}

	public void CopyValues(FMatrix other)
	{
		Set(other.a, other.b, other.c, other.d, other.tx, other.ty);
	}

	public bool SameValues(FMatrix other)
	{
		return a == other.a && b == other.b && c == other.c && d == other.d && tx == other.tx && ty == other.ty;
	}

	// This = parent * child: points of the child's space go first through child, then through parent.
	public void ConcatAndCopyValues(FMatrix parent, FMatrix child)
	{
		Set(parent.a * child.a + parent.c * child.b,
			parent.b * child.a + parent.d * child.b,
			parent.a * child.c + parent.c * child.d,
			parent.b * child.c + parent.d * child.d,
			parent.a * child.tx + parent.c * child.ty + parent.tx,
			parent.b * child.tx + parent.d * child.ty + parent.ty);
	}

	public void InvertAndCopyValues(FMatrix other)
	{
		float det = other.a * other.d - other.b * other.c;
		if (det == 0)
		{
			Set(1, 0, 0, 1, -other.tx, -other.ty);
			return;
		}
		float ia = other.d / det;
		float ib = -other.b / det;
		float ic = -other.c / det;
		float id = other.a / det;
		Set(ia, ib, ic, id, -(ia * other.tx + ic * other.ty), -(ib * other.tx + id * other.ty));
	}

	public Vector2 GetNewTransformedVector(Vector2 v)
	{
		return new Vector2(a * v.x + c * v.y + tx, b * v.x + d * v.y + ty);
	}

	public Vector3 GetVector3FromLocalVector2(Vector2 v, float z = 0)
	{
		Vector2 p = GetNewTransformedVector(v);
		return new Vector3(p.x, p.y, z);
	}

	public float GetScaleX()
	{
		return Mathf.Sqrt(a * a + b * b);
	}

	public float GetScaleY()
	{
		return Mathf.Sqrt(c * c + d * d);
	}
}

public class FNode
{
	protected float _x = 0;
	protected float _y = 0;
	protected float _scaleX = 1;
	protected float _scaleY = 1;
	protected float _rotation = 0;
	protected Vector2 _rotationOrigin = Vector2.zero;
	protected int _alpha = 255;
	protected bool _isVisible = true;

	protected int _concatenatedAlpha = 255;
	protected FMatrix _matrix = new FMatrix();
	protected FMatrix _concatenatedMatrix = new FMatrix();
	protected bool _isMatrixDirty = true;
	protected bool _isAlphaDirty = true;
	protected bool _needsRedraw = true;

	protected FContainer _container = null;
	protected FStage _stage = null;
	protected bool _isOnStage = false;
	protected int _depth = 0;

	private Action _updateHandler;
	private Action _earlyUpdateHandler;
	private bool _isSingleTouchEnabled;
	private bool _isMultiTouchEnabled;

	public FNode()
	{
	}

	// ### Transform ###

	public float x
	{
		get { return _x; }
		set { _x = value; MarkMatrixDirty(); }
	}

	public float y
	{
		get { return _y; }
		set { _y = value; MarkMatrixDirty(); }
	}

	public float scale
	{
		get { return _scaleX; }
		set { _scaleX = value; _scaleY = value; MarkMatrixDirty(); }
	}

	public float scaleX
	{
		get { return _scaleX; }
		set { _scaleX = value; MarkMatrixDirty(); }
	}

	public float scaleY
	{
		get { return _scaleY; }
		set { _scaleY = value; MarkMatrixDirty(); }
	}

	// Degrees, clockwise on screen.
	public float rotation
	{
		get { return _rotation; }
		set { _rotation = value; MarkMatrixDirty(); }
	}

	// The point (in this node's space) that the node rotates and scales about.
	public Vector2 rotationOrigin
	{
		get { return _rotationOrigin; }
		set { _rotationOrigin = value; MarkMatrixDirty(); }
	}

	public void SetPosition(float newX, float newY)
	{
		_x = newX;
		_y = newY;
		MarkMatrixDirty();
	}

	public void SetPosition(Vector2 newPosition)
	{
		SetPosition(newPosition.x, newPosition.y);
	}

	public Vector2 GetPosition()
	{
		return new Vector2(_x, _y);
	}

	public int alpha
	{
		get { return _alpha; }
		set
		{
			int clamped = Math.Max(0, Math.Min(255, value));
			if (_alpha != clamped)
			{
				_alpha = clamped;
				_isAlphaDirty = true;
				_needsRedraw = true;
			}
		}
	}

	public bool isVisible
	{
		get { return _isVisible; }
		set
		{
			if (_isVisible != value)
			{
				_isVisible = value;
				_isAlphaDirty = true;
				_needsRedraw = true;
			}
		}
	}

	public bool IsAncestryVisible()
	{
		for (FNode node = this; node != null; node = node._container)
		{
			if (!node._isVisible)
			{
				return false;
			}
		}
		return true;
	}

	private int ComputeConcatenatedAlpha()
	{
		int result = _alpha;
		for (FNode node = _container; node != null; node = node._container)
		{
			result = result * node._alpha / 255;
		}
		return result;
	}

	public bool NeedsRedraw
	{
		get { return _needsRedraw; }
		set { _needsRedraw = value; }
	}

	protected void MarkMatrixDirty()
	{
		_isMatrixDirty = true;
		_needsRedraw = true;
	}

	// Marks this node and everything under it as needing its matrix recomputed.
	public virtual void DirtyHierarchy()
	{
		MarkMatrixDirty();
	}

	// ### Matrices ###

	// The transform the local matrix was last computed from (subclasses may set the fields directly).
	private float _matrixX = float.NaN, _matrixY = 0, _matrixScaleX = 1, _matrixScaleY = 1, _matrixRotation = 0;
	private Vector2 _matrixRotationOrigin = Vector2.zero;

	private void ComputeLocalMatrix(FMatrix m)
	{
		if (_x == _matrixX && _y == _matrixY && _scaleX == _matrixScaleX && _scaleY == _matrixScaleY && _rotation == _matrixRotation
			&& _rotationOrigin == _matrixRotationOrigin)
		{
			return;
		}
		_matrixX = _x;
		_matrixY = _y;
		_matrixScaleX = _scaleX;
		_matrixScaleY = _scaleY;
		_matrixRotation = _rotation;
		_matrixRotationOrigin = _rotationOrigin;
		float radians = -_rotation * Mathf.Deg2Rad;
		float cos = Mathf.Cos(radians);
		float sin = Mathf.Sin(radians);
		m.a = cos * _scaleX;
		m.b = sin * _scaleX;
		m.c = -sin * _scaleY;
		m.d = cos * _scaleY;
		// Rotate about rotationOrigin: p = pos + M(v - o) + S(o)
		m.tx = _x - m.a * _rotationOrigin.x - m.c * _rotationOrigin.y + _scaleX * _rotationOrigin.x;
		m.ty = _y - m.b * _rotationOrigin.x - m.d * _rotationOrigin.y + _scaleY * _rotationOrigin.y;
	}

	// The node's own transform (its space to its container's space).
	public FMatrix matrix
	{
		get
		{
			ComputeLocalMatrix(_matrix);
			return _matrix;
		}
	}

	// This node's space to global space (through the stage's own transform).
	public FMatrix concatenatedMatrix
	{
		get
		{
			FMatrix result = new FMatrix();
			result.CopyValues(matrix);
			for (FNode node = _container; node != null; node = node._container)
			{
				result.ConcatAndCopyValues(node.matrix, result);
			}
			return result;
		}
	}

	// This node's space to its stage's space (without the stage's own transform).
	private FMatrix stageConcatenatedMatrix
	{
		get
		{
			FMatrix result = new FMatrix();
			if (this is FStage)
			{
				return result;
			}
			result.CopyValues(matrix);
			for (FNode node = _container; node != null && !(node is FStage); node = node._container)
			{
				result.ConcatAndCopyValues(node.matrix, result);
			}
			return result;
		}
	}

	public Vector2 LocalToGlobal(Vector2 localVector)
	{
		return concatenatedMatrix.GetNewTransformedVector(localVector);
	}

	public Vector2 GlobalToLocal(Vector2 globalVector)
	{
		FMatrix inverse = new FMatrix();
		inverse.InvertAndCopyValues(concatenatedMatrix);
		return inverse.GetNewTransformedVector(globalVector);
	}

	public Vector2 LocalToStage(Vector2 localVector)
	{
		return stageConcatenatedMatrix.GetNewTransformedVector(localVector);
	}

	public Vector2 GetLocalMousePosition()
	{
		return GlobalToLocal(Futile.touchManager.MouseToFutile(Input.mousePosition));
	}

	public Vector2 GetLocalTouchPosition(FTouch touch)
	{
		return GlobalToLocal(touch.position);
	}

	// The product of the scales from here up to the root.
	public float worldScale
	{
		get
		{
			float result = 1;
			for (FNode node = this; node != null; node = node._container)
			{
				result *= node._scaleX;
			}
			return result;
		}
	}

	// ### Drawing (nothing is drawn; the bookkeeping subclasses rely on is kept) ###

	public virtual void Redraw(bool shouldForceDirty, bool shouldUpdateDepth, bool shouldUpdateAlpha)
	{
		_needsRedraw = false;
		UpdateDepthMatrixAlpha(shouldForceDirty, shouldUpdateDepth, shouldUpdateAlpha);
	}

	private static readonly FMatrix redrawMatrix = new FMatrix();

	protected void UpdateDepthMatrixAlpha(bool shouldForceDirty, bool shouldUpdateDepth, bool shouldUpdateAlpha)
	{
		// In the stages' redraw the container's concatenated matrix is already up to date: one product instead of the chain.
		FMatrix newMatrix;
		if (Futile.isRedrawingStages && _container != null)
		{
			newMatrix = redrawMatrix;
			newMatrix.ConcatAndCopyValues(_container._concatenatedMatrix, matrix);
		}
		else
		{
			newMatrix = concatenatedMatrix;
		}
		if (!newMatrix.SameValues(_concatenatedMatrix))
		{
			_isMatrixDirty = true;
		}
		if (_isMatrixDirty || shouldForceDirty)
		{
			_concatenatedMatrix.CopyValues(newMatrix);
			_isMatrixDirty = false;
			HandleMatrixUpdated();
		}
		if (_isAlphaDirty || shouldUpdateAlpha || shouldForceDirty)
		{
			_isAlphaDirty = false;
			_concatenatedAlpha = ComputeConcatenatedAlpha();
		}
	}

	// Brings the node's concatenated matrix up to date now, rather than at the next redraw.
	public void UpdateMatrix()
	{
		UpdateDepthMatrixAlpha(false, false, false);
	}

	protected virtual void HandleMatrixUpdated()
	{
	}

	// Assigns drawing order; returns the next free depth.
	internal virtual int AssignDepth(int nextDepth)
	{
		_depth = nextDepth;
		return nextDepth + 1;
	}

	// ### Tree ###

	public FContainer container
	{
		get { return _container; }
	}

	public FStage stage
	{
		get { return _isOnStage ? _stage : null; }
	}

	internal void HandleAddedToContainer(FContainer newContainer)
	{
		if (_container != newContainer)
		{
			if (_container != null)
			{
				_container.RemoveChild(this);
			}
			_container = newContainer;
			MarkMatrixDirty();
			_isAlphaDirty = true;
		}
	}

	public virtual void HandleRemovedFromContainer()
	{
		_container = null;
		MarkMatrixDirty();
		_isAlphaDirty = true;
	}

	public void RemoveFromContainer()
	{
		if (_container != null)
		{
			_container.RemoveChild(this);
		}
	}

	public void MoveToFront()
	{
		if (_container != null)
		{
			_container.AddChild(this);
		}
	}

	public void MoveToBack()
	{
		if (_container != null)
		{
			_container.AddChildAtIndex(this, 0);
		}
	}

	public void Destroy()
	{
		RemoveFromContainer();
	}

	public virtual void HandleAddedToStage()
	{
		_isOnStage = true;
		_stage = this as FStage ?? (_container != null ? _container.stage : null);
		_needsRedraw = true;
		_isMatrixDirty = true;
		_isAlphaDirty = true;
		if (_updateHandler != null)
		{
			Futile.instance.SignalUpdate += _updateHandler;
		}
		if (_earlyUpdateHandler != null)
		{
			Futile.instance.SignalEarlyUpdate += _earlyUpdateHandler;
		}
		if (_isSingleTouchEnabled)
		{
			Futile.touchManager.AddSingleTouchTarget(this as FSingleTouchableInterface);
		}
		if (_isMultiTouchEnabled)
		{
			Futile.touchManager.AddMultiTouchTarget(this as FMultiTouchableInterface);
		}
	}

	public virtual void HandleRemovedFromStage()
	{
		_isOnStage = false;
		if (_updateHandler != null)
		{
			Futile.instance.SignalUpdate -= _updateHandler;
		}
		if (_earlyUpdateHandler != null)
		{
			Futile.instance.SignalEarlyUpdate -= _earlyUpdateHandler;
		}
		if (_isSingleTouchEnabled)
		{
			Futile.touchManager.RemoveSingleTouchTarget(this as FSingleTouchableInterface);
		}
		if (_isMultiTouchEnabled)
		{
			Futile.touchManager.RemoveMultiTouchTarget(this as FMultiTouchableInterface);
		}
		// The stage stays known until the next one: subclasses release their stage's layers after this call.
	}

	// ### Per-frame update and touch registration, active while the node is on a stage ###

	public void ListenForUpdate(Action handler)
	{
		RemoveListenForUpdate();
		_updateHandler = handler;
		if (_isOnStage)
		{
			Futile.instance.SignalUpdate += _updateHandler;
		}
	}

	public void RemoveListenForUpdate()
	{
		if (_updateHandler != null && _isOnStage)
		{
			Futile.instance.SignalUpdate -= _updateHandler;
		}
		_updateHandler = null;
	}

	// Like ListenForUpdate, but the handler runs before the other nodes' updates.
	public void ListenForEarlyUpdate(Action handler)
	{
		if (_earlyUpdateHandler != null && _isOnStage)
		{
			Futile.instance.SignalEarlyUpdate -= _earlyUpdateHandler;
		}
		_earlyUpdateHandler = handler;
		if (_isOnStage)
		{
			Futile.instance.SignalEarlyUpdate += _earlyUpdateHandler;
		}
	}

	public void EnableSingleTouch()
	{
		if (_isSingleTouchEnabled)
		{
			return;
		}
		_isSingleTouchEnabled = true;
		if (_isOnStage)
		{
			Futile.touchManager.AddSingleTouchTarget(this as FSingleTouchableInterface);
		}
	}

	public void DisableSingleTouch()
	{
		if (!_isSingleTouchEnabled)
		{
			return;
		}
		_isSingleTouchEnabled = false;
		if (_isOnStage)
		{
			Futile.touchManager.RemoveSingleTouchTarget(this as FSingleTouchableInterface);
		}
	}

	public void EnableMultiTouch()
	{
		if (_isMultiTouchEnabled)
		{
			return;
		}
		_isMultiTouchEnabled = true;
		if (_isOnStage)
		{
			Futile.touchManager.AddMultiTouchTarget(this as FMultiTouchableInterface);
		}
	}

	public void DisableMultiTouch()
	{
		if (!_isMultiTouchEnabled)
		{
			return;
		}
		_isMultiTouchEnabled = false;
		if (_isOnStage)
		{
			Futile.touchManager.RemoveMultiTouchTarget(this as FMultiTouchableInterface);
		}
	}

	// Nodes drawn later (on top) get touches first.
	public virtual int touchPriority
	{
		get { return _depth; }
	}
}
