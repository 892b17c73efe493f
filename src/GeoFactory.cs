/*
 * Builds vector shapes for menu icons from hard-coded outlines and returns them as sprites or
 * containers ready to add to a scene. Toggle, baguette and hot dog outlines are filled into FGeo
 * objects the first time they are requested and kept in fields, so later calls only wrap the
 * stored geometry in new instanced sprites; tea and gif sprites wrap whatever their fields hold at
 * call time. Clock pieces are rebuilt on every call in a unit-circle space, with pixel sizes
 * divided by a radius. GetClockIcon stacks a filled disc, the tick marks and a rotated hour hand
 * into one container scaled by the caller's size.
 */
using UnityEngine;

public partial class GeoFactory
{
    /// <summary>
    /// Tick mark lengths as fractions of the clock radius; GetClockFace uses the long length for
    /// every third mark and the short length for the rest.
    /// </summary>
    private const float SHORT_MARK_LENGTH = 0.2083f;
    private const float LONG_MARK_LENGTH = 0.26f;
    /// <summary>
    /// Hour hand length and stroke width as fractions of the radius; GetClockHourHand multiplies by
    /// radius and then divides by it again, so these act directly as unit-circle distances.
    /// </summary>
    private const float HOUR_HAND_LENGTH = 0.573f;
    private const float HOUR_HAND_WIDTH = 0.104f;

    /// <summary>
    /// Filled geometry caches, null until assigned. The baguette and hot dog getters fill theirs on
    /// their first call and reuse the stored FGeo on every later call.
    /// </summary>
    private FGeo teaGeo = null;
    private FGeo baguetteGeo = null;
    private FGeo hotDogGeo = null;
    private FGeo gifGeo = null;

    /// <summary>
    /// Two-part toggle caches: index 0 holds the track outline and index 1 the round knob. Both
    /// entries are set in the same block, so the getters test only index 0.
    /// </summary>
    private FGeo[] toggleOffGeo = new FGeo[2];
    private FGeo[] toggleOnGeo = new FGeo[2];

