/*
 * Builds closed outline polygons for each station shape, centred on the origin and scaled by a
 * size value, and turns one of them into a stroked highlight geometry. BuildStationPath picks a
 * vertex recipe for each StationType: a sampled circle, fixed corner lists, or coefficient tables
 * multiplied by size. The isPeep flag switches some shapes to a lower-resolution or differently
 * proportioned variant. BuildStationHighlightGeo asks for a path at a fixed size of 36, strokes it
 * once outward and once inward, merges the two strokes into one geometry and builds it. A type
 * with no recipe gives null from both methods.
 */
using UnityEngine;

public partial class GeoFactory
{
    /// <summary>
    /// Returns a new closed FPath whose coordinates scale linearly with size. isPeep changes the
    /// circle's segment count and the proportions of the triangle, cross, diamond, pentagon, star
    /// and wedge; the square, egg and gem ignore it.
    /// </summary>
    private FPath BuildStationPath(StationType type, float size, bool isPeep = false)
    {
        // Only the circle case reads this multiplier. It halves the segment count for peep shapes.
        float STATIONSIZE_SMALL_MULTIPLIER = isPeep ? 0.5f : 1f;

        FPath ret;
        
        switch (type) {
            case StationType.CIRCLE: {
                // CeilToInt rounds a halved odd resolution up, so a resolution of 33 gives 17
                // segments.
                int numSegments = Mathf.CeilToInt(Constants.CIRCLE_RESOLUTION * STATIONSIZE_SMALL_MULTIPLIER);
                // Growing size by 1.1 before the 0.5 below gives a radius of 0.55 * size. For size
                // 36 that is a radius of 19.8.
                size *= 1.1f;
                ret = new FPath(numSegments, true);
                for (int i = 0; i < numSegments; i++) {
                    // The angle runs from 0 up to just under 2π, so the last point never
                    // duplicates the first. Sin drives x and cos drives y, so point 0 sits at the
                    // top (0, r) and the points run clockwise.
                    float angle = (float)i / (float)numSegments * Mathf.PI * 2.0f;
                    Vector2 pos = new Vector2((Mathf.Sin(angle) * size) * 0.5f, ((Mathf.Cos(angle) * size) * 0.5f));
                    ret.SetPoint(i, pos);
                }
                return ret;
            }
            case StationType.SQUARE: {
                ret = new FPath(4, true);
                // Halving puts the corners at ±size/2, so each side is exactly size long. The
                // corners go bottom-left, top-left, top-right, bottom-right.
                size *= 0.5f;
                ret.SetPoint(0, new Vector2(-size, -size * 1));
                ret.SetPoint(1, new Vector2(-size, size * 1));
                ret.SetPoint(2, new Vector2(size, size * 1));
                ret.SetPoint(3, new Vector2(size, -size * 1));
                return ret;
            }
            case StationType.TRIANGLE: {
                ret = new FPath(3, true);
                // Despite the name, halfSize holds the full size; the 0.5 factors below do the
                // halving.
                float halfSize = size;
                if (isPeep) {
                    // With the apex at +halfSize/2 and the base at -halfSize/2, the height is
                    // halfSize. A side of 2h/√3 makes the triangle equilateral; for size 36 the
                    // base is about 41.57 wide.
                    float width = 2 * halfSize / Mathf.Sqrt(3);
                    ret.SetPoint(0, new Vector2(0,           1 * halfSize * 0.5f));
                    ret.SetPoint(1, new Vector2(width * 0.5f, -1 * halfSize * 0.5f));
                    ret.SetPoint(2, new Vector2(-width * 0.5f,-1 * halfSize * 0.5f));
                } else {
                    // In the non-peep triangle the apex is 0.67 * size up and the base is 0.5 *
                    // size down, so the height is 1.17 * size. The base is 1.37 * size wide, so
                    // the triangle is not equilateral.
                    ret.SetPoint(0, new Vector2(0,                  0.67f * halfSize));
                    ret.SetPoint(1, new Vector2(size * 1.37f * 0.5f, -0.5f * halfSize));
                    ret.SetPoint(2, new Vector2(-size * 1.37f * 0.5f, -0.5f * halfSize));
                }
                return ret;
            }
            case StationType.CROSS: {
                ret = new FPath(12, true);
                // After scaling, each arm's tip lies at ±size/2 and its half-thickness is 0.21 *
                // size. For size 36 (non-peep) this gives 40.788, arm edges at about ±8.57 and
                // tips at about ±20.39.
                size *= isPeep ? 1.05f : 1.133f;

                // c and f are the two edges of each arm, one on each side of an axis. Points 0–11
                // trace the plus outline clockwise: the top arm, then right, bottom and left, with
                // an inner corner between each pair of arms.
                float c = -0.21f * size;
                float f = -c;

                ret.SetPoint(0,         new Vector2(c,      size * 0.5f));
                ret.SetPoint(1,         new Vector2(f,      size * 0.5f));
                ret.SetPoint(2,         new Vector2(f,      f));
                ret.SetPoint(3,         new Vector2(size * 0.5f,      f));
                ret.SetPoint(4,         new Vector2(size * 0.5f,      c));
                ret.SetPoint(5,         new Vector2(f,      c));
                ret.SetPoint(6,         new Vector2(f,      -size * 0.5f));
                ret.SetPoint(7,         new Vector2(c,      -size * 0.5f));
                ret.SetPoint(8,         new Vector2(c,      c));
                ret.SetPoint(9,         new Vector2(-size * 0.5f,     c));
                ret.SetPoint(10,        new Vector2(-size * 0.5f,     f));
                ret.SetPoint(11,        new Vector2(c,      f));
                return ret;
            }
            case StationType.DIAMOND: {
                ret = new FPath(4, true);
                // After scaling, the diamond's vertices lie on the axes at ±size/2 and go left,
                // top, right, bottom. For size 36 (non-peep) they are at ±22.86.
                size *= isPeep ? 1.1f : 1.27f;

                ret.SetPoint(0, new Vector2(-size * 0.5f, 0));
                ret.SetPoint(1, new Vector2(0, size * 0.5f));
                ret.SetPoint(2, new Vector2(size * 0.5f, 0));
                ret.SetPoint(3, new Vector2(0, -size * 0.5f));
                return ret;
            }
            case StationType.EGG: {
                // The egg is 32 fixed coefficients multiplied by size, with no extra scale. It
                // starts near the top right and runs clockwise, reaching about 0.539 * size on
                // each axis. Points 2 and 18 sit on the diagonal at (±0.5, ±0.5) * size.
                ret = new FPath(32, true);
                ret.SetPoint(0, new Vector2(0.277988f * size, 0.538848f * size));
                ret.SetPoint(1, new Vector2(0.388516f * size, 0.528262f * size));
                ret.SetPoint(2, new Vector2(0.5f * size, 0.5f * size));
                ret.SetPoint(3, new Vector2(0.528262f * size, 0.388516f * size));
                ret.SetPoint(4, new Vector2(0.538848f * size, 0.277988f * size));
                ret.SetPoint(5, new Vector2(0.532969f * size, 0.169629f * size));
                ret.SetPoint(6, new Vector2(0.511797f * size, 0.064609f * size));
                ret.SetPoint(7, new Vector2(0.476524f * size, -0.035879f * size));
                ret.SetPoint(8, new Vector2(0.428359f * size, -0.130605f * size));
                ret.SetPoint(9, new Vector2(0.368496f * size, -0.218438f * size));
                ret.SetPoint(10, new Vector2(0.298125f * size, -0.298125f * size));
                ret.SetPoint(11, new Vector2(0.218438f * size, -0.368496f * size));
                ret.SetPoint(12, new Vector2(0.130606f * size, -0.428359f * size));
                ret.SetPoint(13, new Vector2(0.035879f * size, -0.476523f * size));
                ret.SetPoint(14, new Vector2(-0.064609f * size, -0.511797f * size));
                ret.SetPoint(15, new Vector2(-0.169629f * size, -0.532969f * size));
                ret.SetPoint(16, new Vector2(-0.278008f * size, -0.538848f * size));
                ret.SetPoint(17, new Vector2(-0.388516f * size, -0.528262f * size));
                ret.SetPoint(18, new Vector2(-0.5f * size, -0.5f * size));
                ret.SetPoint(19, new Vector2(-0.528262f * size, -0.388516f * size));
                ret.SetPoint(20, new Vector2(-0.538867f * size, -0.277988f * size));
                ret.SetPoint(21, new Vector2(-0.532969f * size, -0.169629f * size));
                ret.SetPoint(22, new Vector2(-0.511797f * size, -0.064609f * size));
                ret.SetPoint(23, new Vector2(-0.476523f * size, 0.035879f * size));
                ret.SetPoint(24, new Vector2(-0.428379f * size, 0.130605f * size));
                ret.SetPoint(25, new Vector2(-0.368496f * size, 0.218438f * size));
                ret.SetPoint(26, new Vector2(-0.298125f * size, 0.298125f * size));
                ret.SetPoint(27, new Vector2(-0.218437f * size, 0.368496f * size));
                ret.SetPoint(28, new Vector2(-0.130625f * size, 0.428359f * size));
                ret.SetPoint(29, new Vector2(-0.035879f * size, 0.476523f * size));
                ret.SetPoint(30, new Vector2(0.064609f * size, 0.511797f * size));
                ret.SetPoint(31, new Vector2(0.169629f * size, 0.532969f * size));
                return ret;
            }
            case StationType.GEM: {
                ret = new FPath(5, true);
                // The points are set from the highest index down. Because -size * -0.25f is +0.25
                // * size, points 0–3 lie above the origin and point 4 is the bottom tip at -0.48 *
                // size. By index the outline runs clockwise from the left corner.
                ret.SetPoint(4, new Vector2(0, -size * 0.48f));
                ret.SetPoint(3, new Vector2(size * 0.68f, -size * -0.25f));
                ret.SetPoint(2, new Vector2(size * 0.38f, -size * -0.48f));
                ret.SetPoint(1, new Vector2(size * -0.38f, -size * -0.48f));
                ret.SetPoint(0, new Vector2(size * -0.68f, -size * -0.25f));
                return ret;
            }
            case StationType.PENTAGON: {
                ret = new FPath(5, true);
                if (isPeep) {
                    float w = size * 1.05f;
                    float h = size * 1.05f;
                    float offsetY = size * -0.025f;
                    // This new FPath replaces the one made just above. offsetY is negative and is
                    // subtracted, so every peep vertex moves up by 0.025 * size.
                    ret = new FPath(5, true);
                    ret.SetPoint(0, new Vector2(0, h * 0.5f - offsetY));
                    ret.SetPoint(1, new Vector2(w * 0.53f, h * 0.11f - offsetY));
                    ret.SetPoint(2, new Vector2(w * 0.32f, -h * 0.5f - offsetY));
                    ret.SetPoint(3, new Vector2(-w * 0.32f, -h * 0.5f - offsetY));
                    ret.SetPoint(4, new Vector2(-w * 0.53f, h * 0.11f - offsetY));
                } else {
                    // The non-peep pentagon has its apex at 0.6 * size and its base at -0.5 *
                    // size. Its widest points are ±0.56 * size, at a height of 0.2 * size.
                    ret.SetPoint(0, new Vector2(0, size * 0.6f));
                    ret.SetPoint(1, new Vector2(size * 0.56f, size * 0.2f));
                    ret.SetPoint(2, new Vector2(size * 0.37f, -size * 0.5f));
                    ret.SetPoint(3, new Vector2(-size * 0.37f, -size * 0.5f));
                    ret.SetPoint(4, new Vector2(-size * 0.56f, size * 0.2f));
                }
                return ret;
            }
            case StationType.STAR: {
                ret = new FPath(10, true);
                if (isPeep) {
                    float w = size * 1.075f;
                    float h = size * 1.075f;
                    float offsetY = 0.0375f * size;
                    // This replaces the path made just above. offsetY moves every peep point up by
                    // 0.0375 * size. Here even indices are the five tips, starting with the top
                    // tip at index 0, and odd indices are the inner corners.
                    ret = new FPath(10, true);
                    ret.SetPoint(0, new Vector2(0,           0.52f * h + offsetY));
                    ret.SetPoint(1, new Vector2(0.16f * w,  0.17f * h + offsetY));
                    ret.SetPoint(2, new Vector2(0.54f * w,  0.127f * h + offsetY));
                    ret.SetPoint(3, new Vector2(0.265f * w,  -0.12f * h + offsetY));
                    ret.SetPoint(4, new Vector2(0.325f * w,  -0.52f * h + offsetY));
                    ret.SetPoint(5, new Vector2(0,           -0.32f * h + offsetY));
                    ret.SetPoint(6, new Vector2(-0.325f * w,  -0.52f * h + offsetY));
                    ret.SetPoint(7, new Vector2(-0.265f * w,  -0.12f * h + offsetY));
                    ret.SetPoint(8, new Vector2(-0.54f * w, 0.127f * h + offsetY));
                    ret.SetPoint(9, new Vector2(-0.16f * w, 0.17f * h + offsetY));
                } else {
                    // Each Vector2 is multiplied by size after it is built, which scales both
                    // coordinates. In this table the odd indices are the tips, with index 1 at the
                    // top (0.763 * size), and the even indices are the inner corners.
                    ret.SetPoint(0, new Vector2(-0.204582f, 0.296432f) * size);
                    ret.SetPoint(1, new Vector2(0.006005f, 0.762774f) * size);
                    ret.SetPoint(2, new Vector2(0.222491f, 0.291755f) * size);
                    ret.SetPoint(3, new Vector2(0.738679f, 0.234578f) * size);
                    ret.SetPoint(4, new Vector2(0.364104f, -0.091878f) * size);
                    ret.SetPoint(5, new Vector2(0.46034f, -0.632587f) * size);
                    ret.SetPoint(6, new Vector2(0.008449f, -0.357198f) * size);
                    ret.SetPoint(7, new Vector2(-0.448329f, -0.631366f) * size);
                    ret.SetPoint(8, new Vector2(-0.346701f, -0.095543f) * size);
                    ret.SetPoint(9, new Vector2(-0.719547f, 0.232851f) * size);
                }
                return ret;
            }
            case StationType.WEDGE: {
                // This path is made without a point count and grows with AddPoint, so its vertex
                // count is the number of calls below: 18. The first three points form a pointed
                // top, and the rest trace a rounded arc along the bottom.
                ret = new FPath(true);
                if (isPeep) {
                    // offsetY is added before the multiply, so the downward shift is 0.1 of the
                    // already reduced size. For size 36 that is 34.2 * 0.1 = 3.42.
                    size *= 0.95f;
                    float offsetY = -0.1f;
                    ret.AddPoint(new Vector2(-0.56554f, -0.034196f + offsetY) * size);
                    ret.AddPoint(new Vector2(0, 0.627326f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.580848f, -0.03506f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.542502f, -0.140825f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.490697f, -0.232469f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.427364f, -0.309994f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.354438f, -0.373403f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.273849f, -0.4227f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.187532f, -0.457885f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.097419f, -0.478962f + offsetY) * size);
                    ret.AddPoint(new Vector2(0.005442f, -0.485933f + offsetY) * size);
                    ret.AddPoint(new Vector2(-0.086466f, -0.4788f + offsetY) * size);
                    ret.AddPoint(new Vector2(-0.176372f, -0.457567f + offsetY) * size);
                    ret.AddPoint(new Vector2(-0.262344f, -0.422236f + offsetY) * size);
                    ret.AddPoint(new Vector2(-0.342448f, -0.372809f + offsetY) * size);
                    ret.AddPoint(new Vector2(-0.414753f, -0.309289f + offsetY) * size);
                    ret.AddPoint(new Vector2(-0.477325f, -0.231679f + offsetY) * size);
                    ret.AddPoint(new Vector2(-0.528231f, -0.13998f + offsetY) * size);
                } else {
                    ret.AddPoint(new Vector2(-0.56554f, -0.034196f) * size);
                    ret.AddPoint(new Vector2(0, 0.627326f) * size);
                    ret.AddPoint(new Vector2(0.580848f, -0.03506f) * size);
                    ret.AddPoint(new Vector2(0.542502f, -0.140825f) * size);
                    ret.AddPoint(new Vector2(0.490697f, -0.232469f) * size);
                    ret.AddPoint(new Vector2(0.427364f, -0.309994f) * size);
                    ret.AddPoint(new Vector2(0.354438f, -0.373403f) * size);
                    ret.AddPoint(new Vector2(0.273849f, -0.4227f) * size);
                    ret.AddPoint(new Vector2(0.187532f, -0.457885f) * size);
                    ret.AddPoint(new Vector2(0.097419f, -0.478962f) * size);
                    ret.AddPoint(new Vector2(0.005442f, -0.485933f) * size);
                    ret.AddPoint(new Vector2(-0.086466f, -0.4788f) * size);
                    ret.AddPoint(new Vector2(-0.176372f, -0.457567f) * size);
                    ret.AddPoint(new Vector2(-0.262344f, -0.422236f) * size);
                    ret.AddPoint(new Vector2(-0.342448f, -0.372809f) * size);
                    ret.AddPoint(new Vector2(-0.414753f, -0.309289f) * size);
                    ret.AddPoint(new Vector2(-0.477325f, -0.231679f) * size);
                    ret.AddPoint(new Vector2(-0.528231f, -0.13998f) * size);
                }
                return ret;
            }
        }
        // This is reached for any StationType without a case above, so callers must handle null.
        return null;
    }

