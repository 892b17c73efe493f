/*
 * Builds two fixed shapes as filled geometry the first time each is asked for, then hands out
 * sprites that all point at that stored geometry. GetDPC and GetEmail each check their own private
 * FGeo field. When it is null, they write hard-coded vertices into an FPath, fill it into an FGeo
 * and keep the result. Every call then wraps the stored FGeo in a new FInstancedGeoSprite with the
 * caller's size, color and layer. The two methods share no state, and the build happens inside
 * whichever call for that shape comes first. Both read Main.Instance.Scene when making a sprite,
 * so that chain must be non-null by then.
 */
using UnityEngine;

#pragma warning disable CS1584
#pragma warning disable CS1587
#pragma warning disable CS1570
#pragma warning disable CS1572

/// <summary>
/// GeoFactory builds standardized geometry to be used by FInstancedGeoSprite.
/// It is space efficient to reference pre-built geometry instead of creating new geometry for every instance.
/// Simply add a method to reference geometry by name and instantiate the
/// geometry when requested. Subsequent requests will result in references to the cached geometry.
/// </summary>
public partial class GeoFactory
{
	/// <summary>
	/// Filled envelope geometry built by GetEmail from two separate fills merged together. It stays
	/// null until the first GetEmail call. After that, every sprite GetEmail returns references
	/// this same object, so any change made to it shows on all of them.
	/// </summary>
	private FGeo emailGeo;
	/// <summary>
	/// Filled geometry for GetDPC, stored with its vertices already multiplied by 10. It stays null
	/// until the first GetDPC call and is then shared by every sprite that method returns. Anything
	/// that reads it must allow for that factor of 10, which GetDPC undoes through the sprite
	/// scale.
	/// </summary>
	private FGeo dpcGeo;