    /// <summary>
    /// Returns a new container holding the track and knob sprites in their off position, building
    /// the shared toggle geometry on the first call only.
    /// </summary>
    public FContainer GetToggleOff(float size, Color32 fillColor, Color32 buttonColor)
    {
        if (toggleOffGeo[0] == null)
        {
            // Track outline: a rounded bar about 0.99 wide and 0.54 tall around the origin, with a
            // flat lower edge from point 15 to 16 and a flat upper edge from 31 back to 0. The
            // outline is convex, so a triangle fan from one point covers it.
            FPath path = new FPath(32, true);
            path.SetPoint(0, new Vector2(0.238397f, 0.292024f));
            path.SetPoint(1, new Vector2(0.294687f, 0.283669f));
            path.SetPoint(2, new Vector2(0.348015f, 0.263788f));
            path.SetPoint(3, new Vector2(0.396041f, 0.233261f));
            path.SetPoint(4, new Vector2(0.436673f, 0.193409f));
            path.SetPoint(5, new Vector2(0.468127f, 0.14599f));
            path.SetPoint(6, new Vector2(0.489039f, 0.093059f));
            path.SetPoint(7, new Vector2(0.498488f, 0.036936f));
            path.SetPoint(8, new Vector2(0.496056f, -0.019918f));
            path.SetPoint(9, new Vector2(0.481862f, -0.07503f));
            path.SetPoint(10, new Vector2(0.456518f, -0.125989f));
            path.SetPoint(11, new Vector2(0.42114f, -0.170558f));
            path.SetPoint(12, new Vector2(0.377261f, -0.2068f));
            path.SetPoint(13, new Vector2(0.326811f, -0.233126f));
            path.SetPoint(14, new Vector2(0.271984f, -0.248394f));
            path.SetPoint(15, new Vector2(0.215186f, -0.251919f));
            path.SetPoint(16, new Vector2(-0.233717f, -0.251919f));
            path.SetPoint(17, new Vector2(-0.290007f, -0.243565f));
            path.SetPoint(18, new Vector2(-0.343335f, -0.223684f));
            path.SetPoint(19, new Vector2(-0.391361f, -0.193156f));
            path.SetPoint(20, new Vector2(-0.431993f, -0.153305f));
            path.SetPoint(21, new Vector2(-0.463447f, -0.105885f));
            path.SetPoint(22, new Vector2(-0.484359f, -0.052955f));
            path.SetPoint(23, new Vector2(-0.493801f, 0.003168f));
            path.SetPoint(24, new Vector2(-0.491376f, 0.060022f));
            path.SetPoint(25, new Vector2(-0.477182f, 0.115134f));
            path.SetPoint(26, new Vector2(-0.451838f, 0.166093f));
            path.SetPoint(27, new Vector2(-0.416453f, 0.210662f));
            path.SetPoint(28, new Vector2(-0.372581f, 0.246904f));
            path.SetPoint(29, new Vector2(-0.322124f, 0.27323f));
            path.SetPoint(30, new Vector2(-0.267297f, 0.288498f));
            path.SetPoint(31, new Vector2(-0.210499f, 0.292024f));
            // These track points are identical to the ones in GetToggleOn; only the knob differs
            // between the two states.
            toggleOffGeo[0] = path.Fill(FFillType.TriangleFan);

            // Knob circle of radius about 0.224 centered near (-0.222, 0.021), which places it in
            // the left half of the track.
            path = new FPath(30, true);
            path.SetPoint(0, new Vector2(-0.06187f, -0.13651f));
            path.SetPoint(1, new Vector2(-0.098056f, -0.166399f));
            path.SetPoint(2, new Vector2(-0.139664f, -0.188111f));
            path.SetPoint(3, new Vector2(-0.184878f, -0.200698f));
            path.SetPoint(4, new Vector2(-0.23172f, -0.203609f));
            path.SetPoint(5, new Vector2(-0.278144f, -0.196718f));
            path.SetPoint(6, new Vector2(-0.322121f, -0.180324f));
            path.SetPoint(7, new Vector2(-0.361729f, -0.155147f));
            path.SetPoint(8, new Vector2(-0.395236f, -0.122284f));
            path.SetPoint(9, new Vector2(-0.421178f, -0.083173f));
            path.SetPoint(10, new Vector2(-0.438422f, -0.039522f));
            path.SetPoint(11, new Vector2(-0.446213f, 0.006759f));
            path.SetPoint(12, new Vector2(-0.444212f, 0.05365f));
            path.SetPoint(13, new Vector2(-0.432506f, 0.099099f));
            path.SetPoint(14, new Vector2(-0.411606f, 0.141121f));
            path.SetPoint(15, new Vector2(-0.382426f, 0.17788f));
            path.SetPoint(16, new Vector2(-0.34624f, 0.207768f));
            path.SetPoint(17, new Vector2(-0.304632f, 0.22948f));
            path.SetPoint(18, new Vector2(-0.259418f, 0.242067f));
            path.SetPoint(19, new Vector2(-0.212576f, 0.244978f));
            path.SetPoint(20, new Vector2(-0.166152f, 0.238087f));
            path.SetPoint(21, new Vector2(-0.122175f, 0.221694f));
            path.SetPoint(22, new Vector2(-0.082567f, 0.196515f));
            path.SetPoint(23, new Vector2(-0.04906f, 0.163653f));
            path.SetPoint(24, new Vector2(-0.023118f, 0.124542f));
            path.SetPoint(25, new Vector2(-0.005874f, 0.080891f));
            path.SetPoint(26, new Vector2(0.001918f, 0.03461f));
            path.SetPoint(27, new Vector2(-8.4E-05f, -0.01228f));
            path.SetPoint(28, new Vector2(-0.01179f, -0.05773f));
            path.SetPoint(29, new Vector2(-0.03269f, -0.099752f));
            toggleOffGeo[1] = path.Fill(FFillType.TriangleFan);
        }

        // The container, not the sprites, carries the size, so both parts scale together from
        // their unit coordinates; e.g. size 50 makes the track about 50 units wide.
        FContainer container = new FContainer();
        container.scale = size;

        // Both parts go to the menu geometry partition on layer 1. fillColor colors the track and
        // buttonColor colors the knob, which is added after it.
        FInstancedGeoSprite geo = new FInstancedGeoSprite(toggleOffGeo[0], Main.Instance.Scene.MenuGeoPartitionId, 1);
        geo.color = fillColor;
        container.AddChild(geo);

        FInstancedGeoSprite geo2 = new FInstancedGeoSprite(toggleOffGeo[1], Main.Instance.Scene.MenuGeoPartitionId, 1);
        geo2.color = buttonColor;
        container.AddChild(geo2);

        return container;
    }

