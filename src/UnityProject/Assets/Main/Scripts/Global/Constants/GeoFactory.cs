/*
 * Builds flat vector icons as filled polygon geometry and hands them out as instanced sprites on
 * the menu detail partition. Each getter checks its own cached geometry field. Only on a call
 * where that field is null does it trace closed outlines with FPath, fill the first one into the
 * field, and append the rest with AddGeo. Later calls skip the build, so every sprite from one
 * getter is given the same geometry object and differs only in the scale and color set on it.
 * Outline coordinates sit around the origin, roughly within -0.62 to 0.64, and the size argument
 * becomes the sprite scale. GetGlobe builds nothing and passes on whatever globeGeo already holds.
 */
using UnityEngine;



public partial class GeoFactory
{
    /// <summary>
    /// Returns a sprite made of six filled rectangles in three rows. The geometry is built once
    /// into surroundingGeo and reused by every later call; size and fillColor are applied to each
    /// new sprite.
    /// </summary>
    public FInstancedGeoSprite GetSurroundingEntries(float size, Color32 fillColor)
    {
        // geo build in 0..1 space and then shader applies transforms
        if (surroundingGeo == null)
        {
            // Top row's long bar spans x from -0.2511 to 0.5014, a width of 0.7525. Points run
            // right-top, right-bottom, left-bottom, left-top, and every quad in this method uses
            // that order.
            FPath p = new FPath(4, true);
            p.SetPoint(0, new Vector2(0.5013771f, 0.40343052f));
            p.SetPoint(1, new Vector2(0.5013771f, 0.23117928f));
            p.SetPoint(2, new Vector2(-0.2510888f, 0.23117928f));
            p.SetPoint(3, new Vector2(-0.2510888f, 0.40343052f));
            // The first filled quad creates the geometry object and becomes the cache. The five
            // quads below are appended to it, so without this assignment AddGeo would be called on
            // a null field.
            surroundingGeo = p.Fill(FFillType.TriangleFan);
            p = new FPath(4, true);
            // Top row's small block spans x from -0.5014 to -0.3291, a width of 0.1722. Its
            // height, 0.4034 - 0.2312, is also 0.1722, so the block is square. The gap between
            // block and bar is -0.2511 - (-0.3291) = 0.078.
            p.SetPoint(0, new Vector2(-0.32912678f, 0.40343052f));
            p.SetPoint(1, new Vector2(-0.32912678f, 0.23117928f));
            p.SetPoint(2, new Vector2(-0.501378f, 0.23117928f));
            p.SetPoint(3, new Vector2(-0.501378f, 0.40343052f));
            surroundingGeo.AddGeo(p.Fill(FFillType.TriangleFan));
            p = new FPath(4, true);
            // Middle row is centred on y = 0, from -0.0861 to 0.0861. Every row is 0.1723 tall
            // with 0.1451 between rows: the top row's bottom at 0.2312 minus this row's top at
            // 0.0861.
            p.SetPoint(0, new Vector2(0.5013771f, 0.08612562f));
            p.SetPoint(1, new Vector2(0.5013771f, -0.08612562f));
            p.SetPoint(2, new Vector2(-0.2510888f, -0.08612562f));
            p.SetPoint(3, new Vector2(-0.2510888f, 0.08612562f));
            surroundingGeo.AddGeo(p.Fill(FFillType.TriangleFan));
            p = new FPath(4, true);
            p.SetPoint(0, new Vector2(-0.32912678f, 0.08612562f));
            p.SetPoint(1, new Vector2(-0.32912678f, -0.08612562f));
            p.SetPoint(2, new Vector2(-0.501378f, -0.08612562f));
            p.SetPoint(3, new Vector2(-0.501378f, 0.08612562f));
            surroundingGeo.AddGeo(p.Fill(FFillType.TriangleFan));
            p = new FPath(4, true);
            // Bottom row mirrors the top row about y = 0, so the three rows together span -0.4034
            // to 0.4034.
            p.SetPoint(0, new Vector2(0.5013771f, -0.23117928f));
            p.SetPoint(1, new Vector2(0.5013771f, -0.40343052f));
            p.SetPoint(2, new Vector2(-0.2510888f, -0.40343052f));
            p.SetPoint(3, new Vector2(-0.2510888f, -0.23117928f));
            surroundingGeo.AddGeo(p.Fill(FFillType.TriangleFan));
            p = new FPath(4, true);
            p.SetPoint(0, new Vector2(-0.32912678f, -0.23117928f));
            p.SetPoint(1, new Vector2(-0.32912678f, -0.40343052f));
            p.SetPoint(2, new Vector2(-0.501378f, -0.40343052f));
            p.SetPoint(3, new Vector2(-0.501378f, -0.23117928f));
            surroundingGeo.AddGeo(p.Fill(FFillType.TriangleFan));
        }
        // A new sprite is created on each call, but the geometry passed in is the shared cached
        // object. With scale = size, size 40 turns the 0.7525-wide bar into about 30 units.
        return new FInstancedGeoSprite(surroundingGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard)
        { scale = size, color = fillColor };
    }