	/// <summary>
	/// GetDPC returns a new FInstancedGeoSprite that references the cached DPC geometry,
	/// building the geometry on the first request.
	/// </summary>
	/// <param name="size">Size.</param>
	/// <param name="fillColor">Fill color.</param>
	/// <param name="layer">Layer.</param>
	public FInstancedGeoSprite GetDPC(float size, Color32 fillColor, int layer = 1)
	{
		// This null check is the whole caching rule. The first call pays for setting 299 points
		// and a concave fill. Each later call only allocates a sprite.
		if (dpcGeo == null)
		{

			// Sized for exactly 299 points, indexed 0 to 298 by the SetPoint calls below. Adding
			// or removing a vertex means changing this count as well, or the indices will no
			// longer match the path.
			var path = new FPath(299, true);

			// The coordinates sit roughly within -0.37 to 0.37 on both axes, in the same small
			// units the email shape uses, before the loop below enlarges them. They are written in
			// order around the outline, and the concave fill depends on that order.
			path.SetPoint(0, new Vector2(-0.16996378f, 0.44263248f));
			path.SetPoint(1, new Vector2(-0.15181803f, 0.44084203f));
			path.SetPoint(2, new Vector2(-0.14321506f, 0.43806207f));
			path.SetPoint(3, new Vector2(-0.13536703f, 0.43374515f));
			path.SetPoint(4, new Vector2(-0.12860119f, 0.42768291f));
			path.SetPoint(5, new Vector2(-0.12324917f, 0.41966486f));
			path.SetPoint(6, new Vector2(-0.11964011f, 0.40948284f));
			path.SetPoint(7, new Vector2(-0.11810374f, 0.39692533f));
			path.SetPoint(8, new Vector2(-0.11688507f, 0.3859594f));
			path.SetPoint(9, new Vector2(-0.11433792f, 0.37699056f));
			path.SetPoint(10, new Vector2(-0.10791528f, 0.3630671f));
			path.SetPoint(11, new Vector2(-0.10413802f, 0.35118914f));
			path.SetPoint(12, new Vector2(-0.10489875f, 0.34477877f));
			path.SetPoint(13, new Vector2(-0.10831082f, 0.3373939f));
			path.SetPoint(14, new Vector2(-0.11349905f, 0.33179522f));
			path.SetPoint(15, new Vector2(-0.12046796f, 0.32816958f));
			path.SetPoint(16, new Vector2(-0.12869096f, 0.32631779f));
			path.SetPoint(17, new Vector2(-0.13764024f, 0.32603705f));
			path.SetPoint(18, new Vector2(-0.15561044f, 0.32938099f));
			path.SetPoint(19, new Vector2(-0.170155f, 0.33658779f));
			path.SetPoint(20, new Vector2(-0.18749875f, 0.35290074f));
			path.SetPoint(21, new Vector2(-0.19585192f, 0.36102176f));
			path.SetPoint(22, new Vector2(-0.19771142f, 0.3579967f));
			path.SetPoint(23, new Vector2(-0.1975933f, 0.35472822f));
			path.SetPoint(24, new Vector2(-0.19365092f, 0.34783232f));
			path.SetPoint(25, new Vector2(-0.1884841f, 0.34108009f));
			path.SetPoint(26, new Vector2(-0.18654732f, 0.33521903f));
			path.SetPoint(27, new Vector2(-0.18941033f, 0.3310248f));
			path.SetPoint(28, new Vector2(-0.19473678f, 0.3306011f));
			path.SetPoint(29, new Vector2(-0.20234214f, 0.3311522f));
			path.SetPoint(30, new Vector2(-0.21203953f, 0.32988536f));
			path.SetPoint(31, new Vector2(-0.22364514f, 0.32400751f));
			path.SetPoint(32, new Vector2(-0.23696974f, 0.31072587f));
			path.SetPoint(33, new Vector2(-0.25183034f, 0.28724647f));
			path.SetPoint(34, new Vector2(-0.26804f, 0.25077704f));
			path.SetPoint(35, new Vector2(-0.27486396f, 0.22274505f));
			path.SetPoint(36, new Vector2(-0.2783211f, 0.1963173f));
			path.SetPoint(37, new Vector2(-0.27939998f, 0.16895868f));
			path.SetPoint(38, new Vector2(-0.2789968f, 0.14027998f));
			path.SetPoint(39, new Vector2(-0.2764738f, 0.11097995f));
			path.SetPoint(40, new Vector2(-0.27119398f, 0.08175658f));
			path.SetPoint(41, new Vector2(-0.262518f, 0.05330892f));
			path.SetPoint(42, new Vector2(-0.24981082f, 0.02633518f));
			path.SetPoint(43, new Vector2(-0.23243427f, 0.0015332982f));
			path.SetPoint(44, new Vector2(-0.20975114f, -0.020396357f));
			path.SetPoint(45, new Vector2(-0.18946648f, -0.03496682f));
			path.SetPoint(46, new Vector2(-0.17738987f, -0.042488977f));
			path.SetPoint(47, new Vector2(-0.16769394f, -0.047058824f));
			path.SetPoint(48, new Vector2(-0.15701605f, -0.04926901f));
			path.SetPoint(49, new Vector2(-0.14625765f, -0.049469682f));
			path.SetPoint(50, new Vector2(-0.13609208f, -0.04731711f));
			path.SetPoint(51, new Vector2(-0.12718625f, -0.04246474f));
			// This vertex and the next are far from their neighbours, about 0.107 apart in x and
			// 0.05 in y. They form a long straight edge rather than a smooth curve.
			path.SetPoint(52, new Vector2(-0.11899404f, -0.032714066f));
			path.SetPoint(53, new Vector2(-0.114115f, -0.020916156f));
			path.SetPoint(54, new Vector2(-0.110901f, -0.00475894f));
			path.SetPoint(55, new Vector2(-0.11192793f, -0.00015797247f));
			path.SetPoint(56, new Vector2(-0.11412807f, 0.0028194196f));
			path.SetPoint(57, new Vector2(-0.12029482f, 0.005982745f));
			path.SetPoint(58, new Vector2(-0.12590211f, 0.008896996f));
			path.SetPoint(59, new Vector2(-0.12808278f, 0.013595006f));
			path.SetPoint(60, new Vector2(-0.12918077f, 0.0156056F));
			path.SetPoint(61, new Vector2(-0.13189685f, 0.017013267f));
			path.SetPoint(62, new Vector2(-0.14035334f, 0.01688105f));
			path.SetPoint(63, new Vector2(-0.14405198f, 0.017247474f));
			path.SetPoint(64, new Vector2(-0.1446502f, 0.019293703f));
			path.SetPoint(65, new Vector2(-0.13877022f, 0.0214614f));
			path.SetPoint(66, new Vector2(-0.135348f, 0.023485573f));
			path.SetPoint(67, new Vector2(-0.13407175f, 0.027580016f));
			path.SetPoint(68, new Vector2(-0.13297268f, 0.036164483f));
			path.SetPoint(69, new Vector2(-0.12869097f, 0.042990388f));
			path.SetPoint(70, new Vector2(-0.12186928f, 0.047743076f));
			path.SetPoint(71, new Vector2(-0.113150014f, 0.05010502f));
			path.SetPoint(72, new Vector2(-0.10295601f, 0.04990112f));
			path.SetPoint(73, new Vector2(-0.09422316f, 0.04690767f));
			path.SetPoint(74, new Vector2(-0.08767342f, 0.04124648f));
			path.SetPoint(75, new Vector2(-0.08402585f, 0.033033875f));
			path.SetPoint(76, new Vector2(-0.08445011f, 0.023165396f));
			path.SetPoint(77, new Vector2(-0.08648219f, 0.018654785f));
			path.SetPoint(78, new Vector2(-0.08985141f, 0.015049778f));
			path.SetPoint(79, new Vector2(-0.09479193f, 0.0100120045f));
			path.SetPoint(80, new Vector2(-0.09743711f, 0.0043350007f));
			path.SetPoint(81, new Vector2(-0.09406589f, -0.0034771897f));
			path.SetPoint(82, new Vector2(-0.08950066f, -0.011081479f));
			path.SetPoint(83, new Vector2(-0.08680984f, -0.015113525f));
			path.SetPoint(84, new Vector2(-0.0838076f, -0.015813754f));
			path.SetPoint(85, new Vector2(-0.074021426f, -0.011325066f));
			path.SetPoint(86, new Vector2(0.03290292f, 0.03990886f));
			path.SetPoint(87, new Vector2(0.085198644f, 0.064279376f));
			path.SetPoint(88, new Vector2(0.08704031f, 0.066394475f));
			path.SetPoint(89, new Vector2(0.08716851f, 0.06990151f));
			path.SetPoint(90, new Vector2(0.08393989f, 0.07943536f));
			path.SetPoint(91, new Vector2(0.075141005f, 0.09693618f));
			path.SetPoint(92, new Vector2(0.074245535f, 0.105348514f));
			path.SetPoint(93, new Vector2(0.07768974f, 0.11303788f));
			path.SetPoint(94, new Vector2(0.08473907f, 0.119866884f));
			path.SetPoint(95, new Vector2(0.094663486f, 0.1256991f));
			path.SetPoint(96, new Vector2(0.10449778f, 0.12830536f));
			path.SetPoint(97, new Vector2(0.111952464f, 0.1261869f));
			path.SetPoint(98, new Vector2(0.118242924f, 0.120576455f));
			path.SetPoint(99, new Vector2(0.124592875f, 0.11270164f));
			path.SetPoint(100, new Vector2(0.13988954f, 0.09030355f));
			path.SetPoint(101, new Vector2(0.15197559f, 0.06754692f));
			path.SetPoint(102, new Vector2(0.16127262f, 0.0459174f));
			path.SetPoint(103, new Vector2(0.16154505f, 0.040115052f));
			path.SetPoint(104, new Vector2(0.15882114f, 0.03484755f));
			path.SetPoint(105, new Vector2(0.15205698f, 0.0289158f));
			path.SetPoint(106, new Vector2(0.14265773f, 0.024239514f));
			path.SetPoint(107, new Vector2(0.13256691f, 0.021315845f));
			path.SetPoint(108, new Vector2(0.12372425f, 0.020641965f));
			path.SetPoint(109, new Vector2(0.11838262f, 0.02339498f));
			path.SetPoint(110, new Vector2(0.11314283f, 0.029861755f));
			path.SetPoint(111, new Vector2(0.10108296f, 0.048523836f));
			path.SetPoint(112, new Vector2(0.09590386f, 0.0539614f));
			path.SetPoint(113, new Vector2(0.08849475f, 0.05423801f));
			path.SetPoint(114, new Vector2(0.04852241f, 0.037913786f));
			path.SetPoint(115, new Vector2(-0.07734068f, -0.02479999f));
			path.SetPoint(116, new Vector2(-0.080282776f, -0.028452484f));
			path.SetPoint(117, new Vector2(-0.08073529f, -0.03326988f));
			path.SetPoint(118, new Vector2(-0.07859303f, -0.042464905f));
			path.SetPoint(119, new Vector2(-0.074646376f, -0.056703493f));
			path.SetPoint(120, new Vector2(-0.07043645f, -0.06399763f));
			path.SetPoint(121, new Vector2(-0.06511829f, -0.0672072f));
			path.SetPoint(122, new Vector2(-0.025777474f, -0.08329101f));
			path.SetPoint(123, new Vector2(0.008772211f, -0.0997067f));
			path.SetPoint(124, new Vector2(0.040661526f, -0.117924626f));
			path.SetPoint(125, new Vector2(0.070964755f, -0.13849068f));
			path.SetPoint(126, new Vector2(0.100753726f, -0.16195051f));
			path.SetPoint(127, new Vector2(0.124245834f, -0.18577506f));
			path.SetPoint(128, new Vector2(0.1444555f, -0.21352883f));
			path.SetPoint(129, new Vector2(0.16139658f, -0.24307585f));
			path.SetPoint(130, new Vector2(0.17508496f, -0.2722808f));
			path.SetPoint(131, new Vector2(0.18821965f, -0.29763577f));
			path.SetPoint(132, new Vector2(0.20501853f, -0.31934965f));
			path.SetPoint(133, new Vector2(0.21492067f, -0.32858063f));
			path.SetPoint(134, new Vector2(0.22589342f, -0.3365898f));
			path.SetPoint(135, new Vector2(0.23798655f, -0.343272f));
			path.SetPoint(136, new Vector2(0.25125253f, -0.34852266f));
			path.SetPoint(137, new Vector2(0.26065582f, -0.35044697f));
			path.SetPoint(138, new Vector2(0.2716429f, -0.35104126f));
			path.SetPoint(139, new Vector2(0.29464605f, -0.34947836f));
			path.SetPoint(140, new Vector2(0.30961645f, -0.34562635f));
			path.SetPoint(141, new Vector2(0.32629508f, -0.3365661f));
			path.SetPoint(142, new Vector2(0.334081f, -0.32928658f));
			path.SetPoint(143, new Vector2(0.33703375f, -0.32401395f));
			path.SetPoint(144, new Vector2(0.33818823f, -0.31747854f));
			path.SetPoint(145, new Vector2(0.3370136f, -0.3115338f));
			path.SetPoint(146, new Vector2(0.33411303f, -0.30582798f));
			path.SetPoint(147, new Vector2(0.329141f, -0.30095887f));
			path.SetPoint(148, new Vector2(0.32175413f, -0.2975215f));
			path.SetPoint(149, new Vector2(0.31420267f, -0.2963814f));
			path.SetPoint(150, new Vector2(0.30626795f, -0.2972876f));
			path.SetPoint(151, new Vector2(0.28714484f, -0.3048319f));
			path.SetPoint(152, new Vector2(0.26117596f, -0.32033074f));
			path.SetPoint(153, new Vector2(0.25361157f, -0.32335347f));
			path.SetPoint(154, new Vector2(0.24630019f, -0.32463777f));
			path.SetPoint(155, new Vector2(0.23958328f, -0.32348847f));
			path.SetPoint(156, new Vector2(0.23380035f, -0.31920794f));
			path.SetPoint(157, new Vector2(0.23002596f, -0.31088816f));
			path.SetPoint(158, new Vector2(0.23002596f, -0.30649465f));
			path.SetPoint(159, new Vector2(0.23205653f, -0.30317688f));
			path.SetPoint(160, new Vector2(0.23479737f, -0.30276972f));
			path.SetPoint(161, new Vector2(0.23662156f, -0.30520058f));
			path.SetPoint(162, new Vector2(0.23833807f, -0.31083742f));
			path.SetPoint(163, new Vector2(0.2406405f, -0.3139893f));
			path.SetPoint(164, new Vector2(0.24388416f, -0.3146117f));
			path.SetPoint(165, new Vector2(0.2520156f, -0.31058252f));
			path.SetPoint(166, new Vector2(0.26664415f, -0.2975864f));
			path.SetPoint(167, new Vector2(0.28668872f, -0.28293583f));
			path.SetPoint(168, new Vector2(0.29790652f, -0.27792284f));
			path.SetPoint(169, new Vector2(0.3117778f, -0.27491334f));
			path.SetPoint(170, new Vector2(0.3258922f, -0.2746397f));
			path.SetPoint(171, new Vector2(0.33790153f, -0.27706775f));
			path.SetPoint(172, new Vector2(0.34786943f, -0.28160045f));
			path.SetPoint(173, new Vector2(0.35585844f, -0.28763858f));
			path.SetPoint(174, new Vector2(0.36193246f, -0.294591f));
			path.SetPoint(175, new Vector2(0.366152673f, -0.301858F));
			path.SetPoint(176, new Vector2(0.36929256f, -0.31495386f));
			path.SetPoint(177, new Vector2(0.36769926f, -0.32784924f));
			path.SetPoint(178, new Vector2(0.36360848f, -0.3398437f));
			path.SetPoint(179, new Vector2(0.35709637f, -0.35082984f));
			path.SetPoint(180, new Vector2(0.34824133f, -0.36069572f));
			path.SetPoint(181, new Vector2(0.33711717f, -0.3693332f));
			path.SetPoint(182, new Vector2(0.32380334f, -0.37663093f));
			path.SetPoint(183, new Vector2(0.30837417f, -0.3824804f));
			path.SetPoint(184, new Vector2(0.29090825f, -0.38677118f));
			path.SetPoint(185, new Vector2(0.25747061f, -0.39050764f));
			path.SetPoint(186, new Vector2(0.22679573f, -0.38865727f));
			path.SetPoint(187, new Vector2(0.19743027f, -0.3815537f));
			path.SetPoint(188, new Vector2(0.16792098f, -0.3695414f));
			path.SetPoint(189, new Vector2(0.1383541f, -0.3529097f));
			path.SetPoint(190, new Vector2(0.1232901f, -0.34182018f));
			path.SetPoint(191, new Vector2(0.1079657f, -0.3282162f));
			path.SetPoint(192, new Vector2(0.10329069f, -0.32200903f));
			path.SetPoint(193, new Vector2(0.10093574f, -0.31522796f));
			path.SetPoint(194, new Vector2(0.10065343f, -0.30051807f));
			path.SetPoint(195, new Vector2(0.102052906f, -0.28523576f));
			path.SetPoint(196, new Vector2(0.10180063f, -0.27774015f));
			path.SetPoint(197, new Vector2(0.100071025f, -0.27053145f));
			path.SetPoint(198, new Vector2(0.10033066f, -0.26968518f));
			path.SetPoint(199, new Vector2(0.100071025f, -0.2704991f));
			path.SetPoint(200, new Vector2(0.095661296f, -0.28431177f));
			path.SetPoint(201, new Vector2(0.09581494f, -0.28424618f));
			path.SetPoint(202, new Vector2(0.096866724f, -0.28144765f));
			path.SetPoint(203, new Vector2(0.089678f, -0.31718892f));
			path.SetPoint(204, new Vector2(0.08369966f, -0.35319144f));
			path.SetPoint(205, new Vector2(0.080595355f, -0.36768138f));
			path.SetPoint(206, new Vector2(0.07753296f, -0.37450358f));
			path.SetPoint(207, new Vector2(0.07242234f, -0.37996f));
			path.SetPoint(208, new Vector2(0.064763156f, -0.3833995F));
			path.SetPoint(209, new Vector2(0.056048586f, -0.38446164f));
			path.SetPoint(210, new Vector2(0.03873654f, -0.3824531f));
			path.SetPoint(211, new Vector2(0.031418356f, -0.3786889f));
			path.SetPoint(212, new Vector2(0.027205418f, -0.37212168f));
			path.SetPoint(213, new Vector2(0.023086736f, -0.35611957f));
			path.SetPoint(214, new Vector2(0.019632486f, -0.33807498f));
			path.SetPoint(215, new Vector2(0.018016f, -0.31973937f));
			path.SetPoint(216, new Vector2(0.01708297f, -0.3017155f));
			path.SetPoint(217, new Vector2(0.017477296f, -0.29313418f));
			path.SetPoint(218, new Vector2(0.01938373f, -0.28408023f));
			path.SetPoint(219, new Vector2(0.02299703f, -0.277584f));
			path.SetPoint(220, new Vector2(0.030009025f, -0.26914433f));
			path.SetPoint(221, new Vector2(0.038998196f, -0.26123787f));
			path.SetPoint(222, new Vector2(0.04853963f, -0.2563464f));
			path.SetPoint(223, new Vector2(0.034364535f, -0.26141262f));
			path.SetPoint(224, new Vector2(0.02402312f, -0.26758705f));
			path.SetPoint(225, new Vector2(0.016872924f, -0.27472457f));
			path.SetPoint(226, new Vector2(0.012271104f, -0.28268248f));
			path.SetPoint(227, new Vector2(0.008141096f, -0.30047923f));
			path.SetPoint(228, new Vector2(0.006494446f, -0.31982434f));
			path.SetPoint(229, new Vector2(0.0034259474f, -0.35983434f));
			path.SetPoint(230, new Vector2(-0.0004450298f, -0.399789f));
			path.SetPoint(231, new Vector2(-0.0025459984f, -0.41175854f));
			path.SetPoint(232, new Vector2(-0.0063035542f, -0.42320517f));
			path.SetPoint(233, new Vector2(-0.013144614f, -0.43244076f));
			path.SetPoint(234, new Vector2(-0.018167967f, -0.43570396f));
			path.SetPoint(235, new Vector2(-0.024497f, -0.43778247f));
			path.SetPoint(236, new Vector2(-0.03635662f, -0.43935445f));
			path.SetPoint(237, new Vector2(-0.051031265f, -0.4393051f));
			path.SetPoint(238, new Vector2(-0.06485777f, -0.43622667f));
			path.SetPoint(239, new Vector2(-0.07030805f, -0.43311204f));
			path.SetPoint(240, new Vector2(-0.07417157f, -0.42871153f));
			path.SetPoint(241, new Vector2(-0.078913626f, -0.41613227f));
			path.SetPoint(242, new Vector2(-0.08086702f, -0.40288827f));
			path.SetPoint(243, new Vector2(-0.090415044f, -0.33334062f));
			path.SetPoint(244, new Vector2(-0.096101706f, -0.28464296F));
			path.SetPoint(245, new Vector2(-0.098308074f, -0.27768278f));
			path.SetPoint(246, new Vector2(-0.10410249f, -0.27264342f));
			path.SetPoint(247, new Vector2(-0.10671213f, -0.27184567f));
			path.SetPoint(248, new Vector2(-0.10868776f, -0.27260885f));
			path.SetPoint(249, new Vector2(-0.111109045f, -0.27722728f));
			path.SetPoint(250, new Vector2(-0.11240902f, -0.2877189f));
			path.SetPoint(251, new Vector2(-0.117455676f, -0.33119443f));
			path.SetPoint(252, new Vector2(-0.12579878f, -0.3743158f));
			path.SetPoint(253, new Vector2(-0.12854599f, -0.38774253f));
			path.SetPoint(254, new Vector2(-0.13125239f, -0.39394897f));
			path.SetPoint(255, new Vector2(-0.13599609f, -0.39869688f));
			path.SetPoint(256, new Vector2(-0.14625062f, -0.40236545f));
			path.SetPoint(257, new Vector2(-0.15734136f, -0.40315315f));
			path.SetPoint(258, new Vector2(-0.17172964f, -0.40176457f));
			path.SetPoint(259, new Vector2(-0.18135785f, -0.39793447f));
			path.SetPoint(260, new Vector2(-0.18774408f, -0.39132383f));
			path.SetPoint(261, new Vector2(-0.19240616f, -0.38159382f));
			path.SetPoint(262, new Vector2(-0.20838709f, -0.33656165f));
			path.SetPoint(263, new Vector2(-0.22018264f, -0.29061592f));
			// The last vertex lies within a few hundred-thousandths of point 0, so the outline
			// ends almost exactly where it started.
			path.SetPoint(264, new Vector2(-0.224f, -0.27186814f));
			path.SetPoint(265, new Vector2(-0.2266231f, -0.24790124f));
			path.SetPoint(266, new Vector2(-0.22592115f, -0.23986606f));
			path.SetPoint(267, new Vector2(-0.22313805f, -0.23422205f));
			path.SetPoint(268, new Vector2(-0.21870482f, -0.23076424f));
			path.SetPoint(269, new Vector2(-0.21305741f, -0.22928432f));
			path.SetPoint(270, new Vector2(-0.19984695f, -0.23142591f));
			path.SetPoint(271, new Vector2(-0.18697424f, -0.23898858f));
			path.SetPoint(272, new Vector2(-0.17163175f, -0.24842057f));
			path.SetPoint(273, new Vector2(-0.16283187f, -0.25194007f));
			path.SetPoint(274, new Vector2(-0.15555897f, -0.25316358f));
			path.SetPoint(275, new Vector2(-0.19092492f, -0.22552592f));
			path.SetPoint(276, new Vector2(-0.22340368f, -0.19539158f));
			path.SetPoint(277, new Vector2(-0.2528366f, -0.16292202f));
			path.SetPoint(278, new Vector2(-0.27906814f, -0.128280044f));
			path.SetPoint(279, new Vector2(-0.3019383f, -0.09162886f));
			path.SetPoint(280, new Vector2(-0.321289F, -0.053129616f));
			path.SetPoint(281, new Vector2(-0.3369636f, -0.012947053f));
			path.SetPoint(282, new Vector2(-0.34880402f, 0.028757332f));
			path.SetPoint(283, new Vector2(-0.35738057f, 0.0741732f));
			path.SetPoint(284, new Vector2(-0.3616713f, 0.120236436f));
			path.SetPoint(285, new Vector2(-0.36092595f, 0.1663962f));
			path.SetPoint(286, new Vector2(-0.35439482f, 0.21210374f));
			path.SetPoint(287, new Vector2(-0.34176555f, 0.25653002f));
			path.SetPoint(288, new Vector2(-0.32328057f, 0.29929283f));
			path.SetPoint(289, new Vector2(-0.29922298f, 0.33954447f));
			path.SetPoint(290, new Vector2(-0.26987902f, 0.37643716f));
			path.SetPoint(291, new Vector2(-0.2695714f, 0.37674496f));
			path.SetPoint(292, new Vector2(-0.26952815f, 0.37678796f));
			path.SetPoint(293, new Vector2(-0.23545217f, 0.41317153f));
			path.SetPoint(294, new Vector2(-0.22191813f, 0.42474958f));
			path.SetPoint(295, new Vector2(-0.21007675f, 0.43278995f));
			path.SetPoint(296, new Vector2(-0.19944642f, 0.43794495f));
			path.SetPoint(297, new Vector2(-0.18954242f, 0.44086823f));
			path.SetPoint(298, new Vector2(-0.16998726f, 0.44263214f));

			// Multiplies every stored point by 10 before filling, so the geometry is built at ten
			// times the listed size. The sprite below divides size by 10 to make up for it. The
			// loop runs over path.count rather than a literal, so it follows the count given to
			// the FPath constructor.
			for (int i = 0; i < path.count; i++)
			{
				// Reads each point back, scales it and writes it in place. Point 0, for example,
				// goes from (-0.16996378, 0.44263248) to about (-1.6996378, 4.4263248).
				path.SetPoint(i, path.GetPoint(i) * 10f);
			}

			// The concave fill turns the closed outline into filled geometry in one piece. The
			// result is the only thing kept; the FPath itself is not stored anywhere, so the
			// vertex data above is rebuilt only if dpcGeo is null again.
			dpcGeo = path.Fill(FFillType.Concave, null, true);
		}

		// Every call returns a new sprite, but all of them share dpcGeo. Scale is size / 10
		// because the vertices were enlarged by 10. With size 2, scale is 0.2, and point 0's
		// stored y of about 4.43 works out to the same 0.885 it would be as the listed 0.4426
		// times 2. That matches GetEmail, which uses size directly. All sprites go into the
		// scene's MenuDetailPartitionId partition with the Standard shader. Layer defaults to 1.
		return new FInstancedGeoSprite(dpcGeo, Main.Instance.Scene.MenuDetailPartitionId, layer, FInstancedGeoShader.Standard)
		{
			scale = size / 10f,
			color = fillColor
		};
	}