    /// <summary>
    /// Same construction as GetToggleOff but with its own cache; the track points match and the
    /// knob is the same circle moved right.
    /// </summary>
    public FContainer GetToggleOn(float size, Color32 fillColor, Color32 buttonColor)
    {
        if (toggleOnGeo[0] == null)
        {
            FPath path = new FPath(32, true);
            path.SetPoint(0, new Vector2(0.238397f, 0.292024f));
            path.SetPoint(1, new Vector2(0.294687f, 0.283669f));
            path.SetPoint(2, new Vector2(0.348015f, 0.263788f));
            path.SetPoint(3, new Vector2(0.396041f, 0.233261f));
            path.SetPoint(4, new Vector2(0.436673f, 0.193409f));
            path.SetPoint(5, new Vector2(0.468127f, 0.14599f));
            path.SetPoint(6, new Vector2(0.489039f, 0.093059f));
            path.SetPoint(7, new Vector2(0.498488f, 0.036936f));
            path.SetPoint(8, new Vector2(0.496056f, -0.019918f));
            path.SetPoint(9, new Vector2(0.481862f, -0.07503f));
            path.SetPoint(10, new Vector2(0.456518f, -0.125989f));
            path.SetPoint(11, new Vector2(0.42114f, -0.170558f));
            path.SetPoint(12, new Vector2(0.377261f, -0.2068f));
            path.SetPoint(13, new Vector2(0.326811f, -0.233126f));
            path.SetPoint(14, new Vector2(0.271984f, -0.248394f));
            path.SetPoint(15, new Vector2(0.215186f, -0.251919f));
            path.SetPoint(16, new Vector2(-0.233717f, -0.251919f));
            path.SetPoint(17, new Vector2(-0.290007f, -0.243565f));
            path.SetPoint(18, new Vector2(-0.343335f, -0.223684f));
            path.SetPoint(19, new Vector2(-0.391361f, -0.193156f));
            path.SetPoint(20, new Vector2(-0.431993f, -0.153305f));
            path.SetPoint(21, new Vector2(-0.463447f, -0.105885f));
            path.SetPoint(22, new Vector2(-0.484359f, -0.052955f));
            path.SetPoint(23, new Vector2(-0.493801f, 0.003168f));
            path.SetPoint(24, new Vector2(-0.491376f, 0.060022f));
            path.SetPoint(25, new Vector2(-0.477182f, 0.115134f));
            path.SetPoint(26, new Vector2(-0.451838f, 0.166093f));
            path.SetPoint(27, new Vector2(-0.416453f, 0.210662f));
            path.SetPoint(28, new Vector2(-0.372581f, 0.246904f));
            path.SetPoint(29, new Vector2(-0.322124f, 0.27323f));
            path.SetPoint(30, new Vector2(-0.267297f, 0.288498f));
            path.SetPoint(31, new Vector2(-0.210499f, 0.292024f));
            toggleOnGeo[0] = path.Fill(FFillType.TriangleFan);

            // Knob points equal the off-state knob shifted by +0.449537 in x, e.g. -0.06187
            // becomes 0.387667, which centers it near (0.227, 0.021) in the right half of the
            // track.
            path = new FPath(30, true);
            path.SetPoint(0, new Vector2(0.387667f, -0.13651f));
            path.SetPoint(1, new Vector2(0.351482f, -0.166399f));
            path.SetPoint(2, new Vector2(0.309873f, -0.188111f));
            path.SetPoint(3, new Vector2(0.26466f, -0.200698f));
            path.SetPoint(4, new Vector2(0.217817f, -0.203609f));
            path.SetPoint(5, new Vector2(0.171393f, -0.196718f));
            path.SetPoint(6, new Vector2(0.127416f, -0.180324f));
            path.SetPoint(7, new Vector2(0.087809f, -0.155147f));
            path.SetPoint(8, new Vector2(0.054302f, -0.122284f));
            path.SetPoint(9, new Vector2(0.028359f, -0.083173f));
            path.SetPoint(10, new Vector2(0.011116f, -0.039522f));
            path.SetPoint(11, new Vector2(0.003324f, 0.006759f));
            path.SetPoint(12, new Vector2(0.005325f, 0.05365f));
            path.SetPoint(13, new Vector2(0.017032f, 0.099099f));
            path.SetPoint(14, new Vector2(0.037932f, 0.141121f));
            path.SetPoint(15, new Vector2(0.067112f, 0.17788f));
            path.SetPoint(16, new Vector2(0.103297f, 0.207768f));
            path.SetPoint(17, new Vector2(0.144906f, 0.22948f));
            path.SetPoint(18, new Vector2(0.190119f, 0.242067f));
            path.SetPoint(19, new Vector2(0.236962f, 0.244978f));
            path.SetPoint(20, new Vector2(0.283386f, 0.238087f));
            path.SetPoint(21, new Vector2(0.327363f, 0.221694f));
            path.SetPoint(22, new Vector2(0.36697f, 0.196515f));
            path.SetPoint(23, new Vector2(0.400477f, 0.163653f));
            path.SetPoint(24, new Vector2(0.42642f, 0.124542f));
            path.SetPoint(25, new Vector2(0.443663f, 0.080891f));
            path.SetPoint(26, new Vector2(0.451455f, 0.03461f));
            path.SetPoint(27, new Vector2(0.449454f, -0.01228f));
            path.SetPoint(28, new Vector2(0.437747f, -0.05773f));
            path.SetPoint(29, new Vector2(0.416847f, -0.099752f));
            toggleOnGeo[1] = path.Fill(FFillType.TriangleFan);
        }

        FContainer container = new FContainer();
        container.scale = size;

        FInstancedGeoSprite geo = new FInstancedGeoSprite(toggleOnGeo[0], Main.Instance.Scene.MenuGeoPartitionId, 1);
        geo.color = fillColor;
        container.AddChild(geo);

        FInstancedGeoSprite geo2 = new FInstancedGeoSprite(toggleOnGeo[1], Main.Instance.Scene.MenuGeoPartitionId, 1);
        geo2.color = buttonColor;
        container.AddChild(geo2);

        return container;
    }

