/*
 * Runs the award screen shown between weeks, where the player picks new locomotives first and then
 * other assets, one panel at a time. HandleTransitionIn resets the per-visit pick counts and sets
 * the title. It reads the pending locomotive and asset counts from the game, turns any forced
 * asset types into fixed definitions, and builds the first panel. Each button press reaches
 * OnAsset, which unlocks the picked upgrade and then builds the next locomotive panel, the next
 * asset panel, or sets the game screen to none. Leaving the screen starts the next week.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Metro;

public class NewAssetScreen : BlurredInGameScreen
{
	static DeviceVariable<Font> TitleFont = new DeviceVariable<Font>( new Font[] { 
		FontDatabase.Helvetica45Bold,
		FontDatabase.Helvetica65Bold,
	});
	static DeviceVariable<Font> ParagraphFont = new DeviceVariable<Font>( new Font[] { 
		FontDatabase.Helvetica18,
		FontDatabase.Helvetica24,
	});
	/// <summary>
	/// Used in place of ParagraphFont when FontDatabase.UseBigFonts is set.
	/// </summary>
	static Font ParagraphFontBig = FontDatabase.Helvetica22;
	
	static DeviceVariable<float> PanelWidth = new DeviceVariable<float>( new float[] { 
		350,
		450,
	});
	static DeviceVariable<Vector2> TextPosition = new DeviceVariable<Vector2>( new Vector2[] { 
		new Vector2(0, 120),
		new Vector2(0, 155),
	});
	static DeviceVariable<Vector2> AssetPosition = new DeviceVariable<Vector2>( new Vector2[] { 
		new Vector2(0, 0),
		new Vector2(0, -35),
	});
	UI.Panel textPanel;
	UI.Label title;
	UI.Label assetBlurb;
	NewAssetPanel newAssetPanel;
	
	/// <summary>
	/// Locomotive panels still to show; BuildLocomotivePanel decrements it after each build.
	/// </summary>
	int locomotiveChoiceCount;
	/// <summary>
	/// Asset panels still to show, taken from PendingAssetCount; each asset panel build decrements
	/// it, and OnAsset uses it to rotate custom panel indexes.
	/// </summary>
	int assetChoiceCount;
	
	/// <summary>
	/// Kept so HandleLocaleChanged can re-localize the blurb of the current panel.
	/// </summary>
	StringKey blurbKey = StringId.NONE;
	/// <summary>
	/// Precomputed locomotive type and count pairs; BuildLocomotivePanel shows and removes one
	/// entry per panel.
	/// </summary>
	List<AssetChoice> fixedLocomotiveChoices = new List<AssetChoice>();
	/// <summary>
	/// When non-null, the next asset panel shows these definitions instead of a random draw and
	/// then resets this to null, so the list serves exactly one panel.
	/// </summary>
	List<UpgradeDefinition> fixedAssetChoices = null;
	
	protected override bool AssetPanelShouldBeVisible
	{
		get
		{
			return true;
		}
	}
	
	public NewAssetScreen ( Game game ) : base ( game )
	{
		bool rightToLeft = LocaleDatabase.Instance.CurrentLocale.TextDirection ==
				TextDirection.RIGHT_TO_LEFT;
		textPanel = new UI.Panel( theme, PanelWidth, false, null );
		// The week number here is a placeholder; HandleTransitionIn and HandleLocaleChanged set
		// the real title.
		title = textPanel.AddTitle( 
			new StringKey( StringId.NEW_WEEK_TITLE, 
				new Dictionary<StringParameterId, string> { 
					{ StringParameterId.WEEK, (2).ToString() }, 
			}),
			TitleFont, UI.TextHeight.LINE, 10, 10 );
		assetBlurb = textPanel.AddParagraph(
			new LocalizedString( LocaleDatabase.Instance.CurrentLocale, ""),
			FontDatabase.UseBigFonts ? ParagraphFontBig : ParagraphFont,
			UI.TextJustification.Left, 4, 4 );
		textPanel.Build( 0, 1 );
		Frame.AddPanel( textPanel, TextPosition );
		
		if ( rightToLeft )
		{
			// Text justification doesn't work for RTL languages so just by hand align the text box contents to the right
			title.anchorX = 1;
			// With the anchor on the right edge, shifting by the panel width puts the text's right
			// edge at the panel's right side.
			title.x += PanelWidth;
			assetBlurb.anchorX = 1;
			assetBlurb.x += PanelWidth;
		}
	}
	
	/// <summary>
	/// Counts units of this type picked since the last HandleTransitionIn, indexed by the enum
	/// value.
	/// </summary>
	public int GetChosenAssetCount( AssetType type )
	{
		return chosenAssetsCount[(int)type];
	}
	
	public override void HandleLocaleChanged ( Locale newLocale )
	{
		// Same title rule as HandleTransitionIn, so a locale switch keeps the same wording; with
		// ClosestWeek 3 the title shows week 4.
		StringKey titleText = subjectGame.AreAwardsBasedOnMilestones ? 
			StringId.EFFICIENCY_MILESTONE :
			new StringKey( StringId.NEW_WEEK_TITLE, 
				new Dictionary<StringParameterId, string> { 
					{ StringParameterId.WEEK, (subjectGame.City.Clock.ClosestWeek + 1).ToString() }, 
			});
		title.SetText( newLocale.GetString( titleText ) );
		
		// Centres the panel on the wider of title and panel, e.g. a 400-wide title gives x = -200.
		float w = Math.Max( title.textRect.width, textPanel.Dimensions.width );
		textPanel.SetPosition( new Vector2( -w * 0.5f, textPanel.GetPosition().y ) );
		
		if ( newAssetPanel != null )
		{
			newAssetPanel.HandleLocaleChanged ( newLocale );
		}
		
		if ( assetBlurb != null )
		{
			assetBlurb.SetText( newLocale.GetString( blurbKey ) );
		}
	}
		
	/// <summary>
	/// One slot per AssetType value, so every type cast into it must be below 10.
	/// </summary>
	int[] chosenAssetsCount = new int[10];
	public override void HandleTransitionIn(UI.Screen previousScreen) {
		base.HandleTransitionIn(previousScreen);

		// Counts cover a single visit to this screen.
		for (int i = 0; i < chosenAssetsCount.Length; i++) {
			chosenAssetsCount[i] = 0;
		}
        
		StringKey titleText = subjectGame.AreAwardsBasedOnMilestones ? 
			StringId.EFFICIENCY_MILESTONE :
			new StringKey( StringId.NEW_WEEK_TITLE, 
				new Dictionary<StringParameterId, string> { 
					{ StringParameterId.WEEK, (subjectGame.City.Clock.ClosestWeek + 1).ToString() }, 
			});
		title.SetText( LocaleDatabase.Instance.CurrentLocale.GetString( titleText ) );
		
		float w = Math.Max( title.textRect.width, textPanel.Dimensions.width );
		textPanel.SetPosition( new Vector2( -w * 0.5f, textPanel.GetPosition().y ) );
		
		
		assetChoiceCount = subjectGame.PendingAssetCount;
		ConfigureLocomotiveChoices( subjectGame.PendingLocomotiveCount );

		// For each forced type, the first matching definition in upgrade group 1 is kept; types
		// with no match are dropped.
		if (subjectGame.ForcedAssets != null)
		{
			List<AssetType> forcedUpgrades = subjectGame.ForcedAssets;
			fixedAssetChoices = new List<UpgradeDefinition>();

			for (int i = 0; i < forcedUpgrades.Count; i++)
			{
				for (int j = 0; j < subjectGame.City.Definition.GetUnlockableUpgradeCount(1); j++)
				{
					UpgradeDefinition definition = subjectGame.City.Definition.GetUnlockableUpgrade(1, j);
					if (definition.Type == forcedUpgrades[i])
					{
						fixedAssetChoices.Add(definition);
						break;
					}
				}
			}
			// Cleared so the forced set is used on one visit only.
			subjectGame.ForcedAssets = null;
		}
		
		
		// Locomotive panels always come before asset panels.
		if ( locomotiveChoiceCount > 0 ) {
			BuildLocomotivePanel();
		}
		else {
			// A custom city with only one custom definition gets no asset panel here, since index
			// 0 is taken by locomotives.
			if (subjectGame.City.Definition.IsUgc && subjectGame.City.Definition.CustomUpgradeDefinitions != null)
			{
				//start at panel index 1 because 0 is reserved for locomotive
				if (subjectGame.City.Definition.CustomUpgradeDefinitions.Count > 1)
				{
					BuildCustomAssetsPanel(1);
				}
			}
			else
			{
				BuildAssetsPanel();
			}
		}

	}
	
	/// <summary>
	/// Starting the week only on exit means the picks made on this screen are in place before play
	/// resumes.
	/// </summary>
	public override void HandleTransitionOut(UI.Screen nextScreen) {
		base.HandleTransitionOut(nextScreen);
		subjectGame.StartWeek();
	}
	
	/// <summary>
	/// Sets locomotiveChoiceCount and may append to fixedLocomotiveChoices. Zero pending or no free
	/// capacity gives no panels. Several locomotive types with milestone awards share units out by
	/// balancing. Several types otherwise give one randomly drawn panel. A single type gives one
	/// fixed entry.
	/// </summary>
	void ConfigureLocomotiveChoices( int newAssetCount )
	{
		if ( newAssetCount <= 0 )
		{
			locomotiveChoiceCount = 0;
		}
		else
		{
			locomotiveChoiceCount = 1;
			
			CityDefinition definition = subjectGame.City.Definition;
			int maxCount = definition.GetUnlockableUpgradeCount( (int)UpgradeCategory.NEW_LOCOMOTIVES );
			int availableLocomotives = AvailableLocomotives;
			if ( availableLocomotives <= 0 )
			{
				locomotiveChoiceCount = 0;
			}
			else if ( maxCount > 1 )
			{			
				if ( subjectGame.AreAwardsBasedOnMilestones )
				{
					// One unit per pending award, stopping early once capacity is used up.
					for( int i = 0; i < newAssetCount && availableLocomotives > 0; availableLocomotives--, ++i )
					{
						// The largest number of whole sets held by any type, counting units
						// already queued in fixedLocomotiveChoices.
						int greatestLocosInLine = 0;
						for( int j = 0; j < maxCount; ++j )
						{
							UpgradeDefinition choice = definition.GetUnlockableUpgrade( (int)UpgradeCategory.NEW_LOCOMOTIVES, j );
							int choiceCountInLineForThisType = 0;
							for( int k = 0; k < fixedLocomotiveChoices.Count; ++k )
							{
								if ( fixedLocomotiveChoices[k].Type == choice.Type )
								{
									choiceCountInLineForThisType = fixedLocomotiveChoices[k].Count;
									break;
								}
							}

							// Ceiling division: 3 held with a set size of 2 gives (3 + 0 + 1) / 2
							// = 2 sets.
							int curCount = (subjectGame.AssetDatabase.GetChosenAssets( choice.Type ) + choiceCountInLineForThisType + 
								choice.Count - 1) / choice.Count;
							if ( curCount > greatestLocosInLine )
							{
								greatestLocosInLine = curCount;
							}
						}
						
						AssetType bestAssetType = AssetType.None;
						int greatestLack = 0;
						for( int j = 0; j < maxCount; ++j )
						{
							UpgradeDefinition choice = definition.GetUnlockableUpgrade( (int)UpgradeCategory.NEW_LOCOMOTIVES, j );
							int choiceCountInLineForThisType = 0;
							for( int k = 0; k < fixedLocomotiveChoices.Count; ++k )
							{
								if ( fixedLocomotiveChoices[k].Type == choice.Type )
								{
									choiceCountInLineForThisType = fixedLocomotiveChoices[k].Count;
									break;
								}
							}
							// Units a type would need to match that many full sets. For example,
							// with a set size of 2 and 3 held the lack is 4 - 3 = 1, and with a
							// set size of 1 and 1 held it is 2 - 1 = 1.
							int lack = choice.Count * greatestLocosInLine - 
								(subjectGame.AssetDatabase.GetChosenAssets( choice.Type )+ choiceCountInLineForThisType);
							// The strict comparison keeps the earlier definition on ties, so in
							// that example the first type wins.
							if ( bestAssetType == AssetType.None || lack > greatestLack )
							{
								bestAssetType = choice.Type;
								greatestLack = lack;
							}
						}
					

						// The structs are immutable, so adding to a type's count means replacing
						// its entry.
						bool contains = false;
						for( int j = 0; j < fixedLocomotiveChoices.Count; ++j )
						{
							if ( fixedLocomotiveChoices[j].Type == bestAssetType )
							{
								contains = true;
								fixedLocomotiveChoices[j] = new AssetChoice( bestAssetType, fixedLocomotiveChoices[j].Count + 1 );
								break;
							}
						}
						
						if ( !contains )
						{
							fixedLocomotiveChoices.Add( new AssetChoice( bestAssetType, 1 ) );
						}
					}
					// One panel per distinct type queued.
					locomotiveChoiceCount = fixedLocomotiveChoices.Count;
				}
				else
				{
					// newAssetCount and availableLocomotives are both positive here, so this is
					// always 1.
					locomotiveChoiceCount = Mathf.Min( availableLocomotives, Mathf.Min( newAssetCount, 1 ) );
				}
			}
			else
			{
				locomotiveChoiceCount = 1;
				
				UpgradeDefinition locomotiveAsset = definition.GetUnlockableUpgrade( (int)UpgradeCategory.NEW_LOCOMOTIVES, 0 );
				// A None type adds no entry, so BuildLocomotivePanel falls back to drawing choices
				// with GetAssets.
				if ( locomotiveAsset.Type != AssetType.None )
				{
					// With milestones, one unit per award. Otherwise it is the set size times the
					// awards: a set of 2 and 3 awards give 6, which is capped at 4 if only 4 fit.
					int assetsGranted = newAssetCount;
					if ( !subjectGame.AreAwardsBasedOnMilestones )
					{
						assetsGranted = locomotiveAsset.Count * newAssetCount;
					}

					// Custom non-milestone cities grant a single set regardless of the award
					// count.
					if (subjectGame.City != null && subjectGame.City.Definition.IsUgc && !subjectGame.AreAwardsBasedOnMilestones)
					{
						assetsGranted = locomotiveAsset.Count;
					}
					
					assetsGranted = Mathf.Min( assetsGranted, availableLocomotives );
					fixedLocomotiveChoices.Add( new AssetChoice( locomotiveAsset.Type, assetsGranted ) );
				}
			}
		}
	}
	
	void BuildLocomotivePanel()
	{
		if ( newAssetPanel != null )
		{
			Frame.RemovePanel( newAssetPanel, false );
		}
		newAssetPanel = new NewAssetPanel( theme );
		
		// Kept at least 1 so that no button offers zero or fewer units.
		int availableLocomotives = Mathf.Max( 1, AvailableLocomotives );
		
		if ( fixedLocomotiveChoices.Count > 0 )
		{
			// Find locomotive choice with the earliest unlock time
			int bestIndex = 0;
			for( int i = 1; i < fixedLocomotiveChoices.Count; ++i )
			{
				// Loco ordinal increases with unlock time; the lowest ordinal has the earliest unlock time
				if ( fixedLocomotiveChoices[i].Type < fixedLocomotiveChoices[bestIndex].Type )
				{
					bestIndex = i;
				}
			}
			// Caps the offer at free capacity, and the entry is removed whether or not it was
			// capped.
			int count = Mathf.Min( availableLocomotives, fixedLocomotiveChoices[bestIndex].Count );
			newAssetPanel.AddButton( subjectGame.City, fixedLocomotiveChoices[bestIndex].Type, count );
			blurbKey = new StringKey( StringId.NEW_LOCOMOTIVE_BLURB, count );
			fixedLocomotiveChoices.RemoveAt( bestIndex );
		}
		else
		{
			// Generate the set of new asset choices
			List<UpgradeDefinition> assetChoices = GetAssets( (int)UpgradeCategory.NEW_LOCOMOTIVES );
			
			for( int i = 0; i < assetChoices.Count; ++i )
			{
				newAssetPanel.AddButton( subjectGame.City, assetChoices[i].Type, Mathf.Min( availableLocomotives, assetChoices[i].Count ) );
			}
			
			
			if ( assetChoices.Count == 1 )
			{
				blurbKey = new StringKey( StringId.NEW_LOCOMOTIVE_BLURB, Mathf.Min( availableLocomotives, assetChoices[0].Count ) );
			}
			else
			{
				// This is an obsolete string, left in in case there is a pending game with multiple locomotives to choose from
				blurbKey = StringId.NEW_LOCOMOTIVE_CHOICE_BLURB;
			}
		}
		
		// The press on this panel drives the rest of the flow through OnAsset.
		newAssetPanel.SignalAsset += OnAsset;
		newAssetPanel.Build( 0.5f, 0.5f );
		Frame.AddPanel( newAssetPanel, AssetPosition );
		
		assetBlurb.SetText( LocaleDatabase.Instance.CurrentLocale.GetString( blurbKey ) );
		locomotiveChoiceCount--;
	}
	
	/// <summary>
	/// Builds the next primary award panel from fixedAssetChoices or from a random draw, and
	/// replaces any previous panel.
	/// </summary>
	void BuildAssetsPanel()
	{
		if ( newAssetPanel != null )
		{
			Frame.RemovePanel( newAssetPanel, false );
		}
		List<UpgradeDefinition> assetChoices = null;
		if( fixedAssetChoices == null ){
			assetChoices = GetAssets( (int)UpgradeCategory.AWARD_PRIMARY );
		}
		else{
			assetChoices = fixedAssetChoices;
			fixedAssetChoices = null;
		}
		newAssetPanel = new NewAssetPanel( theme );
		newAssetPanel.SignalAsset += OnAsset;
		
		for( int i = 0; i < assetChoices.Count; ++i )
		{
			newAssetPanel.AddButton( subjectGame.City, assetChoices[i].Type, assetChoices[i].Count );
		}
		newAssetPanel.Build( 0.5f, 0.5f );
		Frame.AddPanel( newAssetPanel, AssetPosition );
		blurbKey = assetChoices.Count == 1 ? StringId.NEW_ASSET_BLURB : StringId.NEW_ASSET_CHOICE_BLURB;
		LocalizedString blurb = LocaleDatabase.Instance.CurrentLocale.GetString( blurbKey );
		// The count text is added only while more than one asset panel remains, including this
		// one; with 3 remaining it reports 3.
		if ( assetChoiceCount > 1 )
		{
			StringKey countBlurb = new StringKey( StringId.MULTIPLE_NEW_ASSETS_BLURB, assetChoiceCount,
				new Dictionary<StringParameterId, string> {
					{ StringParameterId.NUM, assetChoiceCount.ToString() },
				}
			);
			blurb.localString += " " + LocaleDatabase.Instance.CurrentLocale.GetString( countBlurb ).localString;
		}
		assetBlurb.SetText( blurb );
		assetChoiceCount--;
	}
	
	/// <summary>
	/// Records the pick, plays the animation, and unlocks one upgrade for each unit on the button.
	/// It then picks the next panel from the remaining counts.
	/// </summary>
	public void OnAsset( NewAssetButton button )
	{
		chosenAssetsCount[(int)button.Type] += button.Count;
		// Constructed for its side effect only.
		new AnimatedAssetCircle( subjectGame, button );
		for( int i = 0; i < button.Count; ++i )
		{
			subjectGame.City.UnlockUpgrade( (int)UpgradeCategory.NEW_LOCOMOTIVES, button.Type );
		}
	
		Profile.Instance.SetAssetChosen( button.Type );

		// More locomotive panels are shown only while free capacity remains, so leftover
		// locomotive awards are dropped when the lines are full.
		if ( locomotiveChoiceCount > 0 && AvailableLocomotives > 0 )
		{
			BuildLocomotivePanel();
		}
		else if ( assetChoiceCount > 0 )
		{
			if(subjectGame.City.Definition.IsUgc && subjectGame.City.Definition.CustomUpgradeDefinitions != null)
			{
				// With no custom asset groups beyond index 0, the screen is set to none even if
				// asset picks remain.
				if (subjectGame.City.Definition.CustomUpgradeDefinitions.Count <= 1)
				{
					subjectGame.Screen = GameScreen.None;
				}
				else
				{
					//indexes start at 1 because 0 is reserved for locomotive purchases
					int index = 1;
					// Rotates through groups 1..totalPanels. With 3 definitions (totalPanels 2)
					// and the count falling 3, 2, 1, the index goes 2, 1, 2.
					int totalPanels = subjectGame.City.Definition.CustomUpgradeDefinitions.Count - 1;
					int remainder = assetChoiceCount % totalPanels;
					if (remainder == 0)
					{
						index = 1;
					}
					else
					{
						index = (totalPanels - remainder) + 1;
					}
					BuildCustomAssetsPanel(index);
				}
			}
			else
			{
				BuildAssetsPanel();
			}
		}
		else
		{
			subjectGame.Screen = GameScreen.None;
		}
	}
	
	/// <summary>
	/// Draws the choices for one upgrade group. An optional crossing comes first, then definitions
	/// drawn by weight from the eligible pool, and the result is sorted.
	/// </summary>
	List<UpgradeDefinition> GetAssets(int assetGroupIndex)
	{
		List<UpgradeDefinition> assetChoices = new List<UpgradeDefinition>();
		
		// Takes the remaining count of the last crossing definition that still has any left.
		int crossingsUnlocked = 0;
		for( int i = 0; i < subjectGame.City.Definition.GetUnlockableUpgradeCount( assetGroupIndex ); ++i )
		{
			UpgradeDefinition definition = subjectGame.City.Definition.GetUnlockableUpgrade( assetGroupIndex, i );
			if ( definition.AnyLeft( subjectGame ) && definition.Type == AssetType.Crossing )
			{
				crossingsUnlocked = definition.NumLeft( subjectGame );
			}
		}
		// Drawn even when no crossing is possible, so it always consumes one value from the game's
		// random source.
		float random = subjectGame.Random.Range( 1.0f );
		if ( crossingsUnlocked > 0 )
		{										// General probability
			bool showCrossing = false;
			// Two or more crossings on hand means no crossing is offered.
			int crossingsAvailable = subjectGame.AssetDatabase.GetAvailableAssets( AssetType.Crossing );
			if ( crossingsAvailable == 0 )
			{								
				// Only some games have stations with unlinked 
				float crossingProbability = 0.7f;		
				for( int i = 0; i < subjectGame.City.StationCount; i++ )
				{
					if ( subjectGame.City.GetStation( i ).LinkStops.Count == 0 )
					{
						crossingProbability = 0.95f;
						break;
					}
				}
					
				showCrossing = random < crossingProbability;
			}
			else if ( crossingsAvailable == 1 )
			{							// After we have 1 probably give a choice 
				showCrossing = random < 0.4f;
			}
						
			if ( showCrossing )
			{
				assetChoices.Add( subjectGame.City.Definition.GetUnlockableUpgrade( assetGroupIndex, AssetType.Crossing ) );
			}
		}
		
		// Eligible definitions, with their summed weight for the draw below.
		List<UpgradeDefinition> choicePool = new List<UpgradeDefinition>();
		float choicePoolWeight = 0.0f;
		for( int i = 0; i < subjectGame.City.Definition.GetUnlockableUpgradeCount( assetGroupIndex ); ++i )
		{
			UpgradeDefinition definition = subjectGame.City.Definition.GetUnlockableUpgrade( assetGroupIndex, i );
			
			// Count -- won't generate an upgrade if none available
			// Week -- we need to make sure the upgrade is unlocked AFTER which to unlock; 
			if ( !assetChoices.Contains( definition ) && definition.AnyLeft( subjectGame ) 
				// Week -- we need to make sure the upgrade is unlocked AFTER which to unlock; 
				// this is the week when it's unlocked
				&& definition.Week <= (subjectGame.City.Clock.Week + 1) )
			{
				// Max Week = week beyond which this upgrade won't be much use anymore
				if ( definition.MaxWeek >= subjectGame.City.Clock.Week ||
					definition.MaxWeek == 0 )
				{
					// Type -- don't want to give a new line if the player already has one; we might let the
					//	game crash because it's already at max lines
					// Game version 1.52, when a second line became available
					//				could cause crash-level bug if player already had 2 lines in old version 
					if ( definition.Type != AssetType.Line ||
						subjectGame.AssetDatabase.GetTotalAssets( AssetType.Line ) + definition.Count <= 
						subjectGame.City.Definition.LineCount )
					{
						choicePool.Add( definition );
						choicePoolWeight += definition.Weight;
					}
				}
			}
		}

		// By default the crossing plus the draws total at most 2 choices. Custom cities may set a
		// per-group option count instead, and a count at or below the choices already made draws
		// nothing.
		int numAssetsCouldUnlock = Math.Min( 2 - assetChoices.Count, choicePool.Count );
		if ( subjectGame.City.Definition.IsUgc && subjectGame.City.Definition.NumberUpgradeOptions != null )
		{
			numAssetsCouldUnlock = Math.Min(subjectGame.City.Definition.NumberUpgradeOptions[assetGroupIndex] - assetChoices.Count, choicePool.Count );
		}
		for( int i = 0; i < numAssetsCouldUnlock; ++i )
		{
			// Walks the pool subtracting weights until the draw reaches zero. With weights 1 and 3
			// and a draw of 2.5, the remainder goes 1.5 then -1.5, which picks the second
			// definition.
			float choice = subjectGame.Random.Range( choicePoolWeight );
			foreach( UpgradeDefinition definition in choicePool )
			{
				choice -= definition.Weight;
				if ( choice <= 0.0f )
				{
					assetChoices.Add( definition );
					// The break right after removal avoids going on enumerating a list that was
					// just modified, and removal prevents the same definition being picked twice.
					choicePool.Remove( definition );
					choicePoolWeight -= definition.Weight;
					break;
				}
			}
		}
		
		// Uses UpgradeDefinition's own comparison for display order.
		assetChoices.Sort();
		return assetChoices;
	}
	
	/// <summary>
	/// Like BuildAssetsPanel, but draws from the custom group given by panelNumber, which must be
	/// above 0 because group 0 holds locomotives.
	/// </summary>
	void BuildCustomAssetsPanel(int panelNumber)
	{
		Metro.Debug.Assert(panelNumber > 0);
		if ( newAssetPanel != null )
		{
			Frame.RemovePanel( newAssetPanel, false );
		}
		List<UpgradeDefinition> assetChoices = null;
		if( fixedAssetChoices == null ){
			assetChoices = GetAssets(panelNumber);
		}else{
			assetChoices = fixedAssetChoices;
			fixedAssetChoices = null;
		}
		newAssetPanel = new NewAssetPanel( theme );
		newAssetPanel.SignalAsset += OnAsset;
		
		for( int i = 0; i < assetChoices.Count; ++i )
		{
			newAssetPanel.AddButton( subjectGame.City, assetChoices[i].Type, assetChoices[i].Count );
		}
		newAssetPanel.Build( 0.5f, 0.5f );
		Frame.AddPanel( newAssetPanel, AssetPosition );
		blurbKey = assetChoices.Count == 1 ? StringId.NEW_ASSET_BLURB : StringId.NEW_ASSET_CHOICE_BLURB;
		LocalizedString blurb = LocaleDatabase.Instance.CurrentLocale.GetString( blurbKey );
		if ( assetChoiceCount > 1 )
		{
			StringKey countBlurb = new StringKey( StringId.MULTIPLE_NEW_ASSETS_BLURB, assetChoiceCount,
				new Dictionary<StringParameterId, string> {
					{ StringParameterId.NUM, assetChoiceCount.ToString() },
				}
			);
			blurb.localString += " " + LocaleDatabase.Instance.CurrentLocale.GetString( countBlurb ).localString;
		}
		assetBlurb.SetText( blurb );
		assetChoiceCount--;
	}
	
	/// <summary>
	/// Immutable pair of a locomotive type and the number of units to offer.
	/// </summary>
	struct AssetChoice
	{
		public AssetType Type { get; private set; }
		public int Count { get; private set; }
		
		public AssetChoice( AssetType type, int count )
		{
			Type = type;
			Count = count;
		}
	};
	
	/// <summary>
	/// Free locomotive slots: the sum of each line's maximum minus all locomotives, shinkansen and
	/// trams held. It can be zero or negative when the lines are full.
	/// </summary>
	int AvailableLocomotives
	{
		get
		{
			int max = 0;
			for ( int i = 0; i < subjectGame.City.Definition.LineCount; ++i )
			{
				max += subjectGame.City.GetMaxLocomotivesPerLine( i );
			}
			return max - subjectGame.AssetDatabase.GetTotalAssets( AssetType.Locomotive ) -
				subjectGame.AssetDatabase.GetTotalAssets( AssetType.Shinkansen ) - 
				subjectGame.AssetDatabase.GetTotalAssets( AssetType.Tram );
		}
	}
}
