/*
 * Builds filled vector icons from hard-coded outlines and wraps each one in an FInstancedGeoSprite
 * that the caller sizes and tints. Most getters trace unit-scale points into an FPath, fill it,
 * and cache the result in a field on the first call. Later calls reuse that cached geometry, so
 * only the sprite's scale, color and partition change from call to call. Icons with two parts fill
 * a second path and attach it to the cached geometry with AddGeo. A partitionId of -1 selects the
 * scene's MenuDetailPartitionId, which is read again on every call.
 */
using UnityEngine;

public partial class GeoFactory
{
    /// <summary>
    /// The shape is built only while clockLongGeo is null and never depends on size or fillColor.
    /// Those two values go only into the returned sprite, so icons of any size or color share one
    /// geometry.
    /// </summary>
    public FInstancedGeoSprite GetClockLongIcon(float size, Color32 fillColor, int partitionId = -1)
    {
        // This null check is the only thing that prevents a rebuild. Once the field is set, every
        // call skips all 131 SetPoint calls and the fill.
        if (clockLongGeo == null)
        {
            // The capacity matches the SetPoint calls below, which use indices 0 through 130.
            // Adding or removing a point means changing this count and keeping the indices
            // contiguous.
            var fpath = new FPath(131);
            // The outline starts just off the origin. The next point lies straight above it at y
            // of about 0.77, so the first edge is a radius from the center to the top of a circle
            // of radius about 0.77.
            fpath.SetPoint(0, new Vector2(-0.010086812f, 0.009556367f));
            fpath.SetPoint(1, new Vector2(-0.010086812f, 0.7703066f));
            fpath.SetPoint(2, new Vector2(-0.0004347346f, 0.7704194f));
            fpath.SetPoint(3, new Vector2(0.01949618f, 0.7701687f));
            fpath.SetPoint(4, new Vector2(0.03917639f, 0.7694166f));
            fpath.SetPoint(5, new Vector2(0.058856603f, 0.7681631f));
            fpath.SetPoint(6, new Vector2(0.07828611f, 0.7664332f));
            fpath.SetPoint(7, new Vector2(0.09759027f, 0.76422703f));
            fpath.SetPoint(8, new Vector2(0.11676907f, 0.76153195f));
            fpath.SetPoint(9, new Vector2(0.13582252f, 0.7583856f));
            // From here the steps along the arc get larger. Index 19 to 20 moves x by about 0.017,
            // while index 20 to 21 moves it by about 0.033. Point spacing is therefore not a fixed
            // angle.
            fpath.SetPoint(10, new Vector2(0.15475062f, 0.7547629f));
            fpath.SetPoint(11, new Vector2(0.17342801f, 0.75067645f));
            fpath.SetPoint(12, new Vector2(0.19198006f, 0.7461512f));
            fpath.SetPoint(13, new Vector2(0.21040677f, 0.7411747f));
            fpath.SetPoint(14, new Vector2(0.22858275f, 0.7357595f));
            fpath.SetPoint(15, new Vector2(0.24650803f, 0.72990555f));
            fpath.SetPoint(16, new Vector2(0.26430798f, 0.72363794f));
            fpath.SetPoint(17, new Vector2(0.28198257f, 0.71694416f));
            fpath.SetPoint(18, new Vector2(0.2992811f, 0.70983666f));
            fpath.SetPoint(19, new Vector2(0.31645426f, 0.7023281f));
            fpath.SetPoint(20, new Vector2(0.33350208f, 0.6944058f));
            fpath.SetPoint(21, new Vector2(0.3667203f, 0.67738295f));
            fpath.SetPoint(22, new Vector2(0.39893565f, 0.6588308f));
            fpath.SetPoint(23, new Vector2(0.4301482f, 0.63877445f));
            fpath.SetPoint(24, new Vector2(0.46035796f, 0.6172891f));
            fpath.SetPoint(25, new Vector2(0.48943955f, 0.5944123f));
            fpath.SetPoint(26, new Vector2(0.517393f, 0.5701817f));
            fpath.SetPoint(27, new Vector2(0.54421824f, 0.54467255f));
            fpath.SetPoint(28, new Vector2(0.56978995f, 0.5179098f));
            fpath.SetPoint(29, new Vector2(0.5939828f, 0.4899563f));
            fpath.SetPoint(30, new Vector2(0.61679685f, 0.4608495f));
            fpath.SetPoint(31, new Vector2(0.63835734f, 0.43063962f));
            fpath.SetPoint(32, new Vector2(0.6584136f, 0.3993893f));
            fpath.SetPoint(33, new Vector2(0.67696565f, 0.36712363f));
            fpath.SetPoint(34, new Vector2(0.6940135f, 0.33390528f));
            fpath.SetPoint(35, new Vector2(0.7019106f, 0.31695768f));
            fpath.SetPoint(36, new Vector2(0.7094317f, 0.29979694f));
            fpath.SetPoint(37, new Vector2(0.7164514f, 0.28239805f));
            fpath.SetPoint(38, new Vector2(0.7232204f, 0.26481113f));
            fpath.SetPoint(39, new Vector2(0.729488f, 0.24701113f));
            fpath.SetPoint(40, new Vector2(0.73525417f, 0.22902307f));
            fpath.SetPoint(41, new Vector2(0.7407696f, 0.21084699f));
            fpath.SetPoint(42, new Vector2(0.74565834f, 0.19248289f));
            fpath.SetPoint(43, new Vector2(0.75029635f, 0.17393076f));
            fpath.SetPoint(44, new Vector2(0.7543076f, 0.15521567f));
            fpath.SetPoint(45, new Vector2(0.7579428f, 0.13633762f));
            fpath.SetPoint(46, new Vector2(0.7610766f, 0.11729662f));
            fpath.SetPoint(47, new Vector2(0.76383436f, 0.09810519f));
            fpath.SetPoint(48, new Vector2(0.76596534f, 0.07876334f));
            fpath.SetPoint(49, new Vector2(0.7677202f, 0.059283603f));
            fpath.SetPoint(50, new Vector2(0.76897377f, 0.039665975f));
            fpath.SetPoint(51, new Vector2(0.76972586f, 0.019910462f));
            // This is the rightmost point, at y of about 0.00004. The lower arc mirrors the upper
            // one across that height. For example, index 51 has y 0.01991 and index 53 has y
            // -0.01983, and their midpoint is about 0.00004.
            fpath.SetPoint(52, new Vector2(0.76997656f, 4.213218e-05f));
            fpath.SetPoint(53, new Vector2(0.76972586f, -0.019826198f));
            fpath.SetPoint(54, new Vector2(0.76897377f, -0.039581712f));
            fpath.SetPoint(55, new Vector2(0.7677202f, -0.059199337f));
            fpath.SetPoint(56, new Vector2(0.76596534f, -0.07867908f));
            fpath.SetPoint(57, new Vector2(0.76383436f, -0.098020926f));
            fpath.SetPoint(58, new Vector2(0.7610766f, -0.117212355f));
            fpath.SetPoint(59, new Vector2(0.7579428f, -0.13625336f));
            fpath.SetPoint(60, new Vector2(0.7543076f, -0.15513141f));
            fpath.SetPoint(61, new Vector2(0.75029635f, -0.1738465f));
            fpath.SetPoint(62, new Vector2(0.74565834f, -0.19239862f));
            fpath.SetPoint(63, new Vector2(0.7407696f, -0.21076274f));
            fpath.SetPoint(64, new Vector2(0.73525417f, -0.2289388f));
            fpath.SetPoint(65, new Vector2(0.729488f, -0.24692686f));
            fpath.SetPoint(66, new Vector2(0.7232204f, -0.26472688f));
            fpath.SetPoint(67, new Vector2(0.7164514f, -0.2823138f));
            fpath.SetPoint(68, new Vector2(0.7094317f, -0.2997127f));
            fpath.SetPoint(69, new Vector2(0.7019106f, -0.3168734f));
            fpath.SetPoint(70, new Vector2(0.6940135f, -0.33382103f));
            fpath.SetPoint(71, new Vector2(0.67696565f, -0.36703938f));
            fpath.SetPoint(72, new Vector2(0.6584136f, -0.39930505f));
            fpath.SetPoint(73, new Vector2(0.63835734f, -0.43055534f));
            fpath.SetPoint(74, new Vector2(0.61679685f, -0.46076524f));
            fpath.SetPoint(75, new Vector2(0.5939828f, -0.48987204f));
            fpath.SetPoint(76, new Vector2(0.56978995f, -0.5178256f));
            fpath.SetPoint(77, new Vector2(0.54421824f, -0.54458827f));
            fpath.SetPoint(78, new Vector2(0.517393f, -0.57009745f));
            fpath.SetPoint(79, new Vector2(0.48943955f, -0.59432805f));
            fpath.SetPoint(80, new Vector2(0.46035796f, -0.61720484f));
            fpath.SetPoint(81, new Vector2(0.4301482f, -0.63869023f));
            fpath.SetPoint(82, new Vector2(0.39893565f, -0.6587466f));
            fpath.SetPoint(83, new Vector2(0.3667203f, -0.6772987f));
            fpath.SetPoint(84, new Vector2(0.33350208f, -0.694309f));
            fpath.SetPoint(85, new Vector2(0.31645426f, -0.7022438f));
            fpath.SetPoint(86, new Vector2(0.2992811f, -0.7097524f));
            fpath.SetPoint(87, new Vector2(0.28198257f, -0.7168599f));
            fpath.SetPoint(88, new Vector2(0.26430798f, -0.72355366f));
            fpath.SetPoint(89, new Vector2(0.24650803f, -0.72983384f));
            fpath.SetPoint(90, new Vector2(0.22858275f, -0.7356752f));
            fpath.SetPoint(91, new Vector2(0.21040677f, -0.7410905f));
            fpath.SetPoint(92, new Vector2(0.19198006f, -0.7460669f));
            fpath.SetPoint(93, new Vector2(0.17342801f, -0.7505922f));
            fpath.SetPoint(94, new Vector2(0.15475062f, -0.75467867f));
            fpath.SetPoint(95, new Vector2(0.13582252f, -0.7583013f));
            fpath.SetPoint(96, new Vector2(0.11676907f, -0.76144767f));
            fpath.SetPoint(97, new Vector2(0.09759027f, -0.76414275f));
            fpath.SetPoint(98, new Vector2(0.07828611f, -0.76634896f));
            fpath.SetPoint(99, new Vector2(0.058856603f, -0.7680788f));
            fpath.SetPoint(100, new Vector2(0.03917639f, -0.76933235f));
            fpath.SetPoint(101, new Vector2(0.01949618f, -0.77008444f));
            // Index 102 is the lowest point. From here the x values mirror those before it about x
            // of about -0.0004. For example, index 101 has x 0.0195 and index 103 has x -0.0204,
            // and their average is -0.00043.
            fpath.SetPoint(102, new Vector2(-0.0004347346f, -0.77033514f));
            fpath.SetPoint(103, new Vector2(-0.020365648f, -0.77008444f));
            fpath.SetPoint(104, new Vector2(-0.04004586f, -0.76933235f));
            fpath.SetPoint(105, new Vector2(-0.05972607f, -0.7680788f));
            fpath.SetPoint(106, new Vector2(-0.07915558f, -0.76634896f));
            fpath.SetPoint(107, new Vector2(-0.098459736f, -0.76414275f));
            fpath.SetPoint(108, new Vector2(-0.117638536f, -0.76144767f));
            fpath.SetPoint(109, new Vector2(-0.13669199f, -0.7583013f));
            fpath.SetPoint(110, new Vector2(-0.15562008f, -0.75467867f));
            fpath.SetPoint(111, new Vector2(-0.17429748f, -0.7505922f));
            fpath.SetPoint(112, new Vector2(-0.19284953f, -0.7460669f));
            fpath.SetPoint(113, new Vector2(-0.21127623f, -0.7410905f));
            fpath.SetPoint(114, new Vector2(-0.22945222f, -0.7356752f));
            fpath.SetPoint(115, new Vector2(-0.2473775f, -0.72983384f));
            fpath.SetPoint(116, new Vector2(-0.26517743f, -0.72355366f));
            fpath.SetPoint(117, new Vector2(-0.28272668f, -0.7168599f));
            fpath.SetPoint(118, new Vector2(-0.30015054f, -0.7097524f));
            fpath.SetPoint(119, new Vector2(-0.31732374f, -0.7022438f));
            fpath.SetPoint(120, new Vector2(-0.33424622f, -0.694309f));
            fpath.SetPoint(121, new Vector2(-0.3674644f, -0.6772987f));
            fpath.SetPoint(122, new Vector2(-0.39980513f, -0.6587466f));
            fpath.SetPoint(123, new Vector2(-0.4310177f, -0.63869023f));
            fpath.SetPoint(124, new Vector2(-0.46122745f, -0.61720484f));
            fpath.SetPoint(125, new Vector2(-0.49030903f, -0.59432805f));
            fpath.SetPoint(126, new Vector2(-0.51826245f, -0.57009745f));
            fpath.SetPoint(127, new Vector2(-0.5450877f, -0.54458827f));
            fpath.SetPoint(128, new Vector2(-0.5705341f, -0.5178256f));
            fpath.SetPoint(129, new Vector2(-0.594727f, -0.48987204f));
            // The arc stops here in the lower-left instead of completing the circle. The filled
            // boundary closes from this point back to index 0 near the origin, which forms the
            // second radius.
            fpath.SetPoint(130, new Vector2(-0.60325086f, -0.47902906f));
            // The arc runs clockwise from the top (90 degrees) past the bottom to this last point
            // (about -141.5 degrees), a sweep of about 231 degrees. That makes the corner at the
            // center point reflex, so the outline is not convex.
            clockLongGeo = fpath.Fill(FFillType.Concave);
        }

        // Both the partition choice and the scale are worked out per call. With size 40 the scale
        // is 40 × 0.45 = 18. The trailing 1 is passed through unchanged.
        return new FInstancedGeoSprite(clockLongGeo, partitionId == -1 ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1)
        {
            scale = size * 0.45f,
            color = fillColor
        };
    }