    /// <summary>
    /// Wraps teaGeo in a new instanced sprite with the caller's partition, layer, color and scale;
    /// this method builds no geometry of its own.
    /// </summary>
    public FInstancedGeoSprite GetTea(float size, Color32 fillColor, int partitionId, int layer)
    {
        return new FInstancedGeoSprite(teaGeo, partitionId, layer)
        {
            color = fillColor,
            scale = size
        };
    }

    /// <summary>
    /// Wraps gifGeo the same way GetTea wraps teaGeo, without building any geometry.
    /// </summary>
    public FInstancedGeoSprite GetGif(float size, Color32 fillColor, int partitionId, int layer)
    {
        return new FInstancedGeoSprite(gifGeo, partitionId, layer)
        {
            color = fillColor,
            scale = size
        };
    }

    /// <summary>
    /// Builds the 37-point outline on the first call, then on each call returns a fresh instanced
    /// sprite over that stored geometry, scaled by size.
    /// </summary>
    public FInstancedGeoSprite GetBaguette(float size, Color32 fillColor, int partitionId, int layer)
    {
        if (baguetteGeo == null)
        {
            FPath path = new FPath(37, true);
            path.SetPoint(0, new Vector2(-0.280653f, -0.081989f));
            path.SetPoint(1, new Vector2(-0.097841f, -0.075559f));
            path.SetPoint(2, new Vector2(-0.087735f, -0.059942f));
            path.SetPoint(3, new Vector2(-0.101516f, -0.048918f));
            path.SetPoint(4, new Vector2(-0.153879f, -0.035138f));
            path.SetPoint(5, new Vector2(-0.235639f, -0.028708f));
            path.SetPoint(6, new Vector2(-0.242988f, -0.005741f));
            path.SetPoint(7, new Vector2(-0.177764f, 0.070507f));
            path.SetPoint(8, new Vector2(-0.160309f, 0.079694f));
            path.SetPoint(9, new Vector2(-0.051908f, 0.0751f));
            path.SetPoint(10, new Vector2(0.037201f, 0.06867f));
            path.SetPoint(11, new Vector2(0.04455f, 0.084287f));
            path.SetPoint(12, new Vector2(-0.021593f, 0.110009f));
            path.SetPoint(13, new Vector2(-0.098759f, 0.123789f));
            path.SetPoint(14, new Vector2(-0.111621f, 0.135732f));
            path.SetPoint(15, new Vector2(-0.048234f, 0.1982f));
            path.SetPoint(16, new Vector2(-0.031698f, 0.208305f));
            path.SetPoint(17, new Vector2(0.148358f, 0.203712f));
            path.SetPoint(18, new Vector2(0.156626f, 0.216573f));
            path.SetPoint(19, new Vector2(0.138253f, 0.235865f));
            path.SetPoint(20, new Vector2(0.034445f, 0.253319f));
            path.SetPoint(21, new Vector2(0.141009f, 0.316706f));
            path.SetPoint(22, new Vector2(0.265027f, 0.36172f));
            path.SetPoint(23, new Vector2(0.333008f, 0.36172f));
            path.SetPoint(24, new Vector2(0.362405f, 0.340591f));
            path.SetPoint(25, new Vector2(0.380778f, 0.302008f));
            path.SetPoint(26, new Vector2(0.367917f, 0.240458f));
            path.SetPoint(27, new Vector2(0.31096f, 0.145837f));
            path.SetPoint(28, new Vector2(0.171325f, -0.016765f));
            path.SetPoint(29, new Vector2(-0.016999f, -0.192228f));
            path.SetPoint(30, new Vector2(-0.217266f, -0.352992f));
            path.SetPoint(31, new Vector2(-0.275141f, -0.37504f));
            path.SetPoint(32, new Vector2(-0.341284f, -0.366772f));
            path.SetPoint(33, new Vector2(-0.376193f, -0.32727f));
            path.SetPoint(34, new Vector2(-0.377112f, -0.256534f));
            path.SetPoint(35, new Vector2(-0.343122f, -0.167424f));
            path.SetPoint(36, new Vector2(-0.309132f, -0.110468f));
            // Filled with FFillType.Concave rather than the fan used for the toggles: the outline
            // doubles back on itself (points 1 to 6 run right and then left again), and a single
            // fan from one vertex cannot in general fill a non-convex outline.
            baguetteGeo = path.Fill(FFillType.Concave);
        }
        return new FInstancedGeoSprite(baguetteGeo, partitionId, layer)
        {
            scale = size,
            color = fillColor
        };
    }