    /// <summary>
    /// Makes the highlight ring for a station type by stroking its standard, non-peep outline on
    /// both sides. Returns null when the type has no path.
    /// </summary>
    private FGeo BuildStationHighlightGeo(StationType type)
    {
        // The highlight always uses size 36 and the non-peep proportions, whatever size the
        // station itself is drawn at.
        FPath path = BuildStationPath(type, 36f);
        if (path == null) {
            return null;
        }

        // Stroking OUTER here and INNER below, with the same brush, lays a band on each side of
        // the outline, so the ring is centred on the shape's edge. closed=true also strokes the
        // segment from the last point back to the first.
        FGeo geo = path.Stroke(
            new FSolidBrush(7f, -1, -1),
            FStrokePosition.OUTER,
            /*closed=*/true,
            /*miterLimit=*/0,
            /*visibleArea=*/null,
            FStrokeAlphaFringeGeneration.All
        );
        // AddGeo merges the inner band into the outer stroke's geometry, so the caller gets a
        // single object.
        geo.AddGeo(
            path.Stroke(
                new FSolidBrush(7f, -1, -1),
                FStrokePosition.INNER,
                /*closed=*/true,
                /*miterLimit=*/0,
                /*visibleArea=*/null,
            FStrokeAlphaFringeGeneration.All)
        );
        // Build is called once, after both bands have been merged.
        geo.Build();

        return geo;
    }
}