    /// <summary>
    /// Same lazy-build pattern as the clock getter, cached in folderGeo. Unlike the other built
    /// icons, it uses the TriangleFanMidpoint fill mode.
    /// </summary>
    public FInstancedGeoSprite GetFolderIcon(float size, Color32 fillColor, int partitionId = -1)
    {
        if (folderGeo == null)
        {
            // The count of 39 covers indices 0 through 38.
            var fpath = new FPath(39);
            // The trace starts on the bottom edge at y -0.4286 and runs left. It goes around a
            // rounded bottom-left corner (indices 2 to 9) and up the left side to the top.
            fpath.SetPoint(0, new Vector2(0.074667f, -0.428551f));
            fpath.SetPoint(1, new Vector2(-0.479414f, -0.428551f));
            fpath.SetPoint(2, new Vector2(-0.506031f, -0.427671f));
            fpath.SetPoint(3, new Vector2(-0.528629f, -0.422695f));
            fpath.SetPoint(4, new Vector2(-0.547316f, -0.413863f));
            fpath.SetPoint(5, new Vector2(-0.562417f, -0.40139f));
            fpath.SetPoint(6, new Vector2(-0.573825f, -0.385528f));
            fpath.SetPoint(7, new Vector2(-0.581864f, -0.366505f));
            fpath.SetPoint(8, new Vector2(-0.586536f, -0.344559f));
            fpath.SetPoint(9, new Vector2(-0.588057f, -0.319908f));
            fpath.SetPoint(10, new Vector2(-0.588057f, 0.364545f));
            fpath.SetPoint(11, new Vector2(-0.586536f, 0.392162f));
            fpath.SetPoint(12, new Vector2(-0.581864f, 0.415249f));
            fpath.SetPoint(13, new Vector2(-0.574042f, 0.434055f));
            fpath.SetPoint(14, new Vector2(-0.562634f, 0.448842f));
            fpath.SetPoint(15, new Vector2(-0.54775f, 0.459891f));
            fpath.SetPoint(16, new Vector2(-0.529064f, 0.467452f));
            fpath.SetPoint(17, new Vector2(-0.506249f, 0.471798f));
            fpath.SetPoint(18, new Vector2(-0.479414f, 0.473189f));
            // Index 19 ends the raised top edge at y 0.473. Index 20 then steps down and right to
            // y 0.343, where the lower top edge continues to the right.
            fpath.SetPoint(19, new Vector2(-0.066569f, 0.473189f));
            // The outline runs clockwise, so the left turn at this point makes it the outline's
            // only reflex vertex. Any edit to the tab step changes that inward bend.
            fpath.SetPoint(20, new Vector2(0.042074f, 0.342817f));
            fpath.SetPoint(21, new Vector2(0.476648f, 0.342817f));
            fpath.SetPoint(22, new Vector2(0.504243f, 0.341209f));
            fpath.SetPoint(23, new Vector2(0.527167f, 0.336461f));
            fpath.SetPoint(24, new Vector2(0.545854f, 0.328432f));
            fpath.SetPoint(25, new Vector2(0.56052f, 0.316992f));
            fpath.SetPoint(26, new Vector2(0.571493f, 0.301988f));
            fpath.SetPoint(27, new Vector2(0.579098f, 0.28328f));
            fpath.SetPoint(28, new Vector2(0.583553f, 0.260715f));
            fpath.SetPoint(29, new Vector2(0.585291f, 0.234173f));
            // Indices 30 to 38 round the bottom-right corner. Index 38 ends at y -0.4286, level
            // with index 0, so the closing edge runs flat along the bottom.
            fpath.SetPoint(30, new Vector2(0.585291f, -0.319908f));
            fpath.SetPoint(31, new Vector2(0.584313f, -0.344852f));
            fpath.SetPoint(32, new Vector2(0.580293f, -0.366777f));
            fpath.SetPoint(33, new Vector2(0.573014f, -0.385561f));
            fpath.SetPoint(34, new Vector2(0.56215f, -0.401097f));
            fpath.SetPoint(35, new Vector2(0.547375f, -0.413276f));
            fpath.SetPoint(36, new Vector2(0.528471f, -0.421978f));
            fpath.SetPoint(37, new Vector2(0.504895f, -0.427117f));
            fpath.SetPoint(38, new Vector2(0.476648f, -0.428551f));
            // This fill mode differs from the Concave fill used for the clock, text and download
            // outlines. A replacement outline with more inward bends should be checked against it.
            folderGeo = fpath.Fill(FFillType.TriangleFanMidpoint);
        }

        // The same 0.45 factor applies here as in the other built icons, so size 40 again gives
        // scale 18.
        return new FInstancedGeoSprite(folderGeo, partitionId == -1 ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1)
        {
            scale = size * 0.45f,
            color = fillColor
        };
    }