    /// <summary>
    /// Returns a three-bar chart sprite, cached in histogramGeo after the first call. All bars are
    /// 0.2933 wide and share a bottom edge at y = -0.4718, but their heights differ.
    /// </summary>
    public FInstancedGeoSprite GetHistogram(float size, Color32 fillColor)
    {
        // geo build in 0..1 space and then shader applies transforms
        if (histogramGeo == null)
        {
            FPath p = new FPath(4, true);
            // Indices are assigned from 3 down to 0, yet the resulting order is still top-left,
            // top-right, bottom-right, bottom-left, which matches the quads in
            // GetSurroundingEntries. The left bar's top is at 0.3321, so it is 0.8040 tall.
            p.SetPoint(3, new Vector2(-0.51110494f, -0.47181365f));
            p.SetPoint(2, new Vector2(-0.21776792f, -0.47181365f));
            p.SetPoint(1, new Vector2(-0.21776792f, 0.3321471f));
            p.SetPoint(0, new Vector2(-0.51110494f, 0.3321471f));
            histogramGeo = p.Fill(FFillType.TriangleFan);
            // middle bar
            p = new FPath(4, true);
            // The middle bar is the tallest: 0.6146 - (-0.4718) = 1.0864. Its top passes 0.5, so
            // this icon is not confined to a unit square around the origin.
            p.SetPoint(3, new Vector2(-0.10912458f, -0.47181365f));
            p.SetPoint(2, new Vector2(0.18421245f, -0.47181365f));
            p.SetPoint(1, new Vector2(0.18421245f, 0.6146199f));
            p.SetPoint(0, new Vector2(-0.10912458f, 0.6146199f));
            histogramGeo.AddGeo(p.Fill(FFillType.TriangleFan));
            // right most bar
            p = new FPath(4, true);
            // The right bar is the shortest at 0.5867 tall. The gaps between bars are 0.1086 and
            // 0.0978, so the spacing is not exactly even.
            p.SetPoint(3, new Vector2(0.28199145f, -0.47181365f));
            p.SetPoint(2, new Vector2(0.57532847f, -0.47181365f));
            p.SetPoint(1, new Vector2(0.57532847f, 0.11486051f));
            p.SetPoint(0, new Vector2(0.28199145f, 0.11486051f));
            histogramGeo.AddGeo(p.Fill(FFillType.TriangleFan));
        }
        // Follows the same shared-geometry pattern as the other getters; only scale and color
        // differ between the sprites returned.
        return new FInstancedGeoSprite(histogramGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard)
        { scale = size, color = fillColor };
    }

