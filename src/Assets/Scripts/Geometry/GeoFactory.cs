/*
 * Produces the mesh geometry for an asset-type icon. The outline is either traced from fixed
 * points in code or read from a binary stream. For Shinkansen, Locomotive and Crossing, the
 * hard-coded points are scaled and added to FPath objects, then filled into an FGeo that is built
 * before it is returned. For Tram, Carriage, Line, Bridge and Interchange, the result comes
 * entirely from FGeo.FromStream. Any other type gets null, so callers must be ready for a missing
 * icon.
 */
using UnityEngine;

public partial class GeoFactory {
	/// <summary>
	/// Chooses one geometry source per AssetType, and each case returns as soon as its geometry is
	/// ready. Only the stream-backed cases hand reader to FGeo.FromStream; the three traced cases
	/// never touch it, so the stream is consumed only for those types.
	/// </summary>
	private FGeo BuildAssetIconGeo(AssetType type, System.IO.BinaryReader reader)
	{
		// A single factor is applied to every hard-coded point: 0.92 * 2 = 1.84. The raw
		// coordinates all lie within about ±0.321; the widest is the Shinkansen's left end at x =
		// -0.320659. After scaling, every traced icon therefore fits inside roughly ±0.59 on both
		// axes. Changing this value resizes all three traced icons together and has no effect on
		// geometry loaded from the stream.
		float scaler = 0.92f * 2;

		switch (type)
		{
			case AssetType.Shinkansen:

				// A single polygon given as points in order. It starts on the right edge at y =
				// -0.082236 and drops to the baseline y = -0.159578. It then runs leftwards along
				// the bottom through three scalloped notches and climbs the curved left end. From
				// there it returns rightwards along the top edge at y = 0.188089.
				FPath path_Shinkansen = new FPath(true);
				// Worked example of the scaling: (0.278659, -0.082236) * 1.84 = (0.512733,
				// -0.151314), and that scaled point is what the path stores.
				path_Shinkansen.AddPoint(new Vector2(0.278659f, -0.082236f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.301928f, -0.082236f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.301928f, -0.159578f) * scaler);
				// Each notch leaves the baseline, dips through 15 points and rejoins the baseline
				// about 0.141 further left; this first one spans x 0.253477 to 0.112376. The
				// Locomotive outline reuses the same sequence of y values for its notches.
				path_Shinkansen.AddPoint(new Vector2(0.253477f, -0.159578f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.248925f, -0.176812f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.24232f, -0.188986f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.233576f, -0.199583f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.222979f, -0.208327f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.210805f, -0.214933f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.197361f, -0.219114f) * scaler);
				// Deepest point of the notch: y = -0.220564, which becomes -0.405838 after
				// scaling. All six notches in both train outlines bottom out at this height.
				path_Shinkansen.AddPoint(new Vector2(0.182932f, -0.220564f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.168493f, -0.219114f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.155048f, -0.214933f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.142875f, -0.208327f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.132278f, -0.199583f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.123534f, -0.188986f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.116928f, -0.176812f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.112376f, -0.159578f) * scaler);
				// Between notches the outline runs straight along the baseline, here from x
				// 0.112376 to 0.066695.
				path_Shinkansen.AddPoint(new Vector2(0.066695f, -0.159578f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.062133f, -0.176812f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.055538f, -0.188986f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.046783f, -0.199583f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.036186f, -0.208327f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.024023f, -0.214933f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.010568f, -0.219114f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.003861f, -0.220564f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.0183f, -0.219114f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.031744f, -0.214933f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.043908f, -0.208327f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.054515f, -0.199583f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.063259f, -0.188986f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.069865f, -0.176812f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.074417f, -0.159578f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.114157f, -0.159578f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.118709f, -0.176812f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.125314f, -0.188986f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.134069f, -0.199583f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.144666f, -0.208327f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.156829f, -0.214933f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.170273f, -0.219114f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.184713f, -0.220564f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.199152f, -0.219114f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.212596f, -0.214933f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.22476f, -0.208327f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.235367f, -0.199583f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.244111f, -0.188986f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.250717f, -0.176812f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.255268f, -0.159578f) * scaler);
				// The outline leaves the baseline and curves up the left end. x reaches its
				// minimum of -0.320659 at y = -0.117271, then moves back right as y rises.
				path_Shinkansen.AddPoint(new Vector2(-0.280377f, -0.158757f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.291874f, -0.157075f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.302062f, -0.153922f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.310488f, -0.148832f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.316698f, -0.141338f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.320239f, -0.130973f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.320659f, -0.117271f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.317879f, -0.098605f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.312832f, -0.080173f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.30577f, -0.06205f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.296945f, -0.04431f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.275019f, -0.010274f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.249075f, 0.021343f) * scaler);
				// The outline runs right along y = 0.021343 to x 0.014905, rounds two corners up
				// to y 0.113868, then heads back left. This cuts a step into the silhouette that,
				// together with the notches, makes the polygon non-convex.
				path_Shinkansen.AddPoint(new Vector2(0.014905f, 0.021343f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.022882f, 0.023066f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.029825f, 0.027744f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.034728f, 0.034642f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.036585f, 0.043023f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.036585f, 0.092188f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.034674f, 0.099923f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.029848f, 0.106848f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.02297f, 0.111864f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.014905f, 0.113868f) * scaler);
				// From x -0.140538 the top edge curves upward to y 0.188089, ending at x 0.278659.
				// That is the same x as the first point, so the last edge of the polygon runs
				// straight down the right side.
				path_Shinkansen.AddPoint(new Vector2(-0.140538f, 0.113868f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.099423f, 0.136139f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.05317f, 0.155415f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(-0.005745f, 0.17031f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.042309f, 0.18081f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.092586f, 0.186347f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.15303f, 0.18784f) * scaler);
				path_Shinkansen.AddPoint(new Vector2(0.278659f, 0.188089f) * scaler);
				// The outline has inward dents (the notches and the step), and it is filled with
				// FFillType.Concave. Both train outlines pass default(Rect?) and true as the
				// remaining arguments.
				FGeo geo_Shinkansen = path_Shinkansen.Fill(FFillType.Concave, default(Rect?), true);
				// Build runs after the fill and before the return, as in every traced branch. The
				// stream branches return FromStream's result without calling Build here.
				geo_Shinkansen.Build();
				return geo_Shinkansen;

			case AssetType.Tram:

				// Geometry for this type comes from the stream rather than from code, so scaler
				// does not apply to it. Any change to its size or shape has to be made in the
				// stored data.
				return FGeo.FromStream(reader);

			case AssetType.Locomotive:

				// The Locomotive outline starts on a rounded lobe near the top at y ≈ 0.31 and
				// winds down to y = 0.078587. It then rises to the top edge at y = 0.188089 and
				// runs right to x = 0.296275. From there it goes down the right end, leftwards
				// through three notches and back up the left side, ending on the lobe.
				FPath path_Locomotive = new FPath(true);
				path_Locomotive.AddPoint(new Vector2(-0.02318f, 0.312506f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.007344f, 0.303487f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.003973f, 0.289926f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.009065f, 0.273634f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.006238f, 0.256422f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.001316f, 0.248037f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.006222f, 0.240109f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.008064f, 0.225013f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.0127f, 0.213051f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.019803f, 0.203989f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.029013f, 0.197606f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.039991f, 0.193668f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.052409f, 0.191942f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.080133f, 0.19425f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.091058f, 0.174337f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.105127f, 0.163063f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.121938f, 0.160025f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.141045f, 0.164821f) * scaler);
				// These points form a short ledge at y = 0.127177 and then a drop to y = 0.078587.
				// The outline then runs right along that line to x 0.047841, where it climbs to
				// the top edge.
				path_Locomotive.AddPoint(new Vector2(-0.164642f, 0.127177f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.141734f, 0.127177f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.141734f, 0.078587f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.047841f, 0.078587f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.047841f, 0.188089f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.296275f, 0.188089f) * scaler);
				// The right end steps outward by 0.023268, from x 0.296275 to 0.319543, between y
				// = -0.082237 and the baseline. The wheel notches begin after this step.
				path_Locomotive.AddPoint(new Vector2(0.296275f, -0.082237f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.319543f, -0.082237f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.319543f, -0.159578f) * scaler);
				// Three notches follow, each about 0.141 wide with the same depth as the
				// Shinkansen ones. They are shifted, though: the first leaves the baseline at x
				// 0.265332 instead of 0.253477.
				path_Locomotive.AddPoint(new Vector2(0.265332f, -0.159578f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.26078f, -0.176812f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.254174f, -0.188986f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.24543f, -0.199583f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.234833f, -0.208327f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.222659f, -0.214933f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.209215f, -0.219114f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.194786f, -0.220564f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.180347f, -0.219114f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.166903f, -0.214933f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.154729f, -0.208327f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.144132f, -0.199583f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.135388f, -0.188986f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.128782f, -0.176812f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.12423f, -0.159578f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.08431f, -0.159578f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.079748f, -0.176812f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.073153f, -0.188986f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.064398f, -0.199583f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.053801f, -0.208327f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.041638f, -0.214933f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.028183f, -0.219114f) * scaler);
				path_Locomotive.AddPoint(new Vector2(0.013754f, -0.220564f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.000685f, -0.219114f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.014129f, -0.214933f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.026293f, -0.208327f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.0369f, -0.199583f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.045644f, -0.188986f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.05225f, -0.176812f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.056801f, -0.159578f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.096542f, -0.159578f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.101093f, -0.176812f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.107699f, -0.188986f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.116454f, -0.199583f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.12705f, -0.208327f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.139214f, -0.214933f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.152658f, -0.219114f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.167097f, -0.220564f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.181537f, -0.219114f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.194981f, -0.214933f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.207144f, -0.208327f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.217752f, -0.199583f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.226496f, -0.188986f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.233101f, -0.176812f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.237653f, -0.159578f) * scaler);
				// At the left end the baseline ends at x -0.30804. The outline slants up-right to
				// (-0.292976, -0.082237), steps in to x -0.269708 and climbs straight to y
				// 0.078587.
				path_Locomotive.AddPoint(new Vector2(-0.30804f, -0.159578f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.292976f, -0.082237f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.269708f, -0.082237f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.269708f, 0.078587f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.224537f, 0.078587f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.224537f, 0.127177f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.210701f, 0.127177f) * scaler);
				// From (-0.186216, 0.174401) the points curve up and around the lobe: x falls to
				// -0.201862 and y climbs to 0.315174, closing back toward the start at (-0.02318,
				// 0.312506).
				path_Locomotive.AddPoint(new Vector2(-0.186216f, 0.174401f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.199279f, 0.209261f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.201862f, 0.239113f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.195468f, 0.263609f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.181579f, 0.282421f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.161677f, 0.295219f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.137255f, 0.301666f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.109816f, 0.301423f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.080821f, 0.294172f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.0714f, 0.303276f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.061629f, 0.309659f) * scaler);
				path_Locomotive.AddPoint(new Vector2(-0.041843f, 0.315174f) * scaler);
				// The Locomotive outline, with its notches, ledges and top lobe, is filled with
				// FFillType.Concave like the Shinkansen outline, then built and returned.
				FGeo geo_Locomotive = path_Locomotive.Fill(FFillType.Concave, default(Rect?), true);
				geo_Locomotive.Build();
				return geo_Locomotive;

			// Carriage geometry also comes straight from the stream, unscaled by scaler.
			case AssetType.Carriage:

				return FGeo.FromStream(reader);

			// Line geometry comes straight from the stream, unscaled by scaler.
			case AssetType.Line:

				return FGeo.FromStream(reader);

			case AssetType.Crossing:

				// The Crossing icon is assembled from seven pieces instead of one outline: an
				// arched base, four band-shaped pieces around its top, and two rectangles at the
				// lower left and right. Each piece is filled on its own and merged into the first
				// result.
				FPath path_Crossing = new FPath(true);
				// Base piece: straight sides at x -0.107147 and 0.10398 run from y -0.184452 up to
				// 0.023281, joined by an arch that peaks near (-0.000683, 0.116324). The last
				// point repeats the first, so the list ends where it began.
				path_Crossing.AddPoint(new Vector2(-0.107147f, -0.184452f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.107145f, 0.023281f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.103335f, 0.045324f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.095714f, 0.064365f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.084832f, 0.080417f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.071235f, 0.093494f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.038096f, 0.110778f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.000683f, 0.116324f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.036618f, 0.11024f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.06942f, 0.092633f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.082763f, 0.079542f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.093336f, 0.06361f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.100591f, 0.044853f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.10398f, 0.023281f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.10398f, -0.184452f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.107147f, -0.184452f) * scaler);
				// Every Crossing piece uses FFillType.TriangleFanMidpoint rather than the Concave
				// fill used for the train outlines. This first result becomes the FGeo that all
				// later pieces are merged into.
				FGeo geo_Crossing = path_Crossing.Fill(FFillType.TriangleFanMidpoint, default(Rect?), true);
				// A new FPath is created for each piece, so each fill sees only that piece's
				// points.
				path_Crossing = new FPath(true);
				// Top-right band: an outer arc runs from (0.025573, 0.319912) to (0.21133,
				// 0.244023). A diagonal then cuts inward to (0.138771, 0.171464), and an inner arc
				// leads back to x 0.025573.
				path_Crossing.AddPoint(new Vector2(0.025573f, 0.319912f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.025573f, 0.319912f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.076185f, 0.312206f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.124852f, 0.296979f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.170319f, 0.274247f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.21133f, 0.244023f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.138771f, 0.171464f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.113397f, 0.189133f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.085668f, 0.202797f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.056191f, 0.212423f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.025573f, 0.217982f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.025573f, 0.319912f) * scaler);
				// AddGeo merges this piece's filled geometry into geo_Crossing. Build is not
				// called per piece; it runs once after the last one.
				geo_Crossing.AddGeo(path_Crossing.Fill(FFillType.TriangleFanMidpoint, default(Rect?), true));
				path_Crossing = new FPath(true);
				// The top-left band mirrors the right one: an outer arc from (-0.216226, 0.241671)
				// to x -0.033493 and an inner arc down to (-0.142899, 0.168345). Between x
				// -0.033493 and 0.025573 the two bands leave a gap at the top.
				path_Crossing.AddPoint(new Vector2(-0.033493f, 0.319418f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.033493f, 0.319418f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.033493f, 0.217215f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.063088f, 0.211f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.091552f, 0.200803f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.118339f, 0.186595f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.142899f, 0.168345f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.216226f, 0.241671f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.175867f, 0.272173f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.131161f, 0.295294f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.083304f, 0.31104f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.033493f, 0.319418f) * scaler);
				geo_Crossing.AddGeo(path_Crossing.Fill(FFillType.TriangleFanMidpoint, default(Rect?), true));
				path_Crossing = new FPath(true);
				// The right-side band continues the ring downward. An outer arc runs from
				// (0.251128, 0.200278) to (0.30696, 0.023278), followed by a short step to y
				// 0.022606. The outline then crosses to x 0.209209 and follows an inner arc up to
				// (0.178127, 0.127287).
				path_Crossing.AddPoint(new Vector2(0.251128f, 0.200278f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.251128f, 0.200278f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.273823f, 0.163357f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.291148f, 0.121552f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.302422f, 0.07486f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.30696f, 0.023278f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.30696f, 0.022606f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.209209f, 0.022606f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.209209f, 0.023278f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.206269f, 0.052814f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.199908f, 0.080001f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.190426f, 0.10483f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.178127f, 0.127287f) * scaler);
				geo_Crossing.AddGeo(path_Crossing.Fill(FFillType.TriangleFanMidpoint, default(Rect?), true));
				path_Crossing = new FPath(true);
				// The left-side band is the mirror counterpart. It runs from (-0.255635, 0.197547)
				// inward to (-0.181069, 0.122993) and follows an inner arc down to y 0.022606. It
				// then goes out to x -0.311488 and up an outer arc.
				path_Crossing.AddPoint(new Vector2(-0.255635f, 0.197547f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.255635f, 0.197547f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.181069f, 0.122993f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.192486f, 0.101421f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.201657f, 0.077625f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.20836f, 0.051585f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.212372f, 0.023278f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.212372f, 0.022606f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.311488f, 0.022606f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.311488f, 0.023278f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.306307f, 0.073981f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.294857f, 0.119915f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.27776f, 0.161098f) * scaler);
				geo_Crossing.AddGeo(path_Crossing.Fill(FFillType.TriangleFanMidpoint, default(Rect?), true));
				path_Crossing = new FPath(true);
				// Left rectangle: x from -0.311488 to -0.212372 and y from -0.184457 to -0.03646.
				// That is 0.099116 by 0.147997 before scaling, about 0.182 by 0.272 after.
				path_Crossing.AddPoint(new Vector2(-0.311488f, -0.03646f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.311488f, -0.03646f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.212372f, -0.03646f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.212372f, -0.184457f) * scaler);
				path_Crossing.AddPoint(new Vector2(-0.311488f, -0.184457f) * scaler);
				geo_Crossing.AddGeo(path_Crossing.Fill(FFillType.TriangleFanMidpoint, default(Rect?), true));
				path_Crossing = new FPath(true);
				// Right rectangle: x from 0.209209 to 0.30696 and y from -0.185811 to -0.03646.
				// That is 0.097751 by 0.149351 before scaling, about 0.180 by 0.275 after.
				path_Crossing.AddPoint(new Vector2(0.209209f, -0.03646f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.209209f, -0.03646f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.30696f, -0.03646f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.30696f, -0.185811f) * scaler);
				path_Crossing.AddPoint(new Vector2(0.209209f, -0.185811f) * scaler);
				geo_Crossing.AddGeo(path_Crossing.Fill(FFillType.TriangleFanMidpoint, default(Rect?), true));
				// Build runs once, after all seven pieces have been merged, so it covers the
				// combined Crossing geometry.
				geo_Crossing.Build();
				return geo_Crossing;

			case AssetType.Bridge:

				// Bridge geometry comes straight from the stream, unscaled by scaler.
				return FGeo.FromStream(reader);

			case AssetType.Interchange:

				// Interchange geometry comes straight from the stream, unscaled by scaler.
				return FGeo.FromStream(reader);

		}
		// Reached only for AssetType values that have no case above, since every listed case
		// returns. The caller gets null, and reader is left unread.
		return null;
	}
}