    /// <summary>
    /// The icon is made of two filled pieces, a body outline and a circular head. Both are stored
    /// in the single cached personHeadGeo.
    /// </summary>
    public FInstancedGeoSprite GetPersonHeadIcon(float size, Color32 fillColor, int partitionId = -1)
    {
        if (personHeadGeo == null)
        {
            // The 52 body points start at the right shoulder (0.231, 0.085) and run down the right
            // side. They then cross a bottom edge that bows down to y -0.459 and come back up the
            // left side.
            var fpath = new FPath(52);
            fpath.SetPoint(0, new Vector2(0.23093326f, 0.08516658f));
            fpath.SetPoint(1, new Vector2(0.26740727f, 0.055879194f));
            fpath.SetPoint(2, new Vector2(0.30020115f, 0.022581315f));
            fpath.SetPoint(3, new Vector2(0.3289538f, -0.014342917f));
            fpath.SetPoint(4, new Vector2(0.35329336f, -0.054540083f));
            fpath.SetPoint(5, new Vector2(0.37285414f, -0.0976414f));
            fpath.SetPoint(6, new Vector2(0.38728273f, -0.14327809f));
            fpath.SetPoint(7, new Vector2(0.3962103f, -0.19108137f));
            fpath.SetPoint(8, new Vector2(0.39926812f, -0.24069783f));
            fpath.SetPoint(9, new Vector2(0.39737812f, -0.27980402f));
            fpath.SetPoint(10, new Vector2(0.39181566f, -0.31784996f));
            fpath.SetPoint(11, new Vector2(0.35041994f, -0.34915027f));
            fpath.SetPoint(12, new Vector2(0.30642742f, -0.37694716f));
            fpath.SetPoint(13, new Vector2(0.2600347f, -0.40104088f));
            fpath.SetPoint(14, new Vector2(0.21145393f, -0.42123166f));
            fpath.SetPoint(15, new Vector2(0.16089092f, -0.437289f));
            fpath.SetPoint(16, new Vector2(0.10855625f, -0.44901317f));
            fpath.SetPoint(17, new Vector2(0.054657318f, -0.4562044f));
            fpath.SetPoint(18, new Vector2(-0.00059841794f, -0.4586476f));
            fpath.SetPoint(19, new Vector2(-0.05576964f, -0.4562198f));
            fpath.SetPoint(20, new Vector2(-0.1095902f, -0.44904393f));
            fpath.SetPoint(21, new Vector2(-0.16185112f, -0.43735048f));
            fpath.SetPoint(22, new Vector2(-0.21234804f, -0.4213392f));
            fpath.SetPoint(23, new Vector2(-0.26087353f, -0.4012099f));
            fpath.SetPoint(24, new Vector2(-0.30722013f, -0.37717766f));
            fpath.SetPoint(25, new Vector2(-0.35118347f, -0.3494576f));
            fpath.SetPoint(26, new Vector2(-0.39255458f, -0.31823412f));
            fpath.SetPoint(27, new Vector2(-0.39816928f, -0.28001913f));
            fpath.SetPoint(28, new Vector2(-0.40008387f, -0.24069783f));
            fpath.SetPoint(29, new Vector2(-0.39702913f, -0.19109674f));
            fpath.SetPoint(30, new Vector2(-0.3881077f, -0.14329346f));
            fpath.SetPoint(31, new Vector2(-0.37368375f, -0.097656764f));
            fpath.SetPoint(32, new Vector2(-0.35412297f, -0.054570813f));
            fpath.SetPoint(33, new Vector2(-0.32978955f, -0.014373649f));
            fpath.SetPoint(34, new Vector2(-0.30104917f, 0.022550583f));
            fpath.SetPoint(35, new Vector2(-0.26826298f, 0.055833098f));
            fpath.SetPoint(36, new Vector2(-0.23179974f, 0.08513585f));
            // Indices 37 to 51 curve down to y of about -0.019 at the center and then back toward
            // the start. The top edge therefore bends inward under the head, which is why the body
            // uses the Concave fill.
            fpath.SetPoint(37, new Vector2(-0.20938551f, 0.062271405f));
            fpath.SetPoint(38, new Vector2(-0.18472019f, 0.04183477f));
            fpath.SetPoint(39, new Vector2(-0.15800197f, 0.023994977f));
            fpath.SetPoint(40, new Vector2(-0.1294245f, 0.008967136f));
            fpath.SetPoint(41, new Vector2(-0.09918442f, -0.0030797205f));
            fpath.SetPoint(42, new Vector2(-0.06747845f, -0.011915106f));
            fpath.SetPoint(43, new Vector2(-0.034500178f, -0.017369997f));
            fpath.SetPoint(44, new Vector2(-0.00044936885f, -0.01922927f));
            fpath.SetPoint(45, new Vector2(0.033609126f, -0.017369997f));
            fpath.SetPoint(46, new Vector2(0.06659201f, -0.011915106f));
            fpath.SetPoint(47, new Vector2(0.09830412f, -0.0030643546f));
            fpath.SetPoint(48, new Vector2(0.12854727f, 0.008967136f));
            fpath.SetPoint(49, new Vector2(0.15712936f, 0.024010342f));
            fpath.SetPoint(50, new Vector2(0.18385065f, 0.04185014f));
            fpath.SetPoint(51, new Vector2(0.2085175f, 0.06230214f));
            // The body geometry is stored in the field before the head is attached. The fpath
            // variable is then reused for the head path.
            personHeadGeo = fpath.Fill(FFillType.Concave);
            // The 32 head points lie on a circle centered near (-0.0004, 0.2896) with a radius of
            // about 0.223. Index 7 at y 0.0668 and index 23 at y 0.5124 are each 0.2228 from the
            // center. The head's lowest point sits about 0.086 above the neckline's low point of
            // -0.019.
            fpath = new FPath(32);
            fpath.SetPoint(0, new Vector2(0.21803561f, 0.24592541f));
            fpath.SetPoint(1, new Vector2(0.20539716f, 0.20432995f));
            fpath.SetPoint(2, new Vector2(0.18492211f, 0.1659767f));
            fpath.SetPoint(3, new Vector2(0.15709756f, 0.13204882f));
            fpath.SetPoint(4, new Vector2(0.123163536f, 0.10422119f));
            fpath.SetPoint(5, new Vector2(0.084814884f, 0.083753824f));
            fpath.SetPoint(6, new Vector2(0.04322096f, 0.0711077f));
            fpath.SetPoint(7, new Vector2(-0.00044889713f, 0.06678988f));
            fpath.SetPoint(8, new Vector2(-0.044118755f, 0.0711077f));
            fpath.SetPoint(9, new Vector2(-0.08571268f, 0.083753824f));
            fpath.SetPoint(10, new Vector2(-0.12406132f, 0.10422119f));
            fpath.SetPoint(11, new Vector2(-0.15799536f, 0.13204882f));
            fpath.SetPoint(12, new Vector2(-0.18581991f, 0.1659767f));
            fpath.SetPoint(13, new Vector2(-0.20629495f, 0.20432995f));
            fpath.SetPoint(14, new Vector2(-0.2189334f, 0.24592541f));
            fpath.SetPoint(15, new Vector2(-0.2232543f, 0.28959528f));
            fpath.SetPoint(16, new Vector2(-0.2189334f, 0.33326513f));
            fpath.SetPoint(17, new Vector2(-0.20629495f, 0.37486058f));
            fpath.SetPoint(18, new Vector2(-0.18581991f, 0.41321385f));
            fpath.SetPoint(19, new Vector2(-0.15799536f, 0.44714174f));
            fpath.SetPoint(20, new Vector2(-0.12406132f, 0.47496936f));
            fpath.SetPoint(21, new Vector2(-0.08571268f, 0.49543673f));
            fpath.SetPoint(22, new Vector2(-0.044118755f, 0.50808287f));
            fpath.SetPoint(23, new Vector2(-0.00044889713f, 0.5124007f));
            fpath.SetPoint(24, new Vector2(0.04322096f, 0.50808287f));
            fpath.SetPoint(25, new Vector2(0.084814884f, 0.49543673f));
            fpath.SetPoint(26, new Vector2(0.123163536f, 0.47496936f));
            fpath.SetPoint(27, new Vector2(0.15709756f, 0.44714174f));
            fpath.SetPoint(28, new Vector2(0.18492211f, 0.41321385f));
            fpath.SetPoint(29, new Vector2(0.20539716f, 0.37486058f));
            fpath.SetPoint(30, new Vector2(0.21803561f, 0.33326513f));
            fpath.SetPoint(31, new Vector2(0.2223565f, 0.28959528f));
            // The head circle is convex, so a plain TriangleFan fill is used for it. AddGeo
            // attaches it to the cached body, so later calls get both pieces without rebuilding
            // either one.
            personHeadGeo.AddGeo(fpath.Fill(FFillType.TriangleFan));
        }

        // Every returned sprite references the same combined personHeadGeo. Only scale, color and
        // partition differ between sprites.
        return new FInstancedGeoSprite(personHeadGeo, partitionId == -1 ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1)
        {
            scale = size * 0.45f,
            color = fillColor
        };
    }

