/*
 * Builds vector icon shapes from hard-coded outlines and hands them out as instanced sprites for
 * the menu detail partition. The factory is reached through the lazily created Instance. Each Get
 * method fills its outline into an FGeo the first time it is called and keeps it in a field. Every
 * later call reuses that geometry and only wraps it in a new FInstancedGeoSprite carrying the
 * caller's scale and colour. Outline coordinates sit within roughly ±0.43 of the origin, so each
 * shape is centred on the sprite's position.
 */
using UnityEngine;

public partial class GeoFactory {

    #region Instance
    /// <summary>
    /// Backing field for Instance; stays null until the property is first read.
    /// </summary>
    private static GeoFactory instance;
    /// <summary>
    /// Creates the factory on first access, so the cached geometry fields below belong to this one
    /// object and are shared by every caller.
    /// </summary>
    public static GeoFactory Instance {
        get {
            if (instance == null)
                instance = new GeoFactory();
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// Cached movie outline, built on the first GetMovie call and reused afterwards.
    /// </summary>
    FGeo movieGeo;

    /// <summary>
    /// Returns a new sprite on every call, but all of them point at the same movieGeo, so size and
    /// colour differ per sprite while the shape is built once.
    /// </summary>
    public FInstancedGeoSprite GetMovie(float size, Color32 fillColor) {
        // The null check is the only guard on building, so the fourteen-point path is filled
        // exactly once per factory.
        if (movieGeo == null) {
            // The outline traces a body from x ≈ -0.35 to 0.134, then a wider piece on the right
            // reaching x ≈ 0.352. The points go in drawing order, so reordering them changes the
            // filled shape.
            FPath p = new FPath(true);
            p.AddPoint(new Vector2(0.1344372f,-0.09856963f));
            p.AddPoint(new Vector2(0.134004f,-0.2103757f));
            p.AddPoint(new Vector2(0.1084485f,-0.2363737f));
            p.AddPoint(new Vector2(-0.324518f,-0.2390922f));
            p.AddPoint(new Vector2(-0.3498635f,-0.216923f));
            p.AddPoint(new Vector2(-0.3497841f,0.2052168f));
            p.AddPoint(new Vector2(-0.3298726f,0.2257959f));
            p.AddPoint(new Vector2(0.1133067f,0.22584f));
            p.AddPoint(new Vector2(0.1330593f,0.2045748f));
            p.AddPoint(new Vector2(0.1332058f,0.09574452f));
            p.AddPoint(new Vector2(0.3304925f,0.189727f));
            p.AddPoint(new Vector2(0.3520807f,0.188798f));
            p.AddPoint(new Vector2(0.350744f,-0.185955f));
            p.AddPoint(new Vector2(0.3281778f,-0.1851848f));
            movieGeo = p.Fill();
        }
        // Uses the menu detail partition and layer 1 with the standard shader; size goes to scale
        // unchanged.
        return new FInstancedGeoSprite(movieGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard) {
            scale = size,
            color = fillColor
        };
    }



    /// <summary>
    /// Geometry for the controller icon; nothing in this method builds it.
    /// </summary>
    FGeo controllerGeo;
    public FInstancedGeoSprite GetPlayGamesController(float size, Color32 fillColor, int layer = 1) {
        // With no geometry yet, the caller gets null instead of a sprite and must check for it.
        if (controllerGeo == null) {
            return null;
        }
        // Scale is 0.7 of the requested size, so a size of 40 gives a scale of 28.
        return new FInstancedGeoSprite(controllerGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard) {
            scale = size * .7f,
            color = fillColor
        };
    }

    /// <summary>
    /// Cached achievement geometry, made of three filled paths merged into one FGeo.
    /// </summary>
    FGeo achievementGeo;
    /// <summary>
    /// Unlike most getters here, this one passes the caller's layer through to the sprite.
    /// </summary>
    public FInstancedGeoSprite GetAchievement(float size, Color32 fillColor, int layer = 1) {
        if (achievementGeo == null) {
            FPath p = new FPath(true);
            p.AddPoint(new Vector2(0.05403399f,0.3469732f));
            p.AddPoint(new Vector2(0.240956f,0.3469732f));
            p.AddPoint(new Vector2(0.1155595f,0.1297715f));
            p.AddPoint(new Vector2(0.08732462f,0.14057f));
            p.AddPoint(new Vector2(0.05730009f,0.1489111f));
            p.AddPoint(new Vector2(0.02776003f,0.15421f));
            p.AddPoint(new Vector2(-0.0036717f,0.1554678f));
            p.AddPoint(new Vector2(-0.0323442f,0.1535562f));
            p.AddPoint(new Vector2(-0.05982924f,0.1497604f));
            // The first Fill creates achievementGeo. The two AddGeo calls below append to it, so
            // this assignment has to come first.
            achievementGeo = p.Fill();

            // This 32-point ring spans x ±0.232 and y from -0.366 to 0.097. That puts its centre
            // near (0, -0.135) with a radius of about 0.232.
            p = new FPath(true);
            p.AddPoint(new Vector2(0.2315954f,-0.1346521f));
            p.AddPoint(new Vector2(0.2270992f,-0.1800926f));
            p.AddPoint(new Vector2(0.2139474f,-0.2233733f));
            p.AddPoint(new Vector2(0.192643f,-0.2632765f));
            p.AddPoint(new Vector2(0.1636912f,-0.2985868f));
            p.AddPoint(new Vector2(0.1283801f,-0.3275401f));
            p.AddPoint(new Vector2(0.0884766f,-0.3488436f));
            p.AddPoint(new Vector2(0.04519653f,-0.3619951f));
            p.AddPoint(new Vector2(-0.00024414f,-0.3664913f));
            p.AddPoint(new Vector2(-0.04568481f,-0.3619951f));
            p.AddPoint(new Vector2(-0.088965f,-0.3488436f));
            p.AddPoint(new Vector2(-0.128869f,-0.3275401f));
            p.AddPoint(new Vector2(-0.1641788f,-0.2985868f));
            p.AddPoint(new Vector2(-0.193132f,-0.2632765f));
            p.AddPoint(new Vector2(-0.214436f,-0.2233733f));
            p.AddPoint(new Vector2(-0.227588f,-0.1800926f));
            p.AddPoint(new Vector2(-0.232083f,-0.1346521f));
            p.AddPoint(new Vector2(-0.227588f,-0.0892115f));
            p.AddPoint(new Vector2(-0.214436f,-0.0459308f));
            p.AddPoint(new Vector2(-0.193132f,-0.006028f));
            p.AddPoint(new Vector2(-0.1641788f,0.0292835f));
            p.AddPoint(new Vector2(-0.128869f,0.058235f));
            p.AddPoint(new Vector2(-0.088965f,0.079539f));
            p.AddPoint(new Vector2(-0.04568481f,0.092691f));
            p.AddPoint(new Vector2(-0.00024414f,0.097187f));
            p.AddPoint(new Vector2(0.04519653f,0.092691f));
            p.AddPoint(new Vector2(0.0884766f,0.079539f));
            p.AddPoint(new Vector2(0.1283801f,0.058235f));
            p.AddPoint(new Vector2(0.1636912f,0.0292835f));
            p.AddPoint(new Vector2(0.192643f,-0.006028f));
            p.AddPoint(new Vector2(0.2139474f,-0.0459308f));
            p.AddPoint(new Vector2(0.2270992f,-0.0892115f));
            // Merges the ring into the existing achievement geometry instead of replacing it.
            achievementGeo.AddGeo(p.Fill());

            // A four-point shape on the left, from x ≈ -0.25 to -0.055, along the top edge at y
            // 0.347.
            p = new FPath(true);
            p.AddPoint(new Vector2(-0.250953f,0.3469732f));
            p.AddPoint(new Vector2(-0.09795028f,0.3469732f));
            p.AddPoint(new Vector2(-0.05464148f,0.26443f));
            p.AddPoint(new Vector2(-0.1348083f,0.1255906f));
            achievementGeo.AddGeo(p.Fill());
        }
        return new FInstancedGeoSprite(achievementGeo, Main.Instance.Scene.MenuDetailPartitionId, layer, FInstancedGeoShader.Standard) {
            scale = size,
            color = fillColor
        };
    }


    /// <summary>
    /// Cached share geometry: a frame path plus an arrow path.
    /// </summary>
    FGeo shareGeo;

    public FInstancedGeoSprite GetShare(float size, Color32 fillColor) {
        if (shareGeo == null) {
            FPath p = new FPath(true);

            // One closed path traces an outer box (±0.356) and an inner box (±0.285) joined at the
            // top. This leaves a gap between x ≈ -0.182 and 0.182 rather than a closed frame.
            p.AddPoint(new Vector2(-0.1822178f,0.1208647f));
            p.AddPoint(new Vector2(-0.2854285f,0.1208647f));
            p.AddPoint(new Vector2(-0.2854285f,-0.2865469f));
            p.AddPoint(new Vector2(0.2849482f,-0.2865469f));
            p.AddPoint(new Vector2(0.2849482f,0.1208647f));
            p.AddPoint(new Vector2(0.1817375f,0.1208647f));
            p.AddPoint(new Vector2(0.1807667f,0.1914828f));
            p.AddPoint(new Vector2(0.3555659f,0.1914828f));
            p.AddPoint(new Vector2(0.3555659f,-0.3571645f));
            p.AddPoint(new Vector2(-0.3560475f,-0.3571645f));
            p.AddPoint(new Vector2(-0.3560475f,0.1914828f));
            p.AddPoint(new Vector2(-0.1822178f,0.1914828f));
            shareGeo = p.Fill();

            p = new FPath(true);
            // The second path runs from a stem at y -0.107 up to a point at (0.003, 0.426). This
            // is the highest point of any outline in this class.
            p.AddPoint(new Vector2(-0.04428044f,0.2640421f));
            p.AddPoint(new Vector2(-0.1209115f,0.187409f));
            p.AddPoint(new Vector2(-0.1781437f,0.244641f));
            p.AddPoint(new Vector2(0.0032523f,0.426037f));
            p.AddPoint(new Vector2(0.1836771f,0.2456112f));
            p.AddPoint(new Vector2(0.1264454f,0.1883791f));
            p.AddPoint(new Vector2(0.04981279f,0.265012f));
            p.AddPoint(new Vector2(0.04981279f,-0.1072855f));
            p.AddPoint(new Vector2(-0.04427891f,-0.1072855f));
            // Appended after the frame, so both parts are drawn as one geometry with one colour.
            shareGeo.AddGeo(p.Fill());
        }
        // Scaled to 0.7 of size, like the controller icon, because this outline reaches farther
        // from the origin than most others.
        return new FInstancedGeoSprite(shareGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard) {
            scale = size * .7f,
            color = fillColor
        };
    }

    /// <summary>
    /// Cached audio-on outline, built once from a single 26-point path.
    /// </summary>
    FGeo audioOnGeo;
    public FInstancedGeoSprite GetAudioOn(float size, Color32 fillColor) {
        if (audioOnGeo == null) {
            FPath p = new FPath(true);
            // Points run clockwise from the right edge at x ≈ 0.217, across the bottom to the left
            // block at x ≈ -0.287, and back over the top. Fill closes the last point to the first.
            p.AddPoint(new Vector2(0.2174909f,-0.2957382f));
            p.AddPoint(new Vector2(0.2122058f,-0.3155785f));
            p.AddPoint(new Vector2(0.2010764f,-0.3261385f));
            p.AddPoint(new Vector2(0.18214608f,-0.3275903f));
            p.AddPoint(new Vector2(0.166463f,-0.3191748f));
            p.AddPoint(new Vector2(-0.05017022f,-0.17745771f));
            p.AddPoint(new Vector2(-0.06810822f,-0.1706329f));
            p.AddPoint(new Vector2(-0.08935181f,-0.1677633f));
            p.AddPoint(new Vector2(-0.2441747f,-0.1693557f));
            p.AddPoint(new Vector2(-0.26150722f,-0.1674182f));
            p.AddPoint(new Vector2(-0.27497762f,-0.1606447f));
            p.AddPoint(new Vector2(-0.28309871f,-0.1477527f));
            p.AddPoint(new Vector2(-0.2850995f,-0.1295324f));
            p.AddPoint(new Vector2(-0.286997f,0.1187587f));
            p.AddPoint(new Vector2(-0.285093f,0.1337111f));
            p.AddPoint(new Vector2(-0.2796013f,0.1449167f));
            p.AddPoint(new Vector2(-0.2676989f,0.1524720f));
            p.AddPoint(new Vector2(-0.2530035f,0.1568518f));
            p.AddPoint(new Vector2(-0.088002f,0.1549260f));
            p.AddPoint(new Vector2(-0.06981682f,0.15677961f));
            p.AddPoint(new Vector2(-0.05384741f,0.16393229f));
            p.AddPoint(new Vector2(0.1664875f,0.30799831f));
            p.AddPoint(new Vector2(0.1862764f,0.31353529f));
            p.AddPoint(new Vector2(0.2031659f,0.31018811f));
            p.AddPoint(new Vector2(0.2131361f,0.29398429f));
            p.AddPoint(new Vector2(0.2174909f,0.276076f));
            audioOnGeo = p.Fill();
        }
        return new FInstancedGeoSprite(audioOnGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard) {
            scale = size,
            color = fillColor
        };
    }

    /// <summary>
    /// Geometry for the audio-off icon, read as-is by GetAudioOff.
    /// </summary>
    FGeo audioOffGeo;
    /// <summary>
    /// Builds nothing itself and wraps whatever audioOffGeo holds at call time.
    /// </summary>
    public FInstancedGeoSprite GetAudioOff(float size, Color32 fillColor) {
        return new FInstancedGeoSprite(audioOffGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard) {
            scale = size,
            color = fillColor
        };
    }

    /// <summary>
    /// Cached night-mode outline, built once from a single 32-point path.
    /// </summary>
    FGeo nightModeGeo;
    public FInstancedGeoSprite GetNightMode(float size, Color32 fillColor) {
        if (nightModeGeo == null) {
            FPath p = new FPath(true);
            // The first 20 points sweep an outer arc from (-0.079, 0.344) round the right side to
            // (-0.078, -0.336). The rest return along an inner arc that reaches only x ≈ 0.069.
            // The space between the two arcs forms the filled area.
            p.AddPoint(new Vector2(-0.07877469f,0.34440765f));
            p.AddPoint(new Vector2(0.004609f,0.34851362f));
            p.AddPoint(new Vector2(0.09358025f,0.33345755f));
            p.AddPoint(new Vector2(0.15243721f,0.3101881f));
            p.AddPoint(new Vector2(0.203081f,0.27733802f));
            p.AddPoint(new Vector2(0.25098801f,0.2321693f));
            p.AddPoint(new Vector2(0.283839f,0.19247361f));
            p.AddPoint(new Vector2(0.31258297f,0.1404608f));
            p.AddPoint(new Vector2(0.334483f,0.08570987f));
            p.AddPoint(new Vector2(0.33995819f,0.02411538f));
            p.AddPoint(new Vector2(0.33995819f,-0.0306347f));
            p.AddPoint(new Vector2(0.3290081f,-0.0935992f));
            p.AddPoint(new Vector2(0.3057389f,-0.152456f));
            p.AddPoint(new Vector2(0.27425671f,-0.207207f));
            p.AddPoint(new Vector2(0.22635f,-0.25785089f));
            p.AddPoint(new Vector2(0.175706f,-0.294808f));
            p.AddPoint(new Vector2(0.111374f,-0.32218289f));
            p.AddPoint(new Vector2(0.051148f,-0.33860899f));
            p.AddPoint(new Vector2(-0.01729107f,-0.3427153f));
            p.AddPoint(new Vector2(-0.077517f,-0.33587101f));
            p.AddPoint(new Vector2(-0.037822f,-0.29754639f));
            p.AddPoint(new Vector2(-0.00223398f,-0.249639f));
            p.AddPoint(new Vector2(0.025141f,-0.198994f));
            p.AddPoint(new Vector2(0.0456729f,-0.144243f));
            p.AddPoint(new Vector2(0.05936f,-0.0894928f));
            p.AddPoint(new Vector2(0.06894207f,-0.03337276f));
            p.AddPoint(new Vector2(0.06894207f,0.03506559f));
            p.AddPoint(new Vector2(0.05799198f,0.09666038f));
            p.AddPoint(new Vector2(0.040198f,0.15551734f));
            p.AddPoint(new Vector2(0.0182972f,0.21437442f));
            p.AddPoint(new Vector2(-0.01044655f,0.26775742f));
            p.AddPoint(new Vector2(-0.04192877f,0.3101881f));
            nightModeGeo = p.Fill();
        }
        // Same partition, layer and shader as the other icons; only scale and colour come from the
        // caller.
        return new FInstancedGeoSprite(nightModeGeo, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard) {
            scale = size,
            color = fillColor
        };
    }
}
