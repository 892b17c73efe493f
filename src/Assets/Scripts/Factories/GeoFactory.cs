/*
 * Builds vector icon shapes as FPath outlines, turns them into FGeo meshes by filling or stroking,
 * and wraps them in sprites for the caller. Most getters build their geometry on the first
 * request, keep it in a field, and on every call return a new FInstancedGeoSprite over that shared
 * mesh with its own scale, colour, rotation, partition and layer. The tick and the two round
 * buttons are the exceptions: they are built fresh on each call. Partition ids mostly come from
 * Main.Instance.Scene, so those getters need the scene to be set up before they run.
 */
using UnityEngine;
using UI;


/*
*  This factory is for efficient recycling of geometry. Different entities can share the same geometry as long as they render using the standard alpha blend mode.
*/
public partial class GeoFactory
{
    /// <summary>
    /// Returns a sprite over the shared VCR icon mesh chosen by the integer value of type, sized by
    /// height and tinted with fillColor.
    /// </summary>
    public FInstancedGeoSprite GetVCRIcon(VCRButtonType type, float height, Color32 fillColor, int partitionId = -1, int layer = 0)
    {
        // Only the exact sentinel -1 is replaced with the scene's VCR partition; any other
        // negative id is passed through unchanged.
        if(partitionId == -1)
		{
            partitionId = Main.Instance.Scene.VCRPartitionId;
        }
        // The vcrIconGeo array is indexed by the enum's integer value, so it needs an entry for
        // every VCRButtonType value that callers use.
        return new FInstancedGeoSprite(vcrIconGeo[(int)type], partitionId, layer, FInstancedGeoShader.Standard) { scale = height, color = fillColor };
    }

    /// <summary>
    /// Returns a new pointer sprite on layer 1 each call, while all of them share one mesh that is
    /// built once.
    /// </summary>
    public FInstancedGeoSprite GetMouse()
    {
        // The pointer mesh is built only on the first call; later calls reuse the cached FGeo.
        mouseSprite = mouseSprite ?? BuildMouse();

        // This is the only getter here that checks Main.Instance; with no instance it falls back
        // to partition -1 instead of throwing.
        int partitionId = Main.Instance != null ? Main.Instance.Scene.PointerPartitionId : -1;

        return new FInstancedGeoSprite(mouseSprite, partitionId, 1, FInstancedGeoShader.Standard);
    }

    /// <summary>
    /// Builds a ring of short arc strokes: one arc of the unit circle is stroked, then rotated
    /// copies are added around the origin in steps of 2π/spikeCount.
    /// </summary>
    private FGeo BuildMouse()
    {
        int spikeCount = 7;

        // This is the arc length in degrees. It is clamped and converted to radians below.
        float angle = 33f;
        float startAngle = 0;

        float width = 0.09f;
        // With spikeCount 7, the step is 2π/7, about 0.898 rad or 51.4°.
        float angleDelta = Mathf.PI * 2f / spikeCount;
        float angleTotal = 0;

        // The colour is passed to Duplicate for every copy. The final tint is set on the sprite
        // that wraps the mesh.
        Color32 fillColor = UI.Constants.BLACK;

        FPath path;
        // The false argument is used the same way in GetTick, where it makes an open three-point
        // stroke; here it makes an open arc rather than a closed loop.
        path = new FPath(false);

        // The bounds use integer division, 360/7 = 51, so the arc is limited to ±51°. The value 33
        // is inside that range and stays 33, which is about 0.576 rad after conversion.
        angle = Mathf.Clamp(angle, - (360/spikeCount), 360/spikeCount);
        angle = Mathf.Deg2Rad * angle;
        path.AddArc(Vector2.zero, 1, startAngle, angle, false, 1);

        // Stroke width 0.09 is in unit-circle space, so it scales with the sprite's scale like the
        // arc radius of 1.
        FBrush brush = new FSolidBrush(width);

        // The stroke is centred on the arc, so it reaches 0.045 to either side of radius 1.
        FGeo baseGeo = path.Stroke(brush, FStrokePosition.CENTER, true);
        // rayGeo is the first arc copied and rotated by one step. It is added to baseGeo and then
        // serves as the source for the copies made in the loop.
        FGeo rayGeo = baseGeo.Duplicate(Vector2.zero, 1, fillColor, angleDelta);
        baseGeo.AddGeo(rayGeo);
        // The loop runs six times (i = 1..6). Each pass adds one more step to angleTotal and adds
        // a copy of rayGeo made with that accumulated angle.
        for (int i = 1; i < spikeCount; i++)
        {
            angleTotal += angleDelta;
            FGeo newGeo = rayGeo.Duplicate(Vector2.zero, 1, fillColor, angleTotal);
            baseGeo.AddGeo(newGeo);
        }

        return baseGeo;
    }