	/// <summary>
	/// GetEmail returns a new FInstancedGeoSprite that references the cached email envelope geometry,
	/// building the geometry on the first request.
	/// </summary>
	/// <param name="size">Size.</param>
	/// <param name="fillColor">Fill color.</param>
	/// <param name="layer">Layer.</param>
	public FInstancedGeoSprite GetEmail(float size, Color32 fillColor, int layer = 1)
	{
		// Same lazy-build rule as GetDPC. Once emailGeo holds the merged geometry, later calls
		// skip both fills and the merge.
		if (emailGeo == null)
		{
			// One 5-point path is reused for both parts of the envelope. The same five indices are
			// overwritten for the second shape after the first has been filled.
			var path = new FPath(5, true);
			// First shape: point 0 at (0, -0.0613) is the bottom of a V dipping between the two
			// upper corners at y 0.1939. The lower corners sit at y -0.2334, and the sides are at
			// x plus or minus 0.3501. The V is why a concave fill is used here.
			path.SetPoint(0, new Vector2(0.000005f, -0.06130138f));
			path.SetPoint(1, new Vector2(0.35012755f, 0.19386482f));
			path.SetPoint(2, new Vector2(0.35012755f, -0.23338875f));
			path.SetPoint(3, new Vector2(-0.35011992f, -0.23338875f));
			path.SetPoint(4, new Vector2(-0.35011992f, 0.19386482f));
			// This fill must run before the SetPoint calls below overwrite the path. Otherwise
			// both fills would read the second shape and the body would be lost. The result
			// becomes emailGeo itself, so the second shape is merged into it rather than kept on
			// its own.
			emailGeo = path.Fill(FFillType.Concave, null, true);
			// Second shape: a flat top edge at y 0.2334, above the body's corners at 0.1939, from
			// x -0.3308 to 0.3308. It narrows to a point at (0, -0.0183). That point is 0.043
			// above the body's V at -0.0613, so a thin unfilled band runs between the two shapes.
			path.SetPoint(0, new Vector2(-0.33081414f, 0.23339937f));
			path.SetPoint(1, new Vector2(0.33081746f, 0.23339937f));
			path.SetPoint(2, new Vector2(0.33081746f, 0.22153138f));
			path.SetPoint(3, new Vector2(0f, -0.018315928f));
			path.SetPoint(4, new Vector2(-0.330816f, 0.22153062f));
			// Filled with TriangleFanMidpoint rather than Concave. The result is only used to be
			// merged into emailGeo below.
			var fillTris = path.Fill(FFillType.TriangleFanMidpoint, null, true);
			
			// Merges the second shape into emailGeo, so the one cached FGeo carries both parts and
			// a single sprite draws the whole envelope. This happens inside the null-check block,
			// so the merge runs only once per GeoFactory.
			emailGeo.AddGeo(fillTris);
			
		}

		// Unlike GetDPC, scale is size as given, because these vertices were never multiplied by
		// 10. With size 1, the body spans about 0.70 across and 0.47 high including the top shape.
		// Each call returns a new sprite sharing emailGeo, in the same partition with the same
		// shader as GetDPC.
		return new FInstancedGeoSprite(emailGeo, Main.Instance.Scene.MenuDetailPartitionId, layer, FInstancedGeoShader.Standard)
		{
			scale = size,
			color = fillColor
		};
	}
}