    /// <summary>
    /// Returns a sprite built from four filled outlines, cached in friendsGeo: two circles, each
    /// above a dome-topped base shape.
    /// </summary>
    public FInstancedGeoSprite GetFriends(float size, Color32 fillColor)
    {
        // geo build in 0..1 space and then shader applies transforms
        if (friendsGeo == null)
        {
            // Left base outline has 41 points, and point 40 repeats point 0 at (-0.2895, -0.0769),
            // the top of the dome. Points 0 to 14 curve down and inward to x = -0.1958, which
            // keeps this shape clear of the right base that starts at x = -0.0986.
            FPath p = new FPath(41, true);
            p.SetPoint(0, new Vector2(-0.28949535f, -0.076927766f));
            p.SetPoint(1, new Vector2(-0.24269147f, -0.08037711f));
            p.SetPoint(2, new Vector2(-0.19698456f, -0.09054233f));
            p.SetPoint(3, new Vector2(-0.15322782f, -0.10717964f));
            p.SetPoint(4, new Vector2(-0.11227444f, -0.13010623f));
            p.SetPoint(5, new Vector2(-0.13494506f, -0.16587949f));
            p.SetPoint(6, new Vector2(-0.15432478f, -0.20360292f));
            p.SetPoint(7, new Vector2(-0.17016985f, -0.24293524f));
            p.SetPoint(8, new Vector2(-0.18223646f, -0.28354734f));
            p.SetPoint(9, new Vector2(-0.19064654f, -0.32509798f));
            p.SetPoint(10, new Vector2(-0.19527817f, -0.36722144f));
            p.SetPoint(11, new Vector2(-0.19576572f, -0.40960088f));
            p.SetPoint(12, new Vector2(-0.19576572f, -0.4518828f));
            p.SetPoint(13, new Vector2(-0.19576572f, -0.48644942f));
            p.SetPoint(14, new Vector2(-0.19576572f, -0.5204188f));
            // The bottom edge lies at y = -0.5204, the same as the right base's. The left side
            // then rises at x = -0.6125, with several collinear points, before curving back over
            // the top.
            p.SetPoint(15, new Vector2(-0.5389941f, -0.5204188f));
            p.SetPoint(16, new Vector2(-0.6124908f, -0.52002877f));
            p.SetPoint(17, new Vector2(-0.6124908f, -0.5178836f));
            p.SetPoint(18, new Vector2(-0.6124908f, -0.5115699f));
            p.SetPoint(19, new Vector2(-0.6124908f, -0.49861357f));
            p.SetPoint(20, new Vector2(-0.6124908f, -0.48799735f));
            p.SetPoint(21, new Vector2(-0.6124908f, -0.4765036f));
            p.SetPoint(22, new Vector2(-0.6124908f, -0.4516878f));
            p.SetPoint(23, new Vector2(-0.6124908f, -0.42566535f));
            p.SetPoint(24, new Vector2(-0.6124908f, -0.3999232f));
            p.SetPoint(25, new Vector2(-0.6109063f, -0.36689237f));
            p.SetPoint(26, new Vector2(-0.605909f, -0.33482438f));
            p.SetPoint(27, new Vector2(-0.59798646f, -0.30386558f));
            p.SetPoint(28, new Vector2(-0.5871387f, -0.27419877f));
            p.SetPoint(29, new Vector2(-0.5734876f, -0.24595799f));
            p.SetPoint(30, new Vector2(-0.55739874f, -0.2193261f));
            p.SetPoint(31, new Vector2(-0.5387503f, -0.19446154f));
            p.SetPoint(32, new Vector2(-0.517908f, -0.17152277f));
            p.SetPoint(33, new Vector2(-0.49499357f, -0.15068042f));
            p.SetPoint(34, new Vector2(-0.470129f, -0.13208076f));
            p.SetPoint(35, new Vector2(-0.44343618f, -0.11590661f));
            p.SetPoint(36, new Vector2(-0.41528073f, -0.102304235f));
            p.SetPoint(37, new Vector2(-0.38554078f, -0.091444276f));
            p.SetPoint(38, new Vector2(-0.35458195f, -0.08348518f));
            p.SetPoint(39, new Vector2(-0.3225262f, -0.0785854f));
            p.SetPoint(40, new Vector2(-0.28949535f, -0.076927766f));
            // The left base becomes the cached geometry, and both circles and the right base are
            // appended after it.
            friendsGeo = p.Fill(FFillType.TriangleFan);
            // A 64-point circle centred at (0.2609, 0.2717). Its x runs from 0.0233 to 0.4986 and
            // its y from 0.0340 to 0.5094, giving radius 0.2377. Points start just below the
            // rightmost point and run clockwise.
            p = new FPath(64, true);
            p.SetPoint(0, new Vector2(0.4973947f, 0.24820067f));
            p.SetPoint(1, new Vector2(0.49398193f, 0.22510345f));
            p.SetPoint(2, new Vector2(0.48837522f, 0.2025669f));
            p.SetPoint(3, new Vector2(0.48057458f, 0.18073729f));
            p.SetPoint(4, new Vector2(0.47057998f, 0.15977305f));
            p.SetPoint(5, new Vector2(0.45863524f, 0.13982046f));
            p.SetPoint(6, new Vector2(0.44474036f, 0.12106235f));
            p.SetPoint(7, new Vector2(0.4290172f, 0.103620596f));
            p.SetPoint(8, new Vector2(0.41158763f, 0.08783648f));
            p.SetPoint(9, new Vector2(0.39281732f, 0.07394158f));
            p.SetPoint(10, new Vector2(0.37282816f, 0.062009033f));
            p.SetPoint(11, new Vector2(0.35186392f, 0.052099776f));
            p.SetPoint(12, new Vector2(0.3300465f, 0.04428694f));
            p.SetPoint(13, new Vector2(0.30749777f, 0.038619287f));
            p.SetPoint(14, new Vector2(0.28446147f, 0.035169937f));
            p.SetPoint(15, new Vector2(0.26093766f, 0.03401203f));
            p.SetPoint(16, new Vector2(0.23741384f, 0.035169937f));
            p.SetPoint(17, new Vector2(0.21437757f, 0.038619287f));
            p.SetPoint(18, new Vector2(0.19182883f, 0.04428694f));
            p.SetPoint(19, new Vector2(0.1700114f, 0.052099776f));
            p.SetPoint(20, new Vector2(0.14904717f, 0.062009033f));
            p.SetPoint(21, new Vector2(0.12905802f, 0.07394158f));
            p.SetPoint(22, new Vector2(0.11028771f, 0.08783648f));
            p.SetPoint(23, new Vector2(0.09285814f, 0.103620596f));
            p.SetPoint(24, new Vector2(0.07713497f, 0.12106235f));
            p.SetPoint(25, new Vector2(0.06324007f, 0.13982046f));
            p.SetPoint(26, new Vector2(0.051295333f, 0.15977305f));
            p.SetPoint(27, new Vector2(0.04130076f, 0.18073729f));
            p.SetPoint(28, new Vector2(0.033500113f, 0.2025669f));
            p.SetPoint(29, new Vector2(0.0278934f, 0.22510345f));
            p.SetPoint(30, new Vector2(0.024480617f, 0.24820067f));
            p.SetPoint(31, new Vector2(0.023261767f, 0.27168792f));
            p.SetPoint(32, new Vector2(0.024480617f, 0.29517516f));
            p.SetPoint(33, new Vector2(0.0278934f, 0.3182724f));
            p.SetPoint(34, new Vector2(0.033500113f, 0.34080896f));
            p.SetPoint(35, new Vector2(0.04130076f, 0.36263856f));
            p.SetPoint(36, new Vector2(0.051295333f, 0.3836028f));
            p.SetPoint(37, new Vector2(0.06324007f, 0.4035554f));
            p.SetPoint(38, new Vector2(0.07713497f, 0.4223135f));
            p.SetPoint(39, new Vector2(0.09285814f, 0.43975526f));
            p.SetPoint(40, new Vector2(0.11028771f, 0.45553938f));
            p.SetPoint(41, new Vector2(0.12905802f, 0.46943426f));
            p.SetPoint(42, new Vector2(0.14904717f, 0.4813668f));
            p.SetPoint(43, new Vector2(0.1700114f, 0.4912761f));
            p.SetPoint(44, new Vector2(0.19182883f, 0.4990889f));
            p.SetPoint(45, new Vector2(0.21437757f, 0.50475657f));
            p.SetPoint(46, new Vector2(0.23741384f, 0.5082059f));
            p.SetPoint(47, new Vector2(0.26093766f, 0.50936383f));
            p.SetPoint(48, new Vector2(0.28446147f, 0.5082059f));
            p.SetPoint(49, new Vector2(0.30749777f, 0.50475657f));
            p.SetPoint(50, new Vector2(0.3300465f, 0.4990889f));
            p.SetPoint(51, new Vector2(0.35186392f, 0.4912761f));
            p.SetPoint(52, new Vector2(0.37282816f, 0.4813668f));
            p.SetPoint(53, new Vector2(0.39281732f, 0.46943426f));
            p.SetPoint(54, new Vector2(0.41158763f, 0.45553938f));
            p.SetPoint(55, new Vector2(0.4290172f, 0.43975526f));
            p.SetPoint(56, new Vector2(0.44474036f, 0.4223135f));
            p.SetPoint(57, new Vector2(0.45863524f, 0.4035554f));
            p.SetPoint(58, new Vector2(0.47057998f, 0.3836028f));
            p.SetPoint(59, new Vector2(0.48057458f, 0.36263856f));
            p.SetPoint(60, new Vector2(0.48837522f, 0.34080896f));
            p.SetPoint(61, new Vector2(0.49398193f, 0.3182724f));
            p.SetPoint(62, new Vector2(0.4973947f, 0.29517516f));
            p.SetPoint(63, new Vector2(0.49861357f, 0.27168792f));
            friendsGeo.AddGeo(p.Fill(FFillType.TriangleFan));
            // A smaller circle centred at (-0.2875, 0.1986) with radius 0.2194, since x runs from
            // -0.5069 to -0.0682. Its centre x lines up closely with the left base's dome top at
            // -0.2895, and it is also traced clockwise.
            p = new FPath(64, true);
            p.SetPoint(0, new Vector2(-0.069249004f, 0.17687352f));
            p.SetPoint(1, new Vector2(-0.07241802f, 0.15555583f));
            p.SetPoint(2, new Vector2(-0.07765908f, 0.13475004f));
            p.SetPoint(3, new Vector2(-0.0848503f, 0.11460244f));
            p.SetPoint(4, new Vector2(-0.093991674f, 0.09524709f));
            p.SetPoint(5, new Vector2(-0.104961336f, 0.07684244f));
            p.SetPoint(6, new Vector2(-0.11788115f, 0.059510387f));
            p.SetPoint(7, new Vector2(-0.13238548f, 0.04342156f));
            p.SetPoint(8, new Vector2(-0.1484743f, 0.028844103f));
            p.SetPoint(9, new Vector2(-0.16578199f, 0.016021794f));
            p.SetPoint(10, new Vector2(-0.18418664f, 0.0050155707f));
            p.SetPoint(11, new Vector2(-0.20356636f, -0.0041379984f));
            p.SetPoint(12, new Vector2(-0.2236774f, -0.011353594f));
            p.SetPoint(13, new Vector2(-0.24451974f, -0.016582465f));
            p.SetPoint(14, new Vector2(-0.26584962f, -0.019763665f));
            p.SetPoint(15, new Vector2(-0.28754517f, -0.020836253f));
            p.SetPoint(16, new Vector2(-0.30924073f, -0.019763665f));
            p.SetPoint(17, new Vector2(-0.3305706f, -0.016582465f));
            p.SetPoint(18, new Vector2(-0.35141295f, -0.011353594f));
            p.SetPoint(19, new Vector2(-0.37152398f, -0.0041379984f));
            p.SetPoint(20, new Vector2(-0.3909037f, 0.0050155707f));
            p.SetPoint(21, new Vector2(-0.40930837f, 0.016021794f));
            p.SetPoint(22, new Vector2(-0.42661604f, 0.028844103f));
            p.SetPoint(23, new Vector2(-0.4427049f, 0.04342156f));
            p.SetPoint(24, new Vector2(-0.4572092f, 0.059510387f));
            p.SetPoint(25, new Vector2(-0.470129f, 0.07684244f));
            p.SetPoint(26, new Vector2(-0.48109868f, 0.09524709f));
            p.SetPoint(27, new Vector2(-0.49024007f, 0.11460244f));
            p.SetPoint(28, new Vector2(-0.49743128f, 0.13475004f));
            p.SetPoint(29, new Vector2(-0.5026723f, 0.15555583f));
            p.SetPoint(30, new Vector2(-0.5058413f, 0.17687352f));
            p.SetPoint(31, new Vector2(-0.5069383f, 0.19855689f));
            p.SetPoint(32, new Vector2(-0.5058413f, 0.22024024f));
            p.SetPoint(33, new Vector2(-0.5026723f, 0.24155794f));
            p.SetPoint(34, new Vector2(-0.49743128f, 0.26236373f));
            p.SetPoint(35, new Vector2(-0.49024007f, 0.28251132f));
            p.SetPoint(36, new Vector2(-0.48109868f, 0.30186668f));
            p.SetPoint(37, new Vector2(-0.470129f, 0.3202713f));
            p.SetPoint(38, new Vector2(-0.4572092f, 0.33760336f));
            p.SetPoint(39, new Vector2(-0.4427049f, 0.3536922f));
            p.SetPoint(40, new Vector2(-0.42661604f, 0.36826965f));
            p.SetPoint(41, new Vector2(-0.40930837f, 0.38109198f));
            p.SetPoint(42, new Vector2(-0.3909037f, 0.3920982f));
            p.SetPoint(43, new Vector2(-0.37152398f, 0.40125176f));
            p.SetPoint(44, new Vector2(-0.35141295f, 0.40846735f));
            p.SetPoint(45, new Vector2(-0.3305706f, 0.41369623f));
            p.SetPoint(46, new Vector2(-0.30924073f, 0.41687742f));
            p.SetPoint(47, new Vector2(-0.28754517f, 0.41795f));
            p.SetPoint(48, new Vector2(-0.26584962f, 0.41687742f));
            p.SetPoint(49, new Vector2(-0.24451974f, 0.41369623f));
            p.SetPoint(50, new Vector2(-0.2236774f, 0.40846735f));
            p.SetPoint(51, new Vector2(-0.20356636f, 0.40125176f));
            p.SetPoint(52, new Vector2(-0.18418664f, 0.3920982f));
            p.SetPoint(53, new Vector2(-0.16578199f, 0.38109198f));
            p.SetPoint(54, new Vector2(-0.1484743f, 0.36826965f));
            p.SetPoint(55, new Vector2(-0.13238548f, 0.3536922f));
            p.SetPoint(56, new Vector2(-0.11788115f, 0.33760336f));
            p.SetPoint(57, new Vector2(-0.104961336f, 0.3202713f));
            p.SetPoint(58, new Vector2(-0.093991674f, 0.30186668f));
            p.SetPoint(59, new Vector2(-0.0848503f, 0.28251132f));
            p.SetPoint(60, new Vector2(-0.07765908f, 0.26236373f));
            p.SetPoint(61, new Vector2(-0.07241802f, 0.24155794f));
            p.SetPoint(62, new Vector2(-0.069249004f, 0.22024024f));
            p.SetPoint(63, new Vector2(-0.06815204f, 0.19855689f));
            friendsGeo.AddGeo(p.Fill(FFillType.TriangleFan));
            // Right base outline has 51 points, and point 50 repeats point 0 at (0.2609, -0.0339),
            // directly under the larger circle's centre. It spans x from -0.0986 to 0.6205, so the
            // two bases sit 0.0972 apart at the bottom.
            p = new FPath(51, true);
            p.SetPoint(0, new Vector2(0.26093766f, -0.033877958f));
            p.SetPoint(1, new Vector2(0.29774696f, -0.035742797f));
            p.SetPoint(2, new Vector2(0.3334593f, -0.04119106f));
            p.SetPoint(3, new Vector2(0.36783087f, -0.050052106f));
            p.SetPoint(4, new Vector2(0.40086174f, -0.062143106f));
            p.SetPoint(5, new Vector2(0.43230808f, -0.07728123f));
            p.SetPoint(6, new Vector2(0.46192616f, -0.09528366f));
            p.SetPoint(7, new Vector2(0.48959407f, -0.11599193f));
            p.SetPoint(8, new Vector2(0.51518995f, -0.13919885f));
            p.SetPoint(9, new Vector2(0.5383481f, -0.16473377f));
            p.SetPoint(10, new Vector2(0.55906856f, -0.19241387f));
            p.SetPoint(11, new Vector2(0.57710755f, -0.22205633f));
            p.SetPoint(12, new Vector2(0.5922213f, -0.25349048f));
            p.SetPoint(13, new Vector2(0.6042879f, -0.28652135f));
            p.SetPoint(14, new Vector2(0.6131855f, -0.32097825f));
            p.SetPoint(15, new Vector2(0.61867034f, -0.3566784f));
            p.SetPoint(16, new Vector2(0.62049866f, -0.39343894f));
            // Points 16 to 23 on the right and 26 to 34 on the left step straight down the
            // vertical sides at uneven spacing. They share one x value, so they add vertices
            // without changing the outline.
            p.SetPoint(17, new Vector2(0.62049866f, -0.42150906f));
            p.SetPoint(18, new Vector2(0.62049866f, -0.44848222f));
            p.SetPoint(19, new Vector2(0.62049866f, -0.4732371f));
            p.SetPoint(20, new Vector2(0.62049866f, -0.49467668f));
            p.SetPoint(21, new Vector2(0.62049866f, -0.50724304f));
            p.SetPoint(22, new Vector2(0.62049866f, -0.5151412f));
            p.SetPoint(23, new Vector2(0.62049866f, -0.5204188f));
            p.SetPoint(24, new Vector2(0.5471238f, -0.5204188f));
            p.SetPoint(25, new Vector2(-0.025248494f, -0.5204188f));
            p.SetPoint(26, new Vector2(-0.098623306f, -0.5204188f));
            p.SetPoint(27, new Vector2(-0.098623306f, -0.5138248f));
            p.SetPoint(28, new Vector2(-0.098623306f, -0.5058901f));
            p.SetPoint(29, new Vector2(-0.098623306f, -0.49467668f));
            p.SetPoint(30, new Vector2(-0.098623306f, -0.48504776f));
            p.SetPoint(31, new Vector2(-0.098623306f, -0.47391963f));
            p.SetPoint(32, new Vector2(-0.098623306f, -0.44845784f));
            p.SetPoint(33, new Vector2(-0.098623306f, -0.42078993f));
            p.SetPoint(34, new Vector2(-0.098623306f, -0.39343894f));
            p.SetPoint(35, new Vector2(-0.09679503f, -0.3566784f));
            p.SetPoint(36, new Vector2(-0.0913102f, -0.32097825f));
            p.SetPoint(37, new Vector2(-0.08241259f, -0.28652135f));
            p.SetPoint(38, new Vector2(-0.07034597f, -0.25349048f));
            p.SetPoint(39, new Vector2(-0.055232223f, -0.22205633f));
            p.SetPoint(40, new Vector2(-0.03719323f, -0.19241387f));
            p.SetPoint(41, new Vector2(-0.016472768f, -0.16473377f));
            p.SetPoint(42, new Vector2(0.006685396f, -0.13919885f));
            p.SetPoint(43, new Vector2(0.03228126f, -0.11599193f));
            p.SetPoint(44, new Vector2(0.059949175f, -0.09528366f));
            p.SetPoint(45, new Vector2(0.089567244f, -0.07728123f));
            p.SetPoint(46, new Vector2(0.1210136f, -0.062143106f));
            p.SetPoint(47, new Vector2(0.15404445f, -0.050052106f));
            p.SetPoint(48, new Vector2(0.18841605f, -0.04119106f));
            p.SetPoint(49, new Vector2(0.22412837f, -0.035742797f));
            p.SetPoint(50, new Vector2(0.26093766f, -0.033877958f));
            friendsGeo.AddGeo(p.Fill(FFillType.TriangleFan));
        }
        // This icon spans x from -0.6125 to 0.6205, wider than any other icon built here, so at
        // the same size it draws the widest.
        return new FInstancedGeoSprite(friendsGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard)
        { scale = size, color = fillColor };
    }