    /// <summary>
    /// Builds three separately filled outlines on the first call and merges them into one FGeo, so
    /// the returned sprite draws all three in the single fillColor.
    /// </summary>
    public FInstancedGeoSprite GetHotDog(float size, Color32 fillColor, int partitionId, int layer)
    {
        if (hotDogGeo == null)
        {
            FPath path = new FPath(14, true);
            path.SetPoint(0, new Vector2(-0.36116f, 0.003445f));
            path.SetPoint(1, new Vector2(-0.333601f, 0.099904f));
            path.SetPoint(2, new Vector2(-0.24541f, 0.207387f));
            path.SetPoint(3, new Vector2(-0.124147f, 0.297415f));
            path.SetPoint(4, new Vector2(-0.001966f, 0.353453f));
            path.SetPoint(5, new Vector2(0.101841f, 0.358964f));
            path.SetPoint(6, new Vector2(0.159717f, 0.338754f));
            path.SetPoint(7, new Vector2(0.156961f, 0.315788f));
            path.SetPoint(8, new Vector2(0.063258f, 0.281798f));
            path.SetPoint(9, new Vector2(-0.042387f, 0.229434f));
            path.SetPoint(10, new Vector2(-0.165487f, 0.127464f));
            path.SetPoint(11, new Vector2(-0.258271f, 0.039273f));
            path.SetPoint(12, new Vector2(-0.338194f, -0.076478f));
            path.SetPoint(13, new Vector2(-0.36116f, -0.084745f));
            // The first part's fill becomes the cached object itself; the next two parts are
            // appended to it with AddGeo.
            hotDogGeo = path.Fill(FFillType.Concave);

            path = new FPath(19, true);
            path.SetPoint(0, new Vector2(0.34161f, 0.095311f));
            path.SetPoint(1, new Vector2(0.351715f, 0.035598f));
            path.SetPoint(2, new Vector2(0.32783f, -0.029626f));
            path.SetPoint(3, new Vector2(0.258013f, -0.084745f));
            path.SetPoint(4, new Vector2(0.172578f, -0.127003f));
            path.SetPoint(5, new Vector2(0.10919f, -0.187635f));
            path.SetPoint(6, new Vector2(0.072444f, -0.267558f));
            path.SetPoint(7, new Vector2(0.039373f, -0.301548f));
            path.SetPoint(8, new Vector2(-0.032282f, -0.344725f));
            path.SetPoint(9, new Vector2(-0.100263f, -0.34748f));
            path.SetPoint(10, new Vector2(-0.148951f, -0.32084f));
            path.SetPoint(11, new Vector2(-0.189372f, -0.271232f));
            path.SetPoint(12, new Vector2(-0.184779f, -0.165587f));
            path.SetPoint(13, new Vector2(-0.135171f, -0.069128f));
            path.SetPoint(14, new Vector2(-0.069028f, 0.016307f));
            path.SetPoint(15, new Vector2(0.030187f, 0.087043f));
            path.SetPoint(16, new Vector2(0.13675f, 0.126545f));
            path.SetPoint(17, new Vector2(0.240558f, 0.138487f));
            path.SetPoint(18, new Vector2(0.31405f, 0.121033f));
            hotDogGeo.AddGeo(path.Fill(FFillType.Concave));

            // Third part, at 49 points the most detailed of the three; it is appended in the same
            // way as the second.
            path = new FPath(49, true);
            path.SetPoint(0, new Vector2(-0.246329f, 0.010795f));
            path.SetPoint(1, new Vector2(-0.163649f, 0.094392f));
            path.SetPoint(2, new Vector2(-0.067191f, 0.173396f));
            path.SetPoint(3, new Vector2(0.021f, 0.227597f));
            path.SetPoint(4, new Vector2(0.133994f, 0.277204f));
            path.SetPoint(5, new Vector2(0.217592f, 0.309357f));
            path.SetPoint(6, new Vector2(0.28006f, 0.312113f));
            path.SetPoint(7, new Vector2(0.308538f, 0.295577f));
            path.SetPoint(8, new Vector2(0.326912f, 0.299252f));
            path.SetPoint(9, new Vector2(0.328749f, 0.323137f));
            path.SetPoint(10, new Vector2(0.354471f, 0.345185f));
            path.SetPoint(11, new Vector2(0.382031f, 0.34151f));
            path.SetPoint(12, new Vector2(0.388461f, 0.319462f));
            path.SetPoint(13, new Vector2(0.367332f, 0.299252f));
            path.SetPoint(14, new Vector2(0.363658f, 0.285472f));
            path.SetPoint(15, new Vector2(0.382031f, 0.280879f));
            path.SetPoint(16, new Vector2(0.402241f, 0.285472f));
            path.SetPoint(17, new Vector2(0.406835f, 0.263424f));
            path.SetPoint(18, new Vector2(0.395811f, 0.239539f));
            path.SetPoint(19, new Vector2(0.371926f, 0.235865f));
            path.SetPoint(20, new Vector2(0.359983f, 0.246889f));
            path.SetPoint(21, new Vector2(0.348959f, 0.250563f));
            path.SetPoint(22, new Vector2(0.342529f, 0.209224f));
            path.SetPoint(23, new Vector2(0.330586f, 0.174315f));
            path.SetPoint(24, new Vector2(0.311295f, 0.166966f));
            path.SetPoint(25, new Vector2(0.236883f, 0.18442f));
            path.SetPoint(26, new Vector2(0.16431f, 0.168803f));
            path.SetPoint(27, new Vector2(0.066014f, 0.140325f));
            path.SetPoint(28, new Vector2(-0.014828f, 0.094392f));
            path.SetPoint(29, new Vector2(-0.083727f, 0.043866f));
            path.SetPoint(30, new Vector2(-0.138846f, -0.016765f));
            path.SetPoint(31, new Vector2(-0.19029f, -0.095769f));
            path.SetPoint(32, new Vector2(-0.217851f, -0.16375f));
            path.SetPoint(33, new Vector2(-0.220606f, -0.252859f));
            path.SetPoint(34, new Vector2(-0.214176f, -0.292361f));
            path.SetPoint(35, new Vector2(-0.234386f, -0.297873f));
            path.SetPoint(36, new Vector2(-0.237142f, -0.317165f));
            path.SetPoint(37, new Vector2(-0.216013f, -0.331863f));
            path.SetPoint(38, new Vector2(-0.219688f, -0.353911f));
            path.SetPoint(39, new Vector2(-0.24541f, -0.363098f));
            path.SetPoint(40, new Vector2(-0.258271f, -0.341969f));
            path.SetPoint(41, new Vector2(-0.275725f, -0.359423f));
            path.SetPoint(42, new Vector2(-0.312472f, -0.352992f));
            path.SetPoint(43, new Vector2(-0.301448f, -0.324514f));
            path.SetPoint(44, new Vector2(-0.283993f, -0.30706f));
            path.SetPoint(45, new Vector2(-0.324414f, -0.280419f));
            path.SetPoint(46, new Vector2(-0.346462f, -0.234486f));
            path.SetPoint(47, new Vector2(-0.343706f, -0.162831f));
            path.SetPoint(48, new Vector2(-0.319821f, -0.086583f));
            hotDogGeo.AddGeo(path.Fill(FFillType.Concave));
        }
        return new FInstancedGeoSprite(hotDogGeo, partitionId, layer)
        {
            scale = size,
            color = fillColor
        };
    }

