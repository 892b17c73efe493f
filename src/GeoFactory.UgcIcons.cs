public partial class GeoFactory
{
    /// <summary>
    /// Builds the geometry once, keeps it in downloadGeo, and then wraps that shared geometry in a
    /// new FInstancedGeoSprite on every call. Each caller gets its own scale, color and partition,
    /// while the path below is filled only the first time. An edited coordinate therefore shows
    /// only for a GeoFactory whose downloadGeo is still null.
    /// </summary>
    public FInstancedGeoSprite GetDownloadIcon(float size, UnityEngine.Color32 fillColor, int partitionId = -1)
    {
        // Once downloadGeo is set, later calls skip the whole block and reuse the same geometry
        // for every sprite they return.
        if(downloadGeo == null)
        {
            // The 45 passed to FPath matches the SetPoint indexes 0 to 44 that follow, so adding
            // or removing a point needs the count changed to match.
            FPath fPath = new FPath(45, true);
            // Point 0 and point 44 share y 0.473189, so the edge that closes the loop runs flat
            // along the top of the outline, at the highest y in this path.
            fPath.SetPoint(0, new UnityEngine.Vector2(-0.077433f, 0.473189f));
            // Points 1 to 7 mirror each other about x = -0.001383, which is the x of point 4. For
            // example, points 3 and 5 at x -0.283856 and 0.28109 average to -0.001383, as do
            // points 2 and 6 and points 1 and 7. Moving one of a pair without its partner breaks
            // that symmetry.
            fPath.SetPoint(1, new UnityEngine.Vector2(-0.077433f, -0.02394f));
            fPath.SetPoint(2, new UnityEngine.Vector2(-0.186077f, 0.084704f));
            fPath.SetPoint(3, new UnityEngine.Vector2(-0.283856f, -0.013075f));
            fPath.SetPoint(4, new UnityEngine.Vector2(-0.001383f, -0.295548f));
            fPath.SetPoint(5, new UnityEngine.Vector2(0.28109f, -0.013075f));
            fPath.SetPoint(6, new UnityEngine.Vector2(0.183311f, 0.084704f));
            fPath.SetPoint(7, new UnityEngine.Vector2(0.074667f, -0.02394f));
            fPath.SetPoint(8, new UnityEngine.Vector2(0.074667f, 0.342817f));
            // Points 9 to 44 trace the outer border, with x from -0.588057 to 0.585291 and y from
            // -0.428551 to 0.473189. Runs such as 9 to 17 and 18 to 26 step through many close
            // points at each corner instead of one sharp vertex.
            fPath.SetPoint(9, new UnityEngine.Vector2(0.476648f, 0.342817f));
            fPath.SetPoint(10, new UnityEngine.Vector2(0.504233f, 0.341204f));
            fPath.SetPoint(11, new UnityEngine.Vector2(0.527171f, 0.336451f));
            fPath.SetPoint(12, new UnityEngine.Vector2(0.545844f, 0.32843f));
            fPath.SetPoint(13, new UnityEngine.Vector2(0.560528f, 0.316993f));
            fPath.SetPoint(14, new UnityEngine.Vector2(0.571499f, 0.30199f));
            fPath.SetPoint(15, new UnityEngine.Vector2(0.579095f, 0.283275f));
            fPath.SetPoint(16, new UnityEngine.Vector2(0.583551f, 0.260719f));
            fPath.SetPoint(17, new UnityEngine.Vector2(0.585291f, 0.234173f));
            fPath.SetPoint(18, new UnityEngine.Vector2(0.585291f, -0.319908f));
            fPath.SetPoint(19, new UnityEngine.Vector2(0.584315f, -0.344862f));
            fPath.SetPoint(20, new UnityEngine.Vector2(0.580284f, -0.366782f));
            fPath.SetPoint(21, new UnityEngine.Vector2(0.573005f, -0.385561f));
            fPath.SetPoint(22, new UnityEngine.Vector2(0.56214f, -0.401093f));
            fPath.SetPoint(23, new UnityEngine.Vector2(0.547372f, -0.413273f));
            fPath.SetPoint(24, new UnityEngine.Vector2(0.528465f, -0.421973f));
            fPath.SetPoint(25, new UnityEngine.Vector2(0.504891f, -0.427108f));
            fPath.SetPoint(26, new UnityEngine.Vector2(0.476648f, -0.428551f));
            fPath.SetPoint(27, new UnityEngine.Vector2(-0.479414f, -0.428551f));
            fPath.SetPoint(28, new UnityEngine.Vector2(-0.506023f, -0.427681f));
            fPath.SetPoint(29, new UnityEngine.Vector2(-0.528622f, -0.422695f));
            fPath.SetPoint(30, new UnityEngine.Vector2(-0.547316f, -0.413867f));
            fPath.SetPoint(31, new UnityEngine.Vector2(-0.562424f, -0.40139f));
            fPath.SetPoint(32, new UnityEngine.Vector2(-0.573819f, -0.385518f));
            fPath.SetPoint(33, new UnityEngine.Vector2(-0.581861f, -0.366506f));
            fPath.SetPoint(34, new UnityEngine.Vector2(-0.58653f, -0.344565f));
            fPath.SetPoint(35, new UnityEngine.Vector2(-0.588057f, -0.319908f));
            fPath.SetPoint(36, new UnityEngine.Vector2(-0.588057f, 0.364545f));
            fPath.SetPoint(37, new UnityEngine.Vector2(-0.58653f, 0.392173f));
            fPath.SetPoint(38, new UnityEngine.Vector2(-0.581861f, 0.41526f));
            fPath.SetPoint(39, new UnityEngine.Vector2(-0.574052f, 0.43406f));
            fPath.SetPoint(40, new UnityEngine.Vector2(-0.562637f, 0.44885f));
            fPath.SetPoint(41, new UnityEngine.Vector2(-0.547741f, 0.459884f));
            fPath.SetPoint(42, new UnityEngine.Vector2(-0.529067f, 0.467459f));
            fPath.SetPoint(43, new UnityEngine.Vector2(-0.506256f, 0.471788f));
            fPath.SetPoint(44, new UnityEngine.Vector2(-0.479414f, 0.473189f));
            // The outline is not convex, because points 1 to 7 cut into it, and it is filled with
            // FFillType.Concave. The convex outlines in GetSteam and GetDelete use TriangleFan
            // instead.
            this.downloadGeo = fPath.Fill(FFillType.Concave, null, true);
        }
        // A partitionId of -1, the default, is replaced by
        // Main.Instance.Scene.MenuDetailPartitionId, and any other value, including other
        // negatives, is passed through. The third argument is fixed at 1 here, where GetDelete and
        // GetEdit pass their layer parameter. scale is size times 0.45, so size 40 gives 18 and
        // size 100 gives 45.
        return new FInstancedGeoSprite(downloadGeo, (partitionId == -1) ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1, FInstancedGeoShader.Standard)
        {
            scale = size * 0.45f,
            color = fillColor
        };
    }

    /// <summary>
    /// Uses the same build-once pattern as GetDownloadIcon, but steamGeo is assembled from four
    /// filled paths joined with AddGeo. One returned sprite therefore draws all four pieces with a
    /// single color and scale.
    /// </summary>
    public FInstancedGeoSprite GetSteam(float size, UnityEngine.Color32 fillColor, int partitionId = -1)
    {
        if(steamGeo == null)
        {
            // This first piece has 26 points and reaches far left to x -0.998688 at point 25. The
            // combined icon therefore spans x from about -0.9987 to 0.708 (point 7 of fPath3) and
            // is not centered on x = 0.
            FPath fPath = new FPath(26, true);
            fPath.SetPoint(0, new UnityEngine.Vector2(-0.461032f, -0.155378f));
            fPath.SetPoint(1, new UnityEngine.Vector2(-0.414158f, -0.130658f));
            // Points 2 and 3 lie within about 0.002 of points 65 and 64 of path p, and points 17
            // and 18 lie as close to p's points 40 and 39. This piece and p meet along those short
            // edges, so moving one side alone opens a gap or an overlap.
            fPath.SetPoint(2, new UnityEngine.Vector2(-0.394933f, -0.125056f));
            fPath.SetPoint(3, new UnityEngine.Vector2(-0.366945f, -0.182561f));
            fPath.SetPoint(4, new UnityEngine.Vector2(-0.384048f, -0.187292f));
            fPath.SetPoint(5, new UnityEngine.Vector2(-0.256158f, -0.240256f));
            fPath.SetPoint(6, new UnityEngine.Vector2(-0.204256f, -0.27531f));
            fPath.SetPoint(7, new UnityEngine.Vector2(-0.170984f, -0.325791f));
            fPath.SetPoint(8, new UnityEngine.Vector2(-0.15908f, -0.385078f));
            fPath.SetPoint(9, new UnityEngine.Vector2(-0.17126f, -0.44653f));
            fPath.SetPoint(10, new UnityEngine.Vector2(-0.206272f, -0.498411f));
            fPath.SetPoint(11, new UnityEngine.Vector2(-0.25671f, -0.531704f));
            fPath.SetPoint(12, new UnityEngine.Vector2(-0.315955f, -0.543651f));
            fPath.SetPoint(13, new UnityEngine.Vector2(-0.377385f, -0.531514f));
            fPath.SetPoint(14, new UnityEngine.Vector2(-0.492628f, -0.483685f));
            fPath.SetPoint(15, new UnityEngine.Vector2(-0.500924f, -0.480269f));
            fPath.SetPoint(16, new UnityEngine.Vector2(-0.49876f, -0.484258f));
            fPath.SetPoint(17, new UnityEngine.Vector2(-0.4932f, -0.493637f));
            fPath.SetPoint(18, new UnityEngine.Vector2(-0.564179f, -0.490687f));
            fPath.SetPoint(19, new UnityEngine.Vector2(-0.578969f, -0.4481f));
            fPath.SetPoint(20, new UnityEngine.Vector2(-0.579139f, -0.448035f));
            fPath.SetPoint(21, new UnityEngine.Vector2(-0.959284f, -0.29116f));
            fPath.SetPoint(22, new UnityEngine.Vector2(-0.975878f, -0.232043f));
            fPath.SetPoint(23, new UnityEngine.Vector2(-0.987315f, -0.171058f));
            fPath.SetPoint(24, new UnityEngine.Vector2(-0.998434f, -0.055497f));
            fPath.SetPoint(25, new UnityEngine.Vector2(-0.998688f, 0.065835f));
            // The order of the four fills matters: this one assigns steamGeo, and the next three
            // call AddGeo on it, which would throw on a null steamGeo.
            this.steamGeo = fPath.Fill(FFillType.Concave, null, true);

            // This second piece, with 74 points, is the largest. Its point 0 (0.176344, 0.452173)
            // and point 73 (0.088103, 0.543243) nearly coincide with points 28 and 29 of fPath3.
            // Its points 18 and 19 nearly coincide with fPath3's points 12 and 11, so p and fPath3
            // join along two short seams.
            FPath p = new FPath(74, true);
            p.SetPoint(0, new UnityEngine.Vector2(0.176344f, 0.452173f));
            p.SetPoint(1, new UnityEngine.Vector2(0.148965f, 0.429578f));
            p.SetPoint(2, new UnityEngine.Vector2(0.118027f, 0.392041f));
            p.SetPoint(3, new UnityEngine.Vector2(0.094643f, 0.348986f));
            p.SetPoint(4, new UnityEngine.Vector2(0.079853f, 0.301455f));
            p.SetPoint(5, new UnityEngine.Vector2(0.074697f, 0.250443f));
            p.SetPoint(6, new UnityEngine.Vector2(0.079853f, 0.199411f));
            p.SetPoint(7, new UnityEngine.Vector2(0.094643f, 0.151858f));
            p.SetPoint(8, new UnityEngine.Vector2(0.118027f, 0.108783f));
            p.SetPoint(9, new UnityEngine.Vector2(0.148965f, 0.071246f));
            p.SetPoint(10, new UnityEngine.Vector2(0.18646f, 0.040265f));
            p.SetPoint(11, new UnityEngine.Vector2(0.229471f, 0.01686f));
            p.SetPoint(12, new UnityEngine.Vector2(0.27696f, 0.00207f));
            p.SetPoint(13, new UnityEngine.Vector2(0.327887f, -0.003086f));
            p.SetPoint(14, new UnityEngine.Vector2(0.378813f, 0.00207f));
            p.SetPoint(15, new UnityEngine.Vector2(0.426345f, 0.01686f));
            p.SetPoint(16, new UnityEngine.Vector2(0.469357f, 0.040265f));
            p.SetPoint(17, new UnityEngine.Vector2(0.506852f, 0.071246f));
            p.SetPoint(18, new UnityEngine.Vector2(0.521081f, 0.088562f));
            p.SetPoint(19, new UnityEngine.Vector2(0.609279f, -0.003199f));
            p.SetPoint(20, new UnityEngine.Vector2(0.596546f, -0.018513f));
            p.SetPoint(21, new UnityEngine.Vector2(0.540293f, -0.065025f));
            p.SetPoint(22, new UnityEngine.Vector2(0.475723f, -0.100165f));
            p.SetPoint(23, new UnityEngine.Vector2(0.404426f, -0.122381f));
            p.SetPoint(24, new UnityEngine.Vector2(0.319293f, -0.129957f));
            p.SetPoint(25, new UnityEngine.Vector2(-0.031062f, -0.380175f));
            p.SetPoint(26, new UnityEngine.Vector2(-0.035624f, -0.437934f));
            p.SetPoint(27, new UnityEngine.Vector2(-0.052451f, -0.49442f));
            p.SetPoint(28, new UnityEngine.Vector2(-0.079103f, -0.543798f));
            p.SetPoint(29, new UnityEngine.Vector2(-0.114051f, -0.585643f));
            p.SetPoint(30, new UnityEngine.Vector2(-0.155811f, -0.619318f));
            p.SetPoint(31, new UnityEngine.Vector2(-0.202918f, -0.644208f));
            p.SetPoint(32, new UnityEngine.Vector2(-0.253887f, -0.659719f));
            p.SetPoint(33, new UnityEngine.Vector2(-0.307254f, -0.665258f));
            p.SetPoint(34, new UnityEngine.Vector2(-0.361469f, -0.660017f));
            p.SetPoint(35, new UnityEngine.Vector2(-0.415261f, -0.643869f));
            p.SetPoint(36, new UnityEngine.Vector2(-0.474611f, -0.610066f));
            p.SetPoint(37, new UnityEngine.Vector2(-0.52244f, -0.564359f));
            p.SetPoint(38, new UnityEngine.Vector2(-0.557664f, -0.509422f));
            p.SetPoint(39, new UnityEngine.Vector2(-0.564595f, -0.48962f));
            p.SetPoint(40, new UnityEngine.Vector2(-0.494049f, -0.492224f));
            p.SetPoint(41, new UnityEngine.Vector2(-0.48172f, -0.51303f));
            p.SetPoint(42, new UnityEngine.Vector2(-0.45666f, -0.5421f));
            p.SetPoint(43, new UnityEngine.Vector2(-0.426273f, -0.566503f));
            p.SetPoint(44, new UnityEngine.Vector2(-0.390901f, -0.585324f));
            p.SetPoint(45, new UnityEngine.Vector2(-0.349438f, -0.597886f));
            p.SetPoint(46, new UnityEngine.Vector2(-0.307551f, -0.601791f));
            p.SetPoint(47, new UnityEngine.Vector2(-0.266385f, -0.597525f));
            p.SetPoint(48, new UnityEngine.Vector2(-0.227087f, -0.585536f));
            p.SetPoint(49, new UnityEngine.Vector2(-0.190759f, -0.566312f));
            p.SetPoint(50, new UnityEngine.Vector2(-0.158527f, -0.540318f));
            p.SetPoint(51, new UnityEngine.Vector2(-0.131557f, -0.508022f));
            p.SetPoint(52, new UnityEngine.Vector2(-0.110932f, -0.469869f));
            p.SetPoint(53, new UnityEngine.Vector2(-0.09854f, -0.429468f));
            p.SetPoint(54, new UnityEngine.Vector2(-0.09436f, -0.387963f));
            p.SetPoint(55, new UnityEngine.Vector2(-0.098391f, -0.346436f));
            p.SetPoint(56, new UnityEngine.Vector2(-0.110592f, -0.305928f));
            p.SetPoint(57, new UnityEngine.Vector2(-0.13039f, -0.26854f));
            p.SetPoint(58, new UnityEngine.Vector2(-0.156723f, -0.236223f));
            p.SetPoint(59, new UnityEngine.Vector2(-0.188871f, -0.209698f));
            p.SetPoint(60, new UnityEngine.Vector2(-0.226175f, -0.18971f));
            p.SetPoint(61, new UnityEngine.Vector2(-0.266024f, -0.177487f));
            p.SetPoint(62, new UnityEngine.Vector2(-0.306257f, -0.173307f));
            p.SetPoint(63, new UnityEngine.Vector2(-0.345937f, -0.176723f));
            p.SetPoint(64, new UnityEngine.Vector2(-0.368704f, -0.183161f));
            p.SetPoint(65, new UnityEngine.Vector2(-0.396967f, -0.125608f));
            p.SetPoint(66, new UnityEngine.Vector2(-0.356292f, -0.113808f));
            p.SetPoint(67, new UnityEngine.Vector2(-0.296962f, -0.109967f));
            p.SetPoint(68, new UnityEngine.Vector2(-0.052091f, 0.2455f));
            p.SetPoint(69, new UnityEngine.Vector2(-0.044452f, 0.327025f));
            p.SetPoint(70, new UnityEngine.Vector2(-0.022278f, 0.398407f));
            p.SetPoint(71, new UnityEngine.Vector2(0.012819f, 0.46302f));
            p.SetPoint(72, new UnityEngine.Vector2(0.059269f, 0.519336f));
            p.SetPoint(73, new UnityEngine.Vector2(0.088103f, 0.543243f));
            // The fill is passed to AddGeo on steamGeo and nothing is assigned, so this call
            // changes the cached steamGeo in place.
            this.steamGeo.AddGeo(p.Fill(FFillType.Concave, null, true));

            // fPath3 is centered at (0.327885, 0.250444). Its outer points reach x 0.707967 and y
            // 0.630908, a radius of about 0.380, and its inner points reach x 0.581139 and y
            // 0.503931, a radius of about 0.253. It forms a band whose two cut ends are the seams
            // shared with p.
            FPath fPath3 = new FPath(34, true);
            fPath3.SetPoint(0, new UnityEngine.Vector2(0.404424f, 0.623163f));
            fPath3.SetPoint(1, new UnityEngine.Vector2(0.475721f, 0.600967f));
            fPath3.SetPoint(2, new UnityEngine.Vector2(0.540291f, 0.565849f));
            fPath3.SetPoint(3, new UnityEngine.Vector2(0.596543f, 0.519336f));
            fPath3.SetPoint(4, new UnityEngine.Vector2(0.642993f, 0.46302f));
            fPath3.SetPoint(5, new UnityEngine.Vector2(0.678048f, 0.398407f));
            fPath3.SetPoint(6, new UnityEngine.Vector2(0.700222f, 0.327025f));
            fPath3.SetPoint(7, new UnityEngine.Vector2(0.707967f, 0.250444f));
            fPath3.SetPoint(8, new UnityEngine.Vector2(0.700222f, 0.173863f));
            fPath3.SetPoint(9, new UnityEngine.Vector2(0.678048f, 0.102481f));
            fPath3.SetPoint(10, new UnityEngine.Vector2(0.642993f, 0.037847f));
            fPath3.SetPoint(11, new UnityEngine.Vector2(0.609188f, -0.003114f));
            fPath3.SetPoint(12, new UnityEngine.Vector2(0.521084f, 0.08848f));
            fPath3.SetPoint(13, new UnityEngine.Vector2(0.537809f, 0.108783f));
            fPath3.SetPoint(14, new UnityEngine.Vector2(0.561192f, 0.151859f));
            fPath3.SetPoint(15, new UnityEngine.Vector2(0.575983f, 0.199412f));
            fPath3.SetPoint(16, new UnityEngine.Vector2(0.581139f, 0.250444f));
            fPath3.SetPoint(17, new UnityEngine.Vector2(0.575983f, 0.301456f));
            fPath3.SetPoint(18, new UnityEngine.Vector2(0.561192f, 0.348987f));
            fPath3.SetPoint(19, new UnityEngine.Vector2(0.537809f, 0.392041f));
            fPath3.SetPoint(20, new UnityEngine.Vector2(0.50685f, 0.429578f));
            fPath3.SetPoint(21, new UnityEngine.Vector2(0.469355f, 0.460559f));
            fPath3.SetPoint(22, new UnityEngine.Vector2(0.426343f, 0.483964f));
            fPath3.SetPoint(23, new UnityEngine.Vector2(0.378811f, 0.498754f));
            fPath3.SetPoint(24, new UnityEngine.Vector2(0.327885f, 0.503931f));
            fPath3.SetPoint(25, new UnityEngine.Vector2(0.276958f, 0.498754f));
            fPath3.SetPoint(26, new UnityEngine.Vector2(0.229469f, 0.483964f));
            fPath3.SetPoint(27, new UnityEngine.Vector2(0.186458f, 0.460559f));
            fPath3.SetPoint(28, new UnityEngine.Vector2(0.17607f, 0.452499f));
            fPath3.SetPoint(29, new UnityEngine.Vector2(0.088191f, 0.543229f));
            fPath3.SetPoint(30, new UnityEngine.Vector2(0.115542f, 0.565849f));
            fPath3.SetPoint(31, new UnityEngine.Vector2(0.180092f, 0.600967f));
            fPath3.SetPoint(32, new UnityEngine.Vector2(0.251389f, 0.623163f));
            fPath3.SetPoint(33, new UnityEngine.Vector2(0.327885f, 0.630908f));
            this.steamGeo.AddGeo(fPath3.Fill(FFillType.Concave, null, true));

            // fPath4 is a closed 32-point loop around (0.328321, 0.25084) with a radius of about
            // 0.190, since 0.518572 - 0.328321 = 0.190251. It is convex and is filled with
            // TriangleFan, as the trapezoid in GetDelete is. Inside fPath3's inner radius of
            // 0.253, it leaves a ring about 0.063 wide between the two pieces.
            FPath fPath4 = new FPath(32, true);
            fPath4.SetPoint(0, new UnityEngine.Vector2(0.402364f, 0.426349f));
            fPath4.SetPoint(1, new UnityEngine.Vector2(0.43468f, 0.408784f));
            fPath4.SetPoint(2, new UnityEngine.Vector2(0.462838f, 0.385522f));
            fPath4.SetPoint(3, new UnityEngine.Vector2(0.486073f, 0.357329f));
            fPath4.SetPoint(4, new UnityEngine.Vector2(0.503617f, 0.324974f));
            fPath4.SetPoint(5, new UnityEngine.Vector2(0.514706f, 0.289222f));
            fPath4.SetPoint(6, new UnityEngine.Vector2(0.518572f, 0.25084f));
            fPath4.SetPoint(7, new UnityEngine.Vector2(0.514706f, 0.212459f));
            fPath4.SetPoint(8, new UnityEngine.Vector2(0.503617f, 0.176713f));
            fPath4.SetPoint(9, new UnityEngine.Vector2(0.486073f, 0.144368f));
            fPath4.SetPoint(10, new UnityEngine.Vector2(0.462838f, 0.116189f));
            fPath4.SetPoint(11, new UnityEngine.Vector2(0.43468f, 0.092941f));
            fPath4.SetPoint(12, new UnityEngine.Vector2(0.402364f, 0.075388f));
            fPath4.SetPoint(13, new UnityEngine.Vector2(0.366656f, 0.064295f));
            fPath4.SetPoint(14, new UnityEngine.Vector2(0.328321f, 0.060427f));
            fPath4.SetPoint(15, new UnityEngine.Vector2(0.290015f, 0.064295f));
            fPath4.SetPoint(16, new UnityEngine.Vector2(0.254328f, 0.075388f));
            fPath4.SetPoint(17, new UnityEngine.Vector2(0.222027f, 0.092941f));
            fPath4.SetPoint(18, new UnityEngine.Vector2(0.193879f, 0.116189f));
            fPath4.SetPoint(19, new UnityEngine.Vector2(0.170651f, 0.144368f));
            fPath4.SetPoint(20, new UnityEngine.Vector2(0.15311f, 0.176713f));
            fPath4.SetPoint(21, new UnityEngine.Vector2(0.142023f, 0.212459f));
            fPath4.SetPoint(22, new UnityEngine.Vector2(0.138156f, 0.25084f));
            fPath4.SetPoint(23, new UnityEngine.Vector2(0.142023f, 0.289222f));
            fPath4.SetPoint(24, new UnityEngine.Vector2(0.15311f, 0.324974f));
            fPath4.SetPoint(25, new UnityEngine.Vector2(0.170651f, 0.357329f));
            fPath4.SetPoint(26, new UnityEngine.Vector2(0.193879f, 0.385522f));
            fPath4.SetPoint(27, new UnityEngine.Vector2(0.222027f, 0.408784f));
            fPath4.SetPoint(28, new UnityEngine.Vector2(0.254328f, 0.426349f));
            fPath4.SetPoint(29, new UnityEngine.Vector2(0.290011f, 0.43745f));
            fPath4.SetPoint(30, new UnityEngine.Vector2(0.328321f, 0.441321f));
            fPath4.SetPoint(31, new UnityEngine.Vector2(0.366656f, 0.43745f));
            this.steamGeo.AddGeo(fPath4.Fill(FFillType.TriangleFan, null, true));
        }
        // Follows the same partition rule and fixed third argument as GetDownloadIcon. The factor
        // is 0.46 here, so size 100 gives scale 46.
        return new FInstancedGeoSprite(steamGeo, (partitionId == -1) ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1, FInstancedGeoShader.Standard)
        {
            scale = size * 0.46f,
            color = fillColor
        };
    }

    /// <summary>
    /// Unlike the two methods above, this one takes a layer argument and uses size as the scale
    /// unchanged. deleteGeo is built once from two pieces and shared by every sprite returned.
    /// </summary>
    public FInstancedGeoSprite GetDelete(float size, UnityEngine.Color32 fillColor, int partitionId = -1, int layer = -1)
	{
		if(deleteGeo == null)
		{
			// The body is a four-point trapezoid. Its top edge lies at y 0.287652 from x -0.384917
			// to 0.414779, and its bottom edge at y -0.504924 from -0.3161 to 0.348336. Points are
			// set from index 3 down to 0, so index 0 is the top-left corner and the indexes run
			// top-left, top-right, bottom-right, bottom-left.
			FPath fPath = new FPath(4, true);
			fPath.SetPoint(3, new UnityEngine.Vector2(-0.3161f, -0.504924f));
			fPath.SetPoint(2, new UnityEngine.Vector2(0.348336f, -0.504924f));
			fPath.SetPoint(1, new UnityEngine.Vector2(0.414779f, 0.287652f));
			fPath.SetPoint(0, new UnityEngine.Vector2(-0.384917f, 0.287652f));
			// A trapezoid is convex, so this piece uses TriangleFan, while the eight-point outline
			// added next is filled with Concave.
			deleteGeo = fPath.Fill(FFillType.TriangleFan, null, true);

			// The second piece reuses the fPath variable for a new eight-point path. Its lowest
			// point is at y 0.341044, about 0.053 above the body's top edge at 0.287652, so the
			// two pieces do not touch. Points 1 to 4 form a raised section between x -0.097192 and
			// 0.109257 that reaches y 0.534442.
			fPath = new FPath(8, true);
			fPath.SetPoint(7, new UnityEngine.Vector2(-0.446614f, 0.341044f));
			fPath.SetPoint(6, new UnityEngine.Vector2(0.465204f, 0.368333f));
			fPath.SetPoint(5, new UnityEngine.Vector2(0.462238f, 0.465626f));
			fPath.SetPoint(4, new UnityEngine.Vector2(0.109257f, 0.455541f));
			fPath.SetPoint(3, new UnityEngine.Vector2(0.105697f, 0.534442f));
			fPath.SetPoint(2, new UnityEngine.Vector2(-0.097192f, 0.527917f));
			fPath.SetPoint(1, new UnityEngine.Vector2(-0.09482f, 0.450201f));
			fPath.SetPoint(0, new UnityEngine.Vector2(-0.45136f, 0.439523f));
			deleteGeo.AddGeo(fPath.Fill(FFillType.Concave, null, true));
		}
		// layer defaults to -1 and, unlike partitionId, is passed through unchanged rather than
		// replaced by a scene value. scale is size itself, so size 24 yields scale 24, with the
		// geometry spanning x -0.45136 to 0.465204 and y -0.504924 to 0.534442.
		return new FInstancedGeoSprite(deleteGeo, (partitionId == -1) ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, layer, FInstancedGeoShader.Standard)
		{
			scale = size,
			color = fillColor
		};
	}

    /// <summary>
    /// Follows the same pattern as GetDelete, with editGeo built from three separate concave
    /// outlines merged by AddGeo. Together they span x -0.564526 to 0.603064 and y -0.512048 to
    /// 0.634106.
    /// </summary>
    public FInstancedGeoSprite GetEdit(float size, UnityEngine.Color32 fillColor, int partitionId = -1, int layer = -1)
	{
		// As in the other methods, editGeo is filled once per GeoFactory, and each later call only
		// builds a new sprite around it.
		if (editGeo == null)
		{
			// In the first piece of 14 points, point 0 (-0.564526, -0.512048) is the lowest and
			// leftmost point of the whole icon. Points 1 to 13 then curve from (-0.509878,
			// -0.25339) to (-0.301066, -0.46933).
			FPath fPath = new FPath(14, true);
			fPath.SetPoint(0, new UnityEngine.Vector2(-0.564526f, -0.512048f));
			fPath.SetPoint(1, new UnityEngine.Vector2(-0.509878f, -0.25339f));
			fPath.SetPoint(2, new UnityEngine.Vector2(-0.498362f, -0.257095f));
			fPath.SetPoint(3, new UnityEngine.Vector2(-0.468377f, -0.269926f));
			fPath.SetPoint(4, new UnityEngine.Vector2(-0.448604f, -0.280595f));
			fPath.SetPoint(5, new UnityEngine.Vector2(-0.426983f, -0.294512f));
			fPath.SetPoint(6, new UnityEngine.Vector2(-0.404168f, -0.312014f));
			fPath.SetPoint(7, new UnityEngine.Vector2(-0.381136f, -0.333439f));
			fPath.SetPoint(8, new UnityEngine.Vector2(-0.360276f, -0.357253f));
			fPath.SetPoint(9, new UnityEngine.Vector2(-0.343002f, -0.38109f));
			fPath.SetPoint(10, new UnityEngine.Vector2(-0.329096f, -0.403948f));
			fPath.SetPoint(11, new UnityEngine.Vector2(-0.318232f, -0.424862f));
			fPath.SetPoint(12, new UnityEngine.Vector2(-0.304977f, -0.456901f));
			fPath.SetPoint(13, new UnityEngine.Vector2(-0.301066f, -0.46933f));
			this.editGeo = fPath.Fill(FFillType.Concave, null, true);

			// The second piece runs from lower left to upper right. Points 1 to 13 curve from
			// about (0.16, 0.44) to (0.40, 0.20), and points 14 to 25 curve from about (-0.20,
			// -0.40) to (-0.41, -0.15). The two curves are joined by the long straight edges 0 to
			// 1 and 13 to 14.
			fPath = new FPath(26, true);
			fPath.SetPoint(0, new UnityEngine.Vector2(-0.420899f, -0.140673f));
			fPath.SetPoint(1, new UnityEngine.Vector2(0.161646f, 0.44071f));
			fPath.SetPoint(2, new UnityEngine.Vector2(0.17653f, 0.437136f));
			fPath.SetPoint(3, new UnityEngine.Vector2(0.214447f, 0.424055f));
			fPath.SetPoint(4, new UnityEngine.Vector2(0.238783f, 0.412854f));
			fPath.SetPoint(5, new UnityEngine.Vector2(0.265075f, 0.397948f));
			fPath.SetPoint(6, new UnityEngine.Vector2(0.292018f, 0.378903f));
			fPath.SetPoint(7, new UnityEngine.Vector2(0.31831f, 0.355284f));
			fPath.SetPoint(8, new UnityEngine.Vector2(0.341234f, 0.328645f));
			fPath.SetPoint(9, new UnityEngine.Vector2(0.359268f, 0.301679f));
			fPath.SetPoint(10, new UnityEngine.Vector2(0.372957f, 0.275562f));
			fPath.SetPoint(11, new UnityEngine.Vector2(0.382953f, 0.251508f));
			fPath.SetPoint(12, new UnityEngine.Vector2(0.393926f, 0.214363f));
			fPath.SetPoint(13, new UnityEngine.Vector2(0.396533f, 0.199848f));
			fPath.SetPoint(14, new UnityEngine.Vector2(-0.19666f, -0.400515f));
			fPath.SetPoint(15, new UnityEngine.Vector2(-0.2022f, -0.386489f));
			fPath.SetPoint(16, new UnityEngine.Vector2(-0.21904f, -0.350322f));
			fPath.SetPoint(17, new UnityEngine.Vector2(-0.231751f, -0.326703f));
			fPath.SetPoint(18, new UnityEngine.Vector2(-0.247396f, -0.300867f));
			fPath.SetPoint(19, new UnityEngine.Vector2(-0.266083f, -0.273924f));
			fPath.SetPoint(20, new UnityEngine.Vector2(-0.287703f, -0.246959f));
			fPath.SetPoint(21, new UnityEngine.Vector2(-0.31117f, -0.222036f));
			fPath.SetPoint(22, new UnityEngine.Vector2(-0.334637f, -0.200448f));
			fPath.SetPoint(23, new UnityEngine.Vector2(-0.357017f, -0.182175f));
			fPath.SetPoint(24, new UnityEngine.Vector2(-0.377442f, -0.167225f));
			fPath.SetPoint(25, new UnityEngine.Vector2(-0.40884f, -0.147311f));
			editGeo.AddGeo(fPath.Fill(FFillType.Concave, null, true));

			// The third piece lies beyond the second's upper-right end. Its nearest points, 16
			// (0.491487, 0.281722) and 0 (0.263662, 0.532068), stay about 0.12 to 0.14 away from
			// the second piece's points 13 and 1. The pieces are therefore separate shapes within
			// one geometry.
			fPath = new FPath(28, true);
			fPath.SetPoint(0, new UnityEngine.Vector2(0.263662f, 0.532068f));
			fPath.SetPoint(1, new UnityEngine.Vector2(0.362202f, 0.634106f));
			fPath.SetPoint(2, new UnityEngine.Vector2(0.377629f, 0.632064f));
			fPath.SetPoint(3, new UnityEngine.Vector2(0.394903f, 0.628457f));
			fPath.SetPoint(4, new UnityEngine.Vector2(0.416958f, 0.622221f));
			fPath.SetPoint(5, new UnityEngine.Vector2(0.442272f, 0.612649f));
			fPath.SetPoint(6, new UnityEngine.Vector2(0.469867f, 0.599047f));
			fPath.SetPoint(7, new UnityEngine.Vector2(0.498115f, 0.580719f));
			fPath.SetPoint(8, new UnityEngine.Vector2(0.525927f, 0.55698f));
			fPath.SetPoint(9, new UnityEngine.Vector2(0.549937f, 0.529526f));
			fPath.SetPoint(10, new UnityEngine.Vector2(0.568515f, 0.501388f));
			fPath.SetPoint(11, new UnityEngine.Vector2(0.582096f, 0.473923f));
			fPath.SetPoint(12, new UnityEngine.Vector2(0.591548f, 0.448446f));
			fPath.SetPoint(13, new UnityEngine.Vector2(0.597741f, 0.426304f));
			fPath.SetPoint(14, new UnityEngine.Vector2(0.601108f, 0.408834f));
			fPath.SetPoint(15, new UnityEngine.Vector2(0.603064f, 0.393255f));
			fPath.SetPoint(16, new UnityEngine.Vector2(0.491487f, 0.281722f));
			fPath.SetPoint(17, new UnityEngine.Vector2(0.488771f, 0.296182f));
			fPath.SetPoint(18, new UnityEngine.Vector2(0.477798f, 0.333045f));
			fPath.SetPoint(19, new UnityEngine.Vector2(0.467912f, 0.356816f));
			fPath.SetPoint(20, new UnityEngine.Vector2(0.45444f, 0.38251f));
			fPath.SetPoint(21, new UnityEngine.Vector2(0.436731f, 0.408899f));
			fPath.SetPoint(22, new UnityEngine.Vector2(0.414351f, 0.434778f));
			fPath.SetPoint(23, new UnityEngine.Vector2(0.388819f, 0.458256f));
			fPath.SetPoint(24, new UnityEngine.Vector2(0.362854f, 0.478333f));
			fPath.SetPoint(25, new UnityEngine.Vector2(0.33754f, 0.495097f));
			fPath.SetPoint(26, new UnityEngine.Vector2(0.314181f, 0.508623f));
			fPath.SetPoint(27, new UnityEngine.Vector2(0.277895f, 0.526321f));
			editGeo.AddGeo(fPath.Fill(FFillType.Concave, null, true));
		}
		// Uses the same partition rule and pass-through layer as GetDelete. Because scale is size
		// unchanged, an edit icon and a delete icon requested at the same size get the same scale,
		// even though their outlines span different widths: about 1.17 here against 0.92 there.
		return new FInstancedGeoSprite(editGeo, (partitionId == -1) ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, layer, FInstancedGeoShader.Standard)
		{
			scale = size,
			color = fillColor
		};
	}
}
