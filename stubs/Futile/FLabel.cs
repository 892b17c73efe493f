// Stand-in for Futile's text: FLabel, FFont and their glyph, kerning and layout records (outside code,
// the game's modified fork, whose labels take a TextDirection and a render partition). Nothing is drawn,
// but text is laid out from the font's glyph metrics so that textRect gives the game sizes to lay out with.
using System.Collections.Generic;
using UnityEngine;

public enum TextDirection
{
	LEFT_TO_RIGHT,
	RIGHT_TO_LEFT,
	LeftToRight = LEFT_TO_RIGHT
}

public enum FLabelAlignment
{
	Center,
	Left,
	Right
}

public class FTextParams
{
	public float kerningOffset;
	public float lineHeightOffset;

	public FTextParams()
	{
	}

	public FTextParams(float kerningOffset, float lineHeightOffset)
	{
		this.kerningOffset = kerningOffset;
		this.lineHeightOffset = lineHeightOffset;
	}
}

public class FCharInfo
{
	public int charID;
	public float width;
	public float height;
	public float offsetX;
	public float offsetY;
	public float xadvance;
}

public class FKerningInfo
{
	public int first;
	public int second;
	public float amount;
}

public class FLetterQuad
{
	public FCharInfo charInfo;
	public Rect rect;
}

public class FLetterQuadLine
{
	public Rect bounds;
	public int letterCount;
	public FLetterQuad[] quads;
}

// A font with generated metrics: glyphs are `size` high and a fixed fraction of it wide.
public class FFont
{
	public readonly string name;
	public float lineHeight;
	public float LineHeightScale = 1;
	public FTextParams textParams;

	private float _size;
	private Dictionary<uint, FCharInfo> _charInfos = new Dictionary<uint, FCharInfo>();
	private List<FKerningInfo> _kernings = new List<FKerningInfo>();

	public FFont(string name, float size, FTextParams textParams = null)
	{
		this.name = name;
		_size = size;
		lineHeight = size * 1.2f;
		this.textParams = textParams ?? new FTextParams();
	}

	private FCharInfo GetCharInfo(char c)
	{
		FCharInfo info;
		if (!_charInfos.TryGetValue(c, out info))
		{
			info = new FCharInfo();
			info.charID = c;
			info.width = c == ' ' ? 0 : _size * 0.55f;
			info.height = c == ' ' ? 0 : _size;
			info.xadvance = c == ' ' ? _size * 0.3f : _size * 0.55f;
			info.offsetY = _size * 0.1f;
			_charInfos[c] = info;
		}
		return info;
	}

	private float GetKerning(char first, char second)
	{
		for (int i = 0; i < _kernings.Count; i++)
		{
			if (_kernings[i].first == first && _kernings[i].second == second)
			{
				return _kernings[i].amount;
			}
		}
		return 0;
	}

	// Lays the text out line by line from (0,0) downwards.
	public FLetterQuadLine[] GetQuadInfoForText(string text, FTextParams labelTextParams, TextDirection direction = TextDirection.LEFT_TO_RIGHT)
	{
		if (labelTextParams == null)
		{
			labelTextParams = textParams;
		}
		string[] lineTexts = (text ?? "").Split('\n');
		FLetterQuadLine[] lines = new FLetterQuadLine[lineTexts.Length];
		float lineStep = lineHeight + labelTextParams.lineHeightOffset + textParams.lineHeightOffset;
		for (int l = 0; l < lineTexts.Length; l++)
		{
			string lineText = lineTexts[l];
			float top = -l * lineStep;
			float cursor = 0;
			FLetterQuadLine line = new FLetterQuadLine();
			line.quads = new FLetterQuad[lineText.Length];
			line.letterCount = lineText.Length;
			for (int i = 0; i < lineText.Length; i++)
			{
				if (i > 0)
				{
					cursor += GetKerning(lineText[i - 1], lineText[i]) + labelTextParams.kerningOffset + textParams.kerningOffset;
				}
				FCharInfo info = GetCharInfo(lineText[i]);
				FLetterQuad quad = new FLetterQuad();
				quad.charInfo = info;
				quad.rect = new Rect(cursor + info.offsetX, top - info.offsetY - info.height, info.width, info.height);
				line.quads[i] = quad;
				cursor += info.xadvance;
			}
			line.bounds = new Rect(0, top - lineHeight, cursor, lineHeight);
			lines[l] = line;
		}
		return lines;
	}

	public float GetTextWidth(string text, FTextParams labelTextParams, TextDirection direction)
	{
		float width = 0;
		FLetterQuadLine[] lines = GetQuadInfoForText(text, labelTextParams, direction);
		for (int i = 0; i < lines.Length; i++)
		{
			width = Mathf.Max(width, lines[i].bounds.width);
		}
		return width;
	}
}

public class FLabel : FNode
{
	protected FFont _font;
	protected string _text;
	protected TextDirection _direction;
	protected FTextParams _textParams;
	protected int _partitionId;
	protected int _layer;
	protected FNode _transform;
	protected Color32 _color = Futile.white;
	protected float _anchorX = 0.5f;
	protected float _anchorY = 0.5f;
	protected FLetterQuadLine[] _letterQuadLines = new FLetterQuadLine[0];
	protected Rect _textRect;

	public FLabelAlignment alignment = FLabelAlignment.Center;
	public bool alignToPixel = false;

	public FLabel(FFont font, string text, TextDirection direction, int partitionId = 0, int layer = 0, FNode transform = null)
		: this(font, text, new FTextParams(), direction, partitionId, layer, transform)
	{
	}

	public FLabel(FFont font, string text, FTextParams textParams, TextDirection direction, int partitionId = 0, int layer = 0, FNode transform = null)
	{
		_font = font;
		_text = text ?? "";
		_textParams = textParams ?? new FTextParams();
		_direction = direction;
		_partitionId = partitionId;
		_layer = layer;
		_transform = transform;
		Layout();
	}

	public void SetText(string text)
	{
		SetText(text, _direction);
	}

	public void SetText(string text, TextDirection direction)
	{
		_text = text ?? "";
		_direction = direction;
		Layout();
	}

	public string GetText()
	{
		return _text;
	}

	public TextDirection GetDirection()
	{
		return _direction;
	}

	public FFont font
	{
		get { return _font; }
		set
		{
			_font = value;
			Layout();
		}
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

	public float anchorX
	{
		get { return _anchorX; }
		set { _anchorX = value; Layout(); }
	}

	public float anchorY
	{
		get { return _anchorY; }
		set { _anchorY = value; Layout(); }
	}

	public void SetAnchor(float newX, float newY)
	{
		_anchorX = newX;
		_anchorY = newY;
		Layout();
	}

	// The text's rect in the label's space, placed by the anchors.
	public Rect textRect
	{
		get { return _textRect; }
	}

	public FLetterQuadLine[] letterQuadLines
	{
		get { return _letterQuadLines; }
	}

	private void Layout()
	{
		if (_font == null)
		{
			_letterQuadLines = new FLetterQuadLine[0];
			_textRect = new Rect(0, 0, 0, 0);
			return;
		}
		_letterQuadLines = _font.GetQuadInfoForText(_text, _textParams, _direction);
		float width = 0;
		float bottom = 0;
		for (int i = 0; i < _letterQuadLines.Length; i++)
		{
			width = Mathf.Max(width, _letterQuadLines[i].bounds.width);
			bottom = Mathf.Min(bottom, _letterQuadLines[i].bounds.yMin);
		}
		float height = -bottom;
		_textRect = new Rect(-_anchorX * width, -_anchorY * height, width, height);
		_needsRedraw = true;
	}
}