    /// <summary>
    /// Returns a black, theme-coloured sprite over a two-part figure mesh that is built once and
    /// shared by all callers.
    /// </summary>
    public FInstancedGeoSprite GetPassenger(float size, Theme theme, int partitionId = -1, int layer = 0)
    {
        // Any negative id, not only the default -1, falls back to the static menu partition.
        if(partitionId < 0)
        {
            partitionId = Main.Instance.Scene.StaticMenuGeoPartitionId;
        }

        if(passengerGeo == null)
        {
            // The first outline has 75 points. Its edges turn both inward and outward, which is
            // why it is filled with the Concave fill type and not a fan.
            FPath path = new FPath();

            path.AddPoint(new Vector2(-0.200094f, 0.331817f));
            path.AddPoint(new Vector2(-0.188609f, 0.337257f));
            path.AddPoint(new Vector2(-0.177727f, 0.339071f));
            path.AddPoint(new Vector2(-0.160196f, 0.339675f));
            path.AddPoint(new Vector2(-0.14327f, 0.337257f));
            path.AddPoint(new Vector2(-0.128157f, 0.331212f));
            path.AddPoint(new Vector2(-0.114857f, 0.322144f));
            path.AddPoint(new Vector2(-0.102767f, 0.30945f));
            path.AddPoint(new Vector2(-0.093699f, 0.294337f));
            path.AddPoint(new Vector2(-0.088259f, 0.27741f));
            path.AddPoint(new Vector2(-0.077377f, 0.080337f));
            path.AddPoint(new Vector2(0.028413f, -0.059306f));
            path.AddPoint(new Vector2(0.035668f, -0.069583f));
            path.AddPoint(new Vector2(0.037481f, -0.078046f));
            path.AddPoint(new Vector2(0.03869f, -0.088323f));
            path.AddPoint(new Vector2(0.036272f, -0.097996f));
            path.AddPoint(new Vector2(0.030831f, -0.108272f));
            path.AddPoint(new Vector2(0.022368f, -0.115527f));
            path.AddPoint(new Vector2(0.013905f, -0.120363f));
            path.AddPoint(new Vector2(0.002419f, -0.121572f));
            path.AddPoint(new Vector2(-0.006044f, -0.121572f));
            path.AddPoint(new Vector2(-0.015716f, -0.117945f));
            path.AddPoint(new Vector2(-0.027202f, -0.108272f));
            path.AddPoint(new Vector2(-0.145688f, 0.049507f));
            path.AddPoint(new Vector2(-0.176518f, -0.056284f));
            path.AddPoint(new Vector2(-0.105185f, -0.191091f));
            path.AddPoint(new Vector2(-0.097931f, -0.204391f));
            path.AddPoint(new Vector2(-0.095513f, -0.217086f));
            path.AddPoint(new Vector2(-0.096722f, -0.228571f));
            path.AddPoint(new Vector2(-0.134202f, -0.464938f));
            path.AddPoint(new Vector2(-0.138434f, -0.477633f));
            path.AddPoint(new Vector2(-0.145688f, -0.487305f));
            path.AddPoint(new Vector2(-0.156569f, -0.495164f));
            path.AddPoint(new Vector2(-0.172287f, -0.5f));
            path.AddPoint(new Vector2(-0.186795f, -0.499395f));
            path.AddPoint(new Vector2(-0.200094f, -0.495768f));
            path.AddPoint(new Vector2(-0.209767f, -0.488514f));
            path.AddPoint(new Vector2(-0.220043f, -0.477028f));
            path.AddPoint(new Vector2(-0.223671f, -0.464333f));
            path.AddPoint(new Vector2(-0.22488f, -0.451034f));
            path.AddPoint(new Vector2(-0.189818f, -0.227362f));
            path.AddPoint(new Vector2(-0.256315f, -0.102227f));
            path.AddPoint(new Vector2(-0.305885f, -0.278142f));
            path.AddPoint(new Vector2(-0.310117f, -0.287814f));
            path.AddPoint(new Vector2(-0.314953f, -0.295068f));
            path.AddPoint(new Vector2(-0.320998f, -0.300509f));
            path.AddPoint(new Vector2(-0.330066f, -0.306554f));
            path.AddPoint(new Vector2(-0.518675f, -0.39965f));
            path.AddPoint(new Vector2(-0.532579f, -0.405091f));
            path.AddPoint(new Vector2(-0.545274f, -0.406904f));
            path.AddPoint(new Vector2(-0.559178f, -0.404486f));
            path.AddPoint(new Vector2(-0.574291f, -0.396627f));
            path.AddPoint(new Vector2(-0.585172f, -0.384537f));
            path.AddPoint(new Vector2(-0.590008f, -0.369424f));
            path.AddPoint(new Vector2(-0.590613f, -0.356729f));
            path.AddPoint(new Vector2(-0.588195f, -0.34343f));
            path.AddPoint(new Vector2(-0.579732f, -0.330735f));
            path.AddPoint(new Vector2(-0.567037f, -0.320458f));
            path.AddPoint(new Vector2(-0.387495f, -0.232803f));
            path.AddPoint(new Vector2(-0.257524f, 0.218772f));
            path.AddPoint(new Vector2(-0.355455f, 0.168597f));
            path.AddPoint(new Vector2(-0.411676f, -0.01034f));
            path.AddPoint(new Vector2(-0.416512f, -0.022431f));
            path.AddPoint(new Vector2(-0.426184f, -0.031499f));
            path.AddPoint(new Vector2(-0.438879f, -0.037544f));
            path.AddPoint(new Vector2(-0.450969f, -0.038753f));
            path.AddPoint(new Vector2(-0.462455f, -0.035126f));
            path.AddPoint(new Vector2(-0.470918f, -0.029685f));
            path.AddPoint(new Vector2(-0.479382f, -0.022431f));
            path.AddPoint(new Vector2(-0.483613f, -0.012154f));
            path.AddPoint(new Vector2(-0.485427f, 0.001145f));
            path.AddPoint(new Vector2(-0.421348f, 0.206077f));
            path.AddPoint(new Vector2(-0.417116f, 0.213936f));
            path.AddPoint(new Vector2(-0.411071f, 0.22119f));
            path.AddPoint(new Vector2(-0.402003f, 0.228444f));

            // The first filled outline becomes the cache object. The second part is added into it
            // below.
            passengerGeo = path.Fill(FFillType.Concave, null, true);
        
            // The second outline is a 22-point closed loop spanning about x -0.154 to 0 and y
            // 0.348 to 0.5, centred near (-0.077, 0.424). A fan from its midpoint reaches every
            // edge, so it is filled that way.
            path = new FPath();

            path.AddPoint(new Vector2(-0.077797f, 0.5f));
            path.AddPoint(new Vector2(-0.050868f, 0.497008f));
            path.AddPoint(new Vector2(-0.030777f, 0.485894f));
            path.AddPoint(new Vector2(-0.013679f, 0.468796f));
            path.AddPoint(new Vector2(-0.002992f, 0.44614f));
            path.AddPoint(new Vector2(0f, 0.421775f));
            path.AddPoint(new Vector2(-0.002565f, 0.401257f));
            path.AddPoint(new Vector2(-0.011541f, 0.382021f));
            path.AddPoint(new Vector2(-0.02522f, 0.365778f));
            path.AddPoint(new Vector2(-0.044456f, 0.353809f));
            path.AddPoint(new Vector2(-0.066684f, 0.347825f));
            path.AddPoint(new Vector2(-0.08922f, 0.348371f));
            path.AddPoint(new Vector2(-0.109429f, 0.354237f));
            path.AddPoint(new Vector2(-0.12952f, 0.36706f));
            path.AddPoint(new Vector2(-0.144481f, 0.387151f));
            path.AddPoint(new Vector2(-0.152175f, 0.406387f));
            path.AddPoint(new Vector2(-0.153885f, 0.427332f));
            path.AddPoint(new Vector2(-0.150893f, 0.444858f));
            path.AddPoint(new Vector2(-0.143199f, 0.462384f));
            path.AddPoint(new Vector2(-0.131657f, 0.477345f));
            path.AddPoint(new Vector2(-0.116269f, 0.489314f));
            path.AddPoint(new Vector2(-0.097033f, 0.497863f));
            
            passengerGeo.AddGeo(path.Fill(FFillType.TriangleFanMidpoint, null, true));

            // Build is called once, after both parts are added, so the cached mesh holds both
            // shapes.
            passengerGeo.Build();
        }

        // The colour ignores any caller tint; it is always the theme's variant of BLACK.
        return new FInstancedGeoSprite(passengerGeo, partitionId, layer, FInstancedGeoShader.Standard){ scale = size, color = UI.Constants.BLACK.GetColor(theme) };
    }

