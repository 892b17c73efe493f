using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One obstacle of a city (water, or an island in it): its outline, whether it is an island (inverted), only a
/// decoration (not in the hull lines cross), shown only during transitions, or not drawn at all, its alpha and
/// the colours that override the theme's water. Its body and edge geos are built from the outline and the city's
/// theme (the edge as wide as the theme's water outline).
/// </summary>
public class ObstacleDefinition
{
	private ObstacleDefinition()
	{
	}

	public FPath Path { get; private set; }
	public FGeo BodyGeo { get; private set; }
	public FGeo EdgeGeo { get; private set; }
	public bool IsInverted { get; private set; }
	public bool IsDecoration { get; private set; }
	public bool IsTransitional { get; private set; }
	public bool IsVisual { get; private set; }
	public bool InPreview { get; private set; }
	public bool FixInPreview { get; private set; }
	public int Alpha { get; private set; }
	public bool HasOverrideColor { get; private set; }
	public CircadianColor OverrideColor { get; private set; }
	public bool HasOverrideOutline { get; private set; }
	public CircadianColor OverrideOutlineColor { get; private set; }

	private void BuildGeos(CityDefinition cityDefinition)
	{
		if (!IsVisual)
		{
			return;
		}
		BodyGeo = Path.Fill(FFillType.Concave) ?? Path.Fill();
		float outlineWidth = cityDefinition.Theme.WaterColor.OutlineWidth;
		EdgeGeo = outlineWidth > 0.0f ? Path.Stroke(new FSolidBrush(outlineWidth), FStrokePosition.CENTER) : null;
		BodyGeo.Build();
		EdgeGeo?.Build();
	}

	/// <summary>
	/// A closed path through the points of a UGC "points" array ([x, y] each), skipping repeated points; null
	/// when it has fewer than three points or a point is not an [x, y] array.
	/// </summary>
	public static FPath PathFromUGC(JSON.Array pointsArray)
	{
		if (pointsArray == null)
		{
			return null;
		}
		List<Vector2> points = new List<Vector2>();
		for (int i = 0; i < pointsArray.Count; i++)
		{
			JSON.Array point = pointsArray.GetArray(i);
			if (point == null || point.Count < 2)
			{
				return null;
			}
			Vector2 position = new Vector2(point.GetFloat(0), point.GetFloat(1));
			if (points.Count == 0 || points[points.Count - 1] != position)
			{
				points.Add(position);
			}
		}
		if (points.Count > 1 && points[0] == points[points.Count - 1])
		{
			points.RemoveAt(points.Count - 1);
		}
		if (points.Count < 3)
		{
			return null;
		}
		FPath path = new FPath(true);
		path.AddPoints(points);
		return path;
	}

	public bool ToStream(BinaryWriter writer)
	{
		Path.ToStream(writer);
		writer.Write(IsInverted);
		writer.Write(IsDecoration);
		writer.Write(IsTransitional);
		writer.Write(IsVisual);
		writer.Write(InPreview);
		writer.Write(FixInPreview);
		writer.Write(Alpha);
		writer.Write(HasOverrideColor);
		CircadianColor.ToStream(writer, OverrideColor);
		writer.Write(HasOverrideOutline);
		CircadianColor.ToStream(writer, OverrideOutlineColor);
		return true;
	}

	public static ObstacleDefinition FromStream(BinaryReader reader, CityDefinition cityDefinition)
	{
		ObstacleDefinition definition = new ObstacleDefinition();
		definition.Path = FPath.FromStream(reader);
		definition.IsInverted = reader.ReadBoolean();
		definition.IsDecoration = reader.ReadBoolean();
		definition.IsTransitional = reader.ReadBoolean();
		definition.IsVisual = reader.ReadBoolean();
		definition.InPreview = reader.ReadBoolean();
		definition.FixInPreview = reader.ReadBoolean();
		definition.Alpha = reader.ReadInt32();
		definition.HasOverrideColor = reader.ReadBoolean();
		CircadianColor overrideColor = CircadianColor.FromStream(reader);
		definition.OverrideColor = definition.HasOverrideColor ? overrideColor : null;
		definition.HasOverrideOutline = reader.ReadBoolean();
		CircadianColor overrideOutlineColor = CircadianColor.FromStream(reader);
		definition.OverrideOutlineColor = definition.HasOverrideOutline ? overrideOutlineColor : null;
		definition.BuildGeos(cityDefinition);
		return definition;
	}

	/// <summary>
	/// An obstacle of a UGC city.json: "points" (its outline), and optionally "inverted" (an island), "decoration",
	/// "transitional", "visual" (default true), "alpha" (0-255, default 255), "color" and "outlineColor" ({"day",
	/// "night"}), "inPreview" (default true) and "fixInPreview".
	/// </summary>
	public static ObstacleDefinition FromUGC(CityDefinition cityDefinition, JSON.Dictionary dictionary)
	{
		if (dictionary == null)
		{
			return null;
		}
		ObstacleDefinition definition = new ObstacleDefinition();
		definition.Path = PathFromUGC(dictionary.GetArray("points"));
		if (definition.Path == null)
		{
			Metro.Debug.Log("ObstacleDefinition.FromUGC: An obstacle needs a \"points\" array of at least three [x, y] points.");
			return null;
		}
		definition.IsInverted = dictionary.GetBool("inverted");
		definition.IsDecoration = dictionary.GetBool("decoration");
		definition.IsTransitional = dictionary.GetBool("transitional");
		definition.IsVisual = dictionary.GetBool("visual", true);
		definition.InPreview = dictionary.GetBool("inPreview", true);
		definition.FixInPreview = dictionary.GetBool("fixInPreview");
		definition.Alpha = Mathf.Clamp(dictionary.GetInt("alpha", 255), 0, 255);
		definition.HasOverrideColor = dictionary.ContainsKey("color");
		definition.OverrideColor = definition.HasOverrideColor ? CircadianColor.FromJSON(dictionary.GetDictionary("color")) : null;
		definition.HasOverrideOutline = dictionary.ContainsKey("outlineColor");
		definition.OverrideOutlineColor = definition.HasOverrideOutline ? CircadianColor.FromJSON(dictionary.GetDictionary("outlineColor")) : null;
		definition.BuildGeos(cityDefinition);
		return definition;
	}

	/// <summary>
	/// The obstacles that show a city area while debugging ("debugShowCityAreas"): its outline as a faint
	/// decoration, which nothing crosses or avoids.
	/// </summary>
	public static List<ObstacleDefinition> FromCityArea(CityDefinition cityDefinition, JSON.Dictionary dictionary)
	{
		List<ObstacleDefinition> definitions = new List<ObstacleDefinition>();
		ObstacleDefinition definition = new ObstacleDefinition();
		definition.Path = PathFromUGC(dictionary.GetArray("points"));
		if (definition.Path == null)
		{
			return definitions;
		}
		definition.IsDecoration = true;
		definition.IsVisual = true;
		definition.Alpha = 64;
		definition.BuildGeos(cityDefinition);
		definitions.Add(definition);
		return definitions;
	}
}
