using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A debug overlay on a stage: coloured dots marking points (e.g. the station grid a city plans on),
/// drawn in the stage's debug partition until they are removed.
/// </summary>
public class DebugView : FContainer
{
    private const float MarkerRadius = 4.0f;

    private int partitionId;
    private List<FInstancedGeoSprite> markers = new List<FInstancedGeoSprite>();

    public DebugView(int partitionId)
    {
        this.partitionId = partitionId;
    }

    public void AddMarker(Vector2 position, Color color)
    {
        FInstancedGeoSprite marker = new FInstancedGeoSprite(GeoFactory.Instance.UnitCircleSmall, partitionId, 0, FInstancedGeoShader.Standard);
        marker.color = color;
        marker.scale = MarkerRadius;
        marker.SetPosition(position);
        AddChild(marker);
        markers.Add(marker);
    }

    public void RemoveAllMarkers()
    {
        for (int i = 0; i < markers.Count; i++)
        {
            markers[i].RemoveFromContainer();
        }
        markers.Clear();
    }
}