    /// <summary>
    /// Returns an arrow sprite turned to face the given cardinal direction. Every direction shares
    /// one unit arrow mesh that points along +x at zero rotation.
    /// </summary>
    public FInstancedGeoSprite GetArrow(float size, CardinalDirection direction, Color32 fillColor, int partitionId, int layer = 0)
    {
        if (unitArrow == null) {
            // There are nine points. Point 0 is the tip at (0.5, 0). Points 1–4 trace the lower
            // half, and points 5–8 mirror points 4–1 across the x-axis, so the closed outline is
            // symmetric.
            FPath path = new FPath(9);
            path.SetPoint(0, new Vector2 (0.5f, 0.0f));
            // The offset -0.40305 on both axes runs along the lower head edge at 45°. Point 1
            // lands at (0.09695, -0.40305).
            path.SetPoint(1, path.GetPoint(0) + new Vector2 (-0.40305084f, -0.40305084f));
            // The 0.14142 offsets make a 0.2-long step at 45° (0.2/√2 on each axis), which moves
            // point 2 to about (-0.0445, -0.2616).
            path.SetPoint(2, path.GetPoint(1) + new Vector2 (-0.14142136f, 0.14142136f));
            // This is where the head meets the shaft. The shaft is 0.2 thick, with y = ±0.1, and
            // runs back to x = -0.5 at point 4.
            path.SetPoint(3, new Vector2 (0.11715728f, -0.1f));
            path.SetPoint(4, new Vector2 (-0.5f, -0.1f));

            // Points 5 to 8 flip y of points 4, 3, 2 and 1 in that order, so the path continues
            // around the upper half back toward the tip.
            path.SetPoint(5, new Vector2 (path.GetPoint(4).x, -path.GetPoint(4).y));
            path.SetPoint(6, new Vector2 (path.GetPoint(3).x, -path.GetPoint(3).y));
            path.SetPoint(7, new Vector2 (path.GetPoint(2).x, -path.GetPoint(2).y));
            path.SetPoint(8, new Vector2 (path.GetPoint(1).x, -path.GetPoint(1).y));

            // The outline has inward corners where the head meets the shaft, so it is filled as
            // Concave.
            unitArrow = path.Fill(FFillType.Concave, null, true);
        }

        // The radians from Direction.ToRadians are converted to degrees and the sign is flipped
        // before they are assigned as the sprite rotation.
        return new FInstancedGeoSprite(unitArrow, partitionId, layer, FInstancedGeoShader.Standard){ rotation = Direction.ToRadians(direction) * Mathf.Rad2Deg * -1, scale = size, color = fillColor };
    }