    /// <summary>
    /// Returns a sprite whose geometry is cached in the bookmarkGeo field. The outline is a
    /// rectangle with a V-shaped notch cut into its bottom edge.
    /// </summary>
    public FInstancedGeoSprite GetDisk(float size, Color32 fillColor)
    {
        // geo build in 0..1 space and then shader applies transforms
        if (bookmarkGeo == null)
        {
            // The five points are the bottom-right corner, the notch apex at (-0.0072, -0.2160),
            // bottom-left, top-left and top-right. The notch rises 0.4156 above the right corner's
            // y of -0.6317, and the two bottom corners differ slightly in height: -0.6317 against
            // -0.6154.
            FPath p = new FPath(5, true);
            p.SetPoint(0, new Vector2(0.408528273f, -0.6316931f));
            p.SetPoint(1, new Vector2(-0.007164329f, -0.216037813f));
            p.SetPoint(2, new Vector2(-0.40651748f, -0.61543447f));
            p.SetPoint(3, new Vector2(-0.40651748f, 0.635321259f));
            p.SetPoint(4, new Vector2(0.408528273f, 0.635321259f));
            // The notch makes this outline non-convex, and it is filled with FFillType.Concave
            // rather than the TriangleFan type used for the rectangles above.
            bookmarkGeo = p.Fill(FFillType.Concave);
        }
        // Scale is size × 0.6. So size 10 gives scale 6, and the outline's 1.2670 height (from
        // -0.6317 to 0.6353) comes out about 7.6 units tall.
        return new FInstancedGeoSprite(bookmarkGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard)
        { scale = size * 0.6f, color = fillColor }; // hackfix, calc
    }