    /// <summary>
    /// Strokes a circle of radius 1 with width 2.5 / radius and FStrokePosition.INNER, so scaling
    /// the sprite by radius gives a ring 2.5 units thick; e.g. radius 20 gives a stroke 0.125 wide.
    /// radius must be nonzero, because float division by zero yields infinity instead of throwing.
    /// </summary>
    public FGeoSprite GetClockOutline(float radius, Color32 fillColor, int layer = 0)
    {
        FPath path = new FPath(true);
        path.AddCircle(Vector2.zero, 1f, 1f);

        return new FGeoSprite(path.Stroke(new FSolidBrush(2.5f / radius), FStrokePosition.INNER), Main.Instance.Scene.MenuDetailPartitionId, layer)
        {
            color = fillColor
        };
    }

    /// <summary>
    /// Builds the twelve tick marks in unit-circle space on every call, with no cache, as a plain
    /// FGeoSprite in the menu detail partition.
    /// </summary>
    public FGeoSprite GetClockFace(float radius, Color32 fillColor, int layer = 0)
    {
        FGeo geo = null;
        // ptWidth pulls every mark 2.5 / radius further in, matching the outline thickness; with
        // radius 19.2 it is about 0.130.
        float ptWidth = 2.5f / radius;

        // One two-point path is reused, and each iteration overwrites both points before stroking.
        FPath path = new FPath(2, false);
        for(int i = 0; i < 12; i++)
        {
            // Marks start 2 units inside the rim, normalized: (19.2 - 2) / 19.2 ≈ 0.896 for radius
            // 19.2.
            float startRadius = (radius - 2f) / radius;
            // i = 0, 3, 6 and 9 give the four long marks, at 0, 90, 180 and 270 degrees; the other
            // eight marks are short.
            bool isLong = (i % 3) == 0;
            // Inner end, also normalized. With radius 19.2 a long mark ends at (19.2 - 4.992 - 2)
            // / 19.2 ≈ 0.636 and a short one at ≈ 0.688, so after the ptWidth inset a long mark
            // spans y 0.766 to 0.506 before rotation.
            float endRadius = ((isLong) ? radius - radius * LONG_MARK_LENGTH - 2f : radius - radius * SHORT_MARK_LENGTH - 2f) / radius;
            // Spaces the marks 30 degrees apart, e.g. i = 1 gives 30.
            float angle = (((float)i) / 12f) * 360f;
            path.SetPoint(0, new Vector2(0f, startRadius - ptWidth).GetRotatedVector(angle));
            path.SetPoint(1, new Vector2(0f, endRadius - ptWidth).GetRotatedVector(angle));
            // Long marks are stroked 1 / radius wide and short ones 0.7 / radius, centered on the
            // line.
            FGeo newGeo = path.Stroke(new FSolidBrush((isLong) ? 1f / radius : 0.7f / radius, -1, -1), FStrokePosition.CENTER);
            // The first stroke becomes the accumulator and later strokes are appended to it. The
            // loop always runs 12 times, so geo is non-null by the time Build is called.
            if (geo == null)
            {
                geo = newGeo;
            }
            else
            {
                geo.AddGeo(newGeo);
            }
        }
        // Build runs once, after all twelve strokes have been added.
        geo.Build();

        return new FGeoSprite(geo, Main.Instance.Scene.MenuDetailPartitionId, layer)
        {
            color = fillColor
        };
    }