    /// <summary>
    /// Draws a T-shaped glyph, cached in textGeo.
    /// </summary>
    public FInstancedGeoSprite GetTextIcon(float size, Color32 fillColor, int partitionId = -1)
    {
        if (textGeo == null)
        {
            // The 8 corners cover indices 0 through 7. The top bar spans x -0.330 to 0.329 between
            // y 0.265 and 0.410. The stem is about 0.171 wide and reaches down to y -0.405.
            var fpath = new FPath(8);
            fpath.SetPoint(0, new Vector2(0.32944673f, 0.26535454f));
            fpath.SetPoint(1, new Vector2(0.08577514f, 0.26535454f));
            fpath.SetPoint(2, new Vector2(0.08577514f, -0.40487435f));
            fpath.SetPoint(3, new Vector2(-0.085511655f, -0.40487435f));
            fpath.SetPoint(4, new Vector2(-0.085511655f, 0.26535454f));
            fpath.SetPoint(5, new Vector2(-0.33027714f, 0.26535454f));
            fpath.SetPoint(6, new Vector2(-0.33027714f, 0.4095772f));
            fpath.SetPoint(7, new Vector2(0.32944673f, 0.4095772f));
            // The outline runs clockwise, and it turns left at indices 1 and 4, where the stem
            // meets the bar. Those two reflex corners make the shape non-convex, hence the Concave
            // fill.
            textGeo = fpath.Fill(FFillType.Concave);
        }

        // The scale again is size × 0.45. A size of 20 yields 9.
        return new FInstancedGeoSprite(textGeo, partitionId == -1 ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1)
        {
            scale = size * 0.45f,
            color = fillColor
        };
    }