    /// <summary>
    /// There is no build step or null check here. Whatever globeGeo holds at call time, including
    /// null, goes straight into the sprite, so that field has to be assigned before this is called
    /// for a globe to show.
    /// </summary>
    public FInstancedGeoSprite GetGlobe(float size, Color32 fillColor)
    {
        // globe is pre-build from assets
        return new FInstancedGeoSprite(globeGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard)
        { scale = size, color = fillColor };
    }

    /// <summary>
    /// Returns a chart-style sprite cached in statisticsGeo and made of two concave shapes: an
    /// L-shaped axis pair and a zigzag stroke.
    /// </summary>
    public FInstancedGeoSprite GetStatistics(float size, Color32 fillColor)
    {
        // geo build in 0..1 space and then shader applies transforms
        if (statisticsGeo == null)
        {
            // This path is created without a point count and grown with AddPoint, so its vertex
            // count comes from the calls below rather than a preset size.
            FPath p = new FPath(true);
            // L outline. The horizontal arm runs from x = -0.3550 to 0.3556 between y = -0.3653
            // and -0.2892. The vertical arm runs from x = -0.3550 to -0.2789 and rises to about
            // 0.347. Both arms are about 0.076 thick.
            p.AddPoint(new Vector2(0.355573f, -0.289232f));
            p.AddPoint(new Vector2(0.355568f, -0.365282f));
            p.AddPoint(new Vector2(-0.354959f, -0.365282f));
            p.AddPoint(new Vector2(-0.354959f, 0.347446f));
            p.AddPoint(new Vector2(-0.278909f, 0.346359f));
            p.AddPoint(new Vector2(-0.278909f, -0.289232f));
            // The L is the first fill and becomes the cached object; the zigzag is appended to it
            // below.
            statisticsGeo = p.Fill(FFillType.Concave);
            p = new FPath(true);
            // Zigzag outline of 12 points. Points 4 to 10 trace the top edge: a peak at (-0.0108,
            // 0.1851), a dip at (0.0962, 0.0222), then up to the upper-right end. Points 11, 0 and
            // 1 trace the bottom edge back. Points 1 to 4 and 7 to 10 form short caps at the two
            // ends.
            p.AddPoint(new Vector2(-0.005012f, 0.016226f));
            p.AddPoint(new Vector2(-0.137676f, -0.210061f));
            p.AddPoint(new Vector2(-0.155262f, -0.216993f));
            p.AddPoint(new Vector2(-0.199803f, -0.184805f));
            p.AddPoint(new Vector2(-0.201566f, -0.165598f));
            p.AddPoint(new Vector2(-0.010759f, 0.185098f));
            p.AddPoint(new Vector2(0.096199f, 0.022209f));
            p.AddPoint(new Vector2(0.25543f, 0.288947f));
            p.AddPoint(new Vector2(0.273095f, 0.293451f));
            p.AddPoint(new Vector2(0.315221f, 0.264225f));
            p.AddPoint(new Vector2(0.317763f, 0.244738f));
            p.AddPoint(new Vector2(0.091491f, -0.125044f));
            // The zigzag is not convex either, so it also uses the Concave fill type.
            statisticsGeo.AddGeo(p.Fill(FFillType.Concave));
        }
        // The whole icon stays within about ±0.365 on both axes, so at the same size it draws
        // smaller than the surrounding, histogram and friends icons.
        return new FInstancedGeoSprite(statisticsGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard)
        { scale = size, color = fillColor };
    }
}