    /// <summary>
    /// Returns a filled triangle. The flip flag picks one of two cached meshes, index 0 for normal
    /// and 1 for flipped, and each is built on first use.
    /// </summary>
    public FInstancedGeoSprite GetArrowhead(float width, bool flip, Color32 fillColor, int partitionId, int layer)
    {
        int index = flip ? 1 : 0;

        if (arrowheadGeo[index] == null)
        {
            float x = 1.0f;
            // The height is x/0.85, about 1.176, so the triangle is taller than it is wide. At
            // width 1 it spans y from about -0.588 to 0.588.
            float y = x / 0.85f;
            FPath path = new FPath(3);
            // Unflipped, the apex is at (0.5, 0) and points toward +x with the base at x = -0.5.
            // Flipped, the apex is at (-0.5, 0) and the base is at x = 0.5.
            if (!flip)
            {
                path.SetPoint(0, new Vector2(x * -0.5f, y * 0.5f));
                path.SetPoint(1, new Vector2(x * 0.5f, 0.0f));
                path.SetPoint(2, new Vector2(x * -0.5f, y * -0.5f));
            }
            else
            {
                path.SetPoint(0, new Vector2(x * -0.5f, 0.0f));
                path.SetPoint(1, new Vector2(x * 0.5f, y * 0.5f));
                path.SetPoint(2, new Vector2(x * 0.5f, y * -0.5f));
            }

            arrowheadGeo[index] = path.Fill(FFillType.TriangleFanMidpoint, null, true);
        }

        // width sets the sprite scale, which scales both axes, so the height is always width/0.85.
        return new FInstancedGeoSprite(arrowheadGeo[index], partitionId, layer, FInstancedGeoShader.Standard){ scale = width, color = fillColor };
    }