    /// <summary>
    /// Builds nothing and has no null check. Whatever photoFrameGeo holds at call time is passed
    /// straight to the sprite.
    /// </summary>
    public FInstancedGeoSprite GetPhotoFrameIcon(float size, Color32 fillColor, int partitionId = -1)
    {
        return new FInstancedGeoSprite(photoFrameGeo, partitionId == -1 ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1)
        {
            scale = size,
            color = fillColor

        };
    }

    /// <summary>
    /// Builds a two-piece icon, a tray and an arrow, cached in downloadGifGeo.
    /// </summary>
    public FInstancedGeoSprite GetDownloadGifIcon(float size, Color32 fillColor, int partitionId = -1)
    {
        if (downloadGifGeo == null)
        {
            // The 16 tray points form a U that is open at the top. The walls run from x ±0.367 out
            // to ±0.48 and rise to y 0.018, with the inner floor at y -0.322. Indices 6 to 15
            // round the outer bottom corners down to y -0.435.
            var fpath = new FPath(16);
            fpath.SetPoint(0, new Vector2(-0.47998682f, 0.018291764f));
            fpath.SetPoint(1, new Vector2(-0.3667081f, 0.018291764f));
            fpath.SetPoint(2, new Vector2(-0.3667081f, -0.3215444f));
            fpath.SetPoint(3, new Vector2(0.3696036f, -0.3215444f));
            fpath.SetPoint(4, new Vector2(0.3696036f, 0.018291764f));
            fpath.SetPoint(5, new Vector2(0.48288232f, 0.018291764f));
            fpath.SetPoint(6, new Vector2(0.48288232f, -0.37818378f));
            fpath.SetPoint(7, new Vector2(0.47835118f, -0.40023535f));
            fpath.SetPoint(8, new Vector2(0.46626812f, -0.4182278f));
            fpath.SetPoint(9, new Vector2(0.4483323f, -0.4303675f));
            fpath.SetPoint(10, new Vector2(0.42624298f, -0.43482313f));
            fpath.SetPoint(11, new Vector2(-0.42334747f, -0.43482313f));
            fpath.SetPoint(12, new Vector2(-0.4454368f, -0.4303675f));
            fpath.SetPoint(13, new Vector2(-0.46337262f, -0.4182278f));
            fpath.SetPoint(14, new Vector2(-0.47545567f, -0.40023535f));
            fpath.SetPoint(15, new Vector2(-0.47998682f, -0.37818378f));
            // The U's inner corners at indices 2 and 3 are reflex, so the tray needs the Concave
            // fill.
            downloadGifGeo = fpath.Fill(FFillType.Concave);
            // The 9 arrow points make a downward arrow. Its tip is at index 2 (0.0015, -0.161),
            // its head wings are at indices 1 and 3 reaching x ±0.30, and its shaft spans x -0.058
            // to 0.061 up to y 0.566.
            fpath = new FPath(9);
            // The arrow fits inside the tray's opening. Its wings at x ±0.30 stay within the inner
            // walls at ±0.367, and its tip at -0.161 stays above the floor at -0.322.
            fpath.SetPoint(0, new Vector2(0.21590866f, 0.22241929f));
            fpath.SetPoint(1, new Vector2(0.30045885f, 0.13786861f));
            fpath.SetPoint(2, new Vector2(0.0015253914f, -0.16106497f));
            fpath.SetPoint(3, new Vector2(-0.29740807f, 0.13786861f));
            fpath.SetPoint(4, new Vector2(-0.21285787f, 0.22241929f));
            fpath.SetPoint(5, new Vector2(-0.0582613f, 0.067824f));
            fpath.SetPoint(6, new Vector2(-0.0582613f, 0.56580883f));
            fpath.SetPoint(7, new Vector2(0.061312083f, 0.56580883f));
            fpath.SetPoint(8, new Vector2(0.061312083f, 0.067824f));
            // The corners where the shaft meets the head, at indices 5 and 8, are reflex, so the
            // arrow is also filled as Concave. AddGeo then merges it into the cached tray
            // geometry.
            downloadGifGeo.AddGeo(fpath.Fill(FFillType.Concave));
        }

        // As with the other getters, passing -1 uses the scene's MenuDetailPartitionId as it
        // stands at this call.
        return new FInstancedGeoSprite(downloadGifGeo, partitionId == -1 ? Main.Instance.Scene.MenuDetailPartitionId : partitionId, 1)
        {
            scale = size * 0.45f,
            color = fillColor
        };
    }
}