    /// <summary>
    /// Strokes a single line up the y axis, from just below the center to near HOUR_HAND_LENGTH, in
    /// the same normalized space; it points along +y until a caller sets its rotation. For radius
    /// 19.2 it runs from y ≈ -0.078 to 0.443 and is 0.104 wide.
    /// </summary>
    public FGeoSprite GetClockHourHand(float radius, Color32 fillColor, int layer = 0)
    {
        FGeo geo = null;
        float ptWidth = 2.5f / radius;

        FPath path = new FPath(2, false);
        // Adding ptWidth here and subtracting it at the tip pulls both ends toward the middle by
        // the outline thickness; e.g. -4 / 19.2 + 0.130 ≈ -0.078.
        path.SetPoint(0, new Vector2(0f, (((-4f) / radius)) + ptWidth));
        path.SetPoint(1, new Vector2(0f, (((radius * HOUR_HAND_LENGTH) / radius)) - ptWidth));
        geo = path.Stroke(new FSolidBrush(((radius * HOUR_HAND_WIDTH) / radius), -1, -1), FStrokePosition.CENTER);
        return new FGeoSprite(geo, Main.Instance.Scene.MenuDetailPartitionId, layer)
        {
            color = fillColor
        };
    }

    /// <summary>
    /// Assembles the clock as a container of a solid disc, the face marks and the hour hand. Each
    /// part is drawn in unit-circle space and sized by a single container scale.
    /// </summary>
    public FContainer GetClockIcon(float size, Color32 fillColor, Color32 outlineColor, Color32 detailColor, int hour = 0, int layer = 0)
    {
        // Fixed reference radius: the face and hand proportions are always computed for 19.2,
        // whatever the size, and the container scale sets the on-screen size.
        float radius = 19.2f;

        FContainer container = new FContainer();

        // background
        FPath path = new FPath(true);
        path.AddCircle(Vector2.zero, 1f, 1f);
        // Solid unit disc in fillColor, added before the marks; the face marks and the hand both
        // use detailColor.
        FGeoSprite s = new FGeoSprite(path.Fill(FFillType.TriangleFanMidpoint), Main.Instance.Scene.MenuDetailPartitionId, layer);
        s.color = fillColor;
        container.AddChild(s);
        container.AddChild(GetClockFace(radius, detailColor, layer));
        FGeoSprite hand = GetClockHourHand(radius, detailColor, layer);
        // Maps hour to degrees using float division: 3 gives 90 and 6 gives 180. Values past 12
        // wrap visually, e.g. 15 gives 450, one full turn plus 90.
        hand.rotation = (hour / 12f) * 360f;
        container.AddChild(hand);

        // Multiplies the existing scale by 0.6 × size, so the unit circle's radius becomes that
        // product; e.g. size 40 with scale 1 gives a radius of 24, a disc 48 wide.
        container.scale = container.scale * (size * 0.6f);
        return container;
    }
}