    /// <summary>
    /// Builds a new stroked tick each call and caches nothing. The size is baked into the point
    /// coordinates and the brush width, which is why a plain FGeoSprite is returned instead of an
    /// instanced one.
    /// </summary>
    public FGeoSprite GetTick(float size, Color32 fillColor, int partitionId, int layer)
    {
        FPath path = new FPath(false);
        // This is an open three-point polyline. At size 10 the points are (4.2, 4.1), (-0.9, -3.2)
        // and (-4.4, -0.4), stroked 2 wide.
        path.AddPoint(new Vector2 (0.42000002f,  0.41000003f) * size);
        path.AddPoint(new Vector2 (-0.09f,  -0.31999999f) * size);
        path.AddPoint(new Vector2 (-0.44f,  -0.039999992f) * size);
        FGeoSprite result = new FGeoSprite(path.Stroke(new FSolidBrush(0.2f * size), FStrokePosition.CENTER, true), partitionId, layer);
        result.color = fillColor;
        return result;
    }

    /// <summary>
    /// Builds a container holding a circular outline and a tick. The ring goes on the menu geometry
    /// partition and the tick on the menu detail partition, both on the same layer.
    /// </summary>
    public FContainer GetTickButton(Theme theme, float size, int layer)
    {
        FContainer result = new FContainer();

        FPath path = new FPath();
        // The circle is made at 0.85 of size, so the ring is smaller than the tick drawn at full
        // size. At size 20, AddCircle receives 17.
        float innerSize = size * 0.85f;
        path.AddCircle(Vector2.zero, innerSize);
        // The stroke width of 2.5 is fixed and does not scale with size. It is positioned INNER on
        // the circle path, and the ring's colour is not set here.
        FGeoSprite outline = new FGeoSprite(path.Stroke(new FSolidBrush(2.5f), FStrokePosition.INNER, true), Main.Instance.Scene.MenuGeoPartitionId, layer);
        result.AddChild(outline);

        // The tick is built at full size and coloured with the theme's BLACK.
        FGeoSprite arrow = GeoFactory.Instance.GetTick(size, UI.Constants.BLACK.GetColor(theme), Main.Instance.Scene.MenuDetailPartitionId, layer);
        result.AddChild(arrow);

        return result;
    }

    /// <summary>
    /// Returns a sprite over the cached upright plus, made by GetCrossGeo with no rotation.
    /// </summary>
    public FInstancedGeoSprite GetPlus(float size, Color32 fillColor, int partitionId, int layer)
    {
        if(plusGeo == null)
        {
            float angle = 0f;
            plusGeo = GetCrossGeo(angle);
        }

        return new FInstancedGeoSprite(plusGeo, partitionId, layer, FInstancedGeoShader.Standard){ scale = size, color = fillColor };
    }

    /// <summary>
    /// Returns a sprite over the cached diagonal cross. This is the same plus outline from
    /// GetCrossGeo turned by π/4 (45°), and it is cached separately from the plus.
    /// </summary>
    public FInstancedGeoSprite GetCross(float size, Color32 fillColor, int partitionId, int layer)
    {
        if(crossGeo == null)
        {
            float angle = Mathf.PI * 0.25f;
            crossGeo = GetCrossGeo(angle);
        }

        return new FInstancedGeoSprite(crossGeo, partitionId, layer, FInstancedGeoShader.Standard){ scale = size, color = fillColor };
    }

    /// <summary>
    /// Builds a filled plus sign, optionally rotated about the origin. It is not cached here;
    /// GetPlus and GetCross each cache their own result.
    /// </summary>
    public FGeo GetCrossGeo(float angle)
    {
        // The 12 corners trace a plus whose arms are 0.2 wide and reach 0.5 from the centre, in
        // order around the outline.
        FPath path = new FPath(12);

        path.SetPoint(0, new Vector2(-0.1f, 0.1f));
        path.SetPoint(1, new Vector2(-0.1f, 0.5f));
        path.SetPoint(2, new Vector2(0.1f, 0.5f));
        path.SetPoint(3, new Vector2(0.1f, 0.1f));
        path.SetPoint(4, new Vector2(0.5f, 0.1f));
        path.SetPoint(5, new Vector2(0.5f, -0.1f));
        path.SetPoint(6, new Vector2(0.1f, -0.1f));
        path.SetPoint(7, new Vector2(0.1f, -0.5f));
        path.SetPoint(8, new Vector2(-0.1f, -0.5f));
        path.SetPoint(9, new Vector2(-0.1f, -0.1f));
        path.SetPoint(10, new Vector2(-0.5f, -0.1f));
        path.SetPoint(11, new Vector2(-0.5f, 0.1f));
        
        // An angle of exactly zero skips the rotation, so the upright plus keeps its exact
        // coordinates.
        if(angle != 0)
        {
            // This is the standard 2D counter-clockwise rotation. At π/4, corner (0.5, 0.1)
            // becomes (0.4·0.7071, 0.6·0.7071) ≈ (0.283, 0.424).
            float cos = Mathf.Cos(angle);
            float sin = Mathf.Sin(angle);
            for(int i = 0; i < path.count; i++)
            {
                Vector2 p = path.GetPoint(i);
                Vector2 result = new Vector2
                (
                    p.x * cos - p.y * sin,
                    p.x * sin + p.y * cos
                );
                path.SetPoint(i, result);
            }
        }

        // Every corner of the plus can be seen from its centre, so a fan from the midpoint fills
        // it without overlap.
        return path.Fill(FFillType.TriangleFanMidpoint, null, true);
    }

    /// <summary>
    /// Builds a container with a filled circle behind a cross. The circle uses the menu geometry
    /// partition and the cross the menu detail partition, on the same layer.
    /// </summary>
    public FContainer GetCrossButton(Theme theme, float size, int layer)
    {
        FContainer result = new FContainer();

        FPath path = new FPath();
        // As in GetTickButton, the background circle uses 0.85 of size while the cross is drawn at
        // full size.
        float innerSize = size * 0.85f;
        path.AddCircle(Vector2.zero, innerSize);
        // The background is filled, unlike the stroked ring in GetTickButton. Its colour is not
        // set here.
        FGeoSprite background = new FGeoSprite(path.Fill(FFillType.TriangleFanMidpoint, null, true), Main.Instance.Scene.MenuGeoPartitionId, layer);
        result.AddChild(background);

        // The cross takes the theme's WHITE so it stands out on the filled background, and it
        // reuses the cached diagonal cross mesh.
        FInstancedGeoSprite arrow = GeoFactory.Instance.GetCross(size, UI.Constants.WHITE.GetColor(theme), Main.Instance.Scene.MenuDetailPartitionId, layer);
        result.AddChild(arrow);

        return result;
    }

    /// <summary>
    /// This getter builds nothing. It wraps whatever cameraGeo holds in a sprite on the menu
    /// geometry partition, on layer 1.
    /// </summary>
    public FInstancedGeoSprite GetCamera(float size, Color32 fillColor)
    {
        return new FInstancedGeoSprite(cameraGeo, Main.Instance.Scene.MenuGeoPartitionId, 1, FInstancedGeoShader.Standard){ scale = size, color = fillColor };
    }

    /// <summary>
    /// Returns a sprite over a two-part mesh built once on first use. It goes on the menu detail
    /// partition, on layer 1, at half the requested size.
    /// </summary>
    public FInstancedGeoSprite GetFAQ(float size, Color32 fillColor)
    {
        if(faqGeo == null)
        {
            // The 91-point outline has inward-turning runs, as between points 43 and 44 and points
            // 82 and 83, so it is filled as Concave.
            FPath path = new FPath(91);
            path.SetPoint(0, new Vector2(-0.19941144f, 0.44766036f));
            path.SetPoint(1, new Vector2(-0.17935859f, 0.45952737f));
            path.SetPoint(2, new Vector2(-0.15807027f, 0.46974078f));
            path.SetPoint(3, new Vector2(-0.13573653f, 0.47839788f));
            path.SetPoint(4, new Vector2(-0.11226234f, 0.4854986f));
            path.SetPoint(5, new Vector2(-0.087647706f, 0.49094576f));
            path.SetPoint(6, new Vector2(-0.06198767f, 0.49493384f));
            path.SetPoint(7, new Vector2(-0.035092145f, 0.49726835f));
            path.SetPoint(8, new Vector2(-0.007151215f, 0.49804652f));
            path.SetPoint(9, new Vector2(0.029533138f, 0.49697652f));
            path.SetPoint(10, new Vector2(0.06460186f, 0.49357206f));
            path.SetPoint(11, new Vector2(0.098054945f, 0.48802766f));
            path.SetPoint(12, new Vector2(0.12998743f, 0.48014873f));
            path.SetPoint(13, new Vector2(0.1603043f, 0.47012988f));
            path.SetPoint(14, new Vector2(0.18900552f, 0.45777652f));
            path.SetPoint(15, new Vector2(0.21618617f, 0.4432832f));
            path.SetPoint(16, new Vector2(0.24175116f, 0.42645538f));
            path.SetPoint(17, new Vector2(0.26503527f, 0.40748763f));
            path.SetPoint(18, new Vector2(0.28518316f, 0.38628265f));
            path.SetPoint(19, new Vector2(0.3021948f, 0.363035f));
            path.SetPoint(20, new Vector2(0.31616527f, 0.3375501f));
            path.SetPoint(21, new Vector2(0.32699952f, 0.31002253f));
            path.SetPoint(22, new Vector2(0.33479255f, 0.28025773f));
            path.SetPoint(23, new Vector2(0.33944938f, 0.24835299f));
            path.SetPoint(24, new Vector2(0.34096998f, 0.21430829f));
            path.SetPoint(25, new Vector2(0.33830893f, 0.17287104f));
            path.SetPoint(26, new Vector2(0.3348876f, 0.15341692f));
            path.SetPoint(27, new Vector2(0.33013573f, 0.13483825f));
            path.SetPoint(28, new Vector2(0.32405338f, 0.117135f));
            path.SetPoint(29, new Vector2(0.31664047f, 0.1003072f));
            path.SetPoint(30, new Vector2(0.30789703f, 0.08425756f));
            path.SetPoint(31, new Vector2(0.2978231f, 0.06908335f));
            path.SetPoint(32, new Vector2(0.28233203f, 0.049921047f));
            path.SetPoint(33, new Vector2(0.26104373f, 0.028229713f));
            path.SetPoint(34, new Vector2(0.23395811f, 0.004203885f));
            path.SetPoint(35, new Vector2(0.20107526f, -0.022448247f));
            path.SetPoint(36, new Vector2(0.1539368f, -0.05892471f));
            path.SetPoint(37, new Vector2(0.13635492f, -0.074488f));
            path.SetPoint(38, new Vector2(0.121909276f, -0.09121853f));
            path.SetPoint(39, new Vector2(0.110789925f, -0.10921359f));
            path.SetPoint(40, new Vector2(0.10290184f, -0.12847316f));
            path.SetPoint(41, new Vector2(0.09938546f, -0.1428692f));
            path.SetPoint(42, new Vector2(0.09672443f, -0.16066971f));
            path.SetPoint(43, new Vector2(0.09425346f, -0.20677596f));
            path.SetPoint(44, new Vector2(-0.08470155f, -0.20677596f));
            path.SetPoint(45, new Vector2(-0.08194548f, -0.15502802f));
            path.SetPoint(46, new Vector2(-0.07747873f, -0.11203443f));
            path.SetPoint(47, new Vector2(-0.07130131f, -0.07760066f));
            path.SetPoint(48, new Vector2(-0.063508265f, -0.051921226f));
            path.SetPoint(49, new Vector2(-0.05153358f, -0.029743541f));
            path.SetPoint(50, new Vector2(-0.03271622f, -0.005912253f));
            path.SetPoint(51, new Vector2(-0.0070561776f, 0.019475363f));
            path.SetPoint(52, new Vector2(0.025351502f, 0.04651658f));
            path.SetPoint(53, new Vector2(0.073725425f, 0.084354825f));
            path.SetPoint(54, new Vector2(0.095298864f, 0.10303077f));
            path.SetPoint(55, new Vector2(0.11221549f, 0.12345759f));
            path.SetPoint(56, new Vector2(0.12381002f, 0.14213353f));
            path.SetPoint(57, new Vector2(0.13207826f, 0.16178219f));
            path.SetPoint(58, new Vector2(0.13711523f, 0.18230627f));
            path.SetPoint(59, new Vector2(0.13873085f, 0.2037058f));
            path.SetPoint(60, new Vector2(0.13692515f, 0.22831525f));
            path.SetPoint(61, new Vector2(0.13131796f, 0.25185472f));
            path.SetPoint(62, new Vector2(0.122099355f, 0.27422696f));
            path.SetPoint(63, new Vector2(0.109174296f, 0.29552922f));
            path.SetPoint(64, new Vector2(0.1010011f, 0.30525628f));
            path.SetPoint(65, new Vector2(0.091402344f, 0.31362152f));
            path.SetPoint(66, new Vector2(0.080187954f, 0.32081956f));
            path.SetPoint(67, new Vector2(0.067452975f, 0.32655853f));
            path.SetPoint(68, new Vector2(0.053292435f, 0.33113024f));
            path.SetPoint(69, new Vector2(0.037516262f, 0.33434016f));
            path.SetPoint(70, new Vector2(0.0014971689f, 0.33696645f));
            path.SetPoint(71, new Vector2(-0.017035082f, 0.33618832f));
            path.SetPoint(72, new Vector2(-0.03423681f, 0.33375654f));
            path.SetPoint(73, new Vector2(-0.049917948f, 0.32976845f));
            path.SetPoint(74, new Vector2(-0.06426856f, 0.32422403f));
            path.SetPoint(75, new Vector2(-0.07719362f, 0.317026f));
            path.SetPoint(76, new Vector2(-0.08878815f, 0.30827165f));
            path.SetPoint(77, new Vector2(-0.0988621f, 0.2978637f));
            path.SetPoint(78, new Vector2(-0.10760552f, 0.28589943f));
            path.SetPoint(79, new Vector2(-0.12167102f, 0.26012272f));
            path.SetPoint(80, new Vector2(-0.13174497f, 0.23385967f));
            path.SetPoint(81, new Vector2(-0.13782734f, 0.20711027f));
            path.SetPoint(82, new Vector2(-0.13982312f, 0.17977725f));
            path.SetPoint(83, new Vector2(-0.33141807f, 0.17977725f));
            path.SetPoint(84, new Vector2(-0.3276166f, 0.22529987f));
            path.SetPoint(85, new Vector2(-0.3202037f, 0.26741803f));
            path.SetPoint(86, new Vector2(-0.30908436f, 0.30603442f));
            path.SetPoint(87, new Vector2(-0.2944486f, 0.34124637f));
            path.SetPoint(88, new Vector2(-0.27610645f, 0.37295657f));
            path.SetPoint(89, new Vector2(-0.25415286f, 0.4013596f));
            path.SetPoint(90, new Vector2(-0.22858785f, 0.42616358f));

            faqGeo = path.Fill(FFillType.Concave, null, true);

            // The second part is a 32-point closed loop centred near (0.0077, -0.392) with a
            // radius of about 0.108. It is filled with a plain TriangleFan and added to the first
            // part.
            path = new FPath(32);

            path.SetPoint(0, new Vector2(0.11384794f, -0.41368046f));
            path.SetPoint(1, new Vector2(0.10767687f, -0.43387666f));
            path.SetPoint(2, new Vector2(0.09773905f, -0.45247f));
            path.SetPoint(3, new Vector2(0.0842749f, -0.46897963f));
            path.SetPoint(4, new Vector2(0.067765296f, -0.48244378f));
            path.SetPoint(5, new Vector2(0.049171947f, -0.4923816f));
            path.SetPoint(6, new Vector2(0.028975725f, -0.49855268f));
            path.SetPoint(7, new Vector2(0.007737635f, -0.5006364f));
            path.SetPoint(8, new Vector2(-0.013500454f, -0.49855268f));
            path.SetPoint(9, new Vector2(-0.033696674f, -0.4923816f));
            path.SetPoint(10, new Vector2(-0.052290022f, -0.48244378f));
            path.SetPoint(11, new Vector2(-0.06879963f, -0.46897963f));
            path.SetPoint(12, new Vector2(-0.082263775f, -0.45247f));
            path.SetPoint(13, new Vector2(-0.0922016f, -0.43387666f));
            path.SetPoint(14, new Vector2(-0.09837267f, -0.41368046f));
            path.SetPoint(15, new Vector2(-0.1004564f, -0.39244238f));
            path.SetPoint(16, new Vector2(-0.09837267f, -0.3712043f));
            path.SetPoint(17, new Vector2(-0.0922016f, -0.35100806f));
            path.SetPoint(18, new Vector2(-0.082263775f, -0.33241472f));
            path.SetPoint(19, new Vector2(-0.06879963f, -0.3159051f));
            path.SetPoint(20, new Vector2(-0.052290022f, -0.30244094f));
            path.SetPoint(21, new Vector2(-0.033696674f, -0.29250312f));
            path.SetPoint(22, new Vector2(-0.013500454f, -0.28633207f));
            path.SetPoint(23, new Vector2(0.007737635f, -0.28424832f));
            path.SetPoint(24, new Vector2(0.028975725f, -0.28633207f));
            path.SetPoint(25, new Vector2(0.049171947f, -0.29250312f));
            path.SetPoint(26, new Vector2(0.067765296f, -0.30244094f));
            path.SetPoint(27, new Vector2(0.0842749f, -0.3159051f));
            path.SetPoint(28, new Vector2(0.09773905f, -0.33241472f));
            path.SetPoint(29, new Vector2(0.10767687f, -0.35100806f));
            path.SetPoint(30, new Vector2(0.11384794f, -0.3712043f));
            path.SetPoint(31, new Vector2(0.115931675f, -0.39244238f));
        
            faqGeo.AddGeo(path.Fill(FFillType.TriangleFan, null, true));
        }


        // The scale is size * 0.5, so a size of 40 draws the unit-space mesh at scale 20. This
        // differs from the other getters, which pass size straight through.
        return new FInstancedGeoSprite(faqGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard) { scale = size * 0.5f, color = fillColor };
    }
}
