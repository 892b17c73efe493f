/*
 * Runs a menu screen that lists user-made cities. City buttons sit on an overlay panel placed
 * through this screen's rotation and scale. A scroll panel's position events move the menu and
 * focus the nearest city, and Update blends colours, sizes and the info panel from the focused
 * button's dock progress. The constructor builds the info panel, the play and UGC panels, the
 * scroll panel and the bottom-left buttons. HandleTransitionIn builds the city buttons, dog ear
 * and stripe on first entry, and HandleTransitionedIn then sets snap points and unlocks input;
 * Update and SelectCity depend on that order. Locale, game mode, profile and theme changes re-run
 * the shared statistics, label-font and play-button refreshes.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;
using Screen = UI.Screen;

/// <summary>
/// Registers itself with the locale database and the profile's game-mode listeners in its
/// constructor, so HandleLocaleChanged and HandleGameModeChanged can arrive at any time after
/// construction.
/// </summary>
public class UgcCityScreen : MenuScreen, ILocalized, IGameModeListener
{
    protected static float CITY_TWEEN_DURATION = 0.6f;
    protected static GoEaseType CITY_TWEEN_EASE_TYPE = GoEaseType.QuadOut;

    /// <summary>
    /// DeviceVariable values are used where a plain Vector2, float or Font is expected. This offset
    /// is shared by the host-station placement, the scroll range and the snap-to-city path in
    /// SelectCity, so all three agree on where a city sits.
    /// </summary>
    private static DeviceVariable<Vector2> stationOffset =
        new DeviceVariable<Vector2>(new Vector2(109, -148), new Vector2(109, -181));

    /// <summary>
    /// A zero offset used only when UpdatePosition measures button positions, unlike stationOffset,
    /// which is used for scroll targets.
    /// </summary>
    private static Vector2 stationScrollOffset = new Vector2(0, 0);
    /// <summary>
    /// Size of the station square, and also the stripe width, the dog-ear corner and the width
    /// budget in GetButtonFlags, so changing it moves all four.
    /// </summary>
    public static DeviceVariable<Vector2> HighlightDimensions = new DeviceVariable<Vector2>(new Vector2(118, 275), new Vector2(140, 318));
    private static DeviceVariable<Vector2> HighlightPosition = new DeviceVariable<Vector2>(new Vector2(0, 0), new Vector2(0, 4));
    private static DeviceVariable<Vector2> InfoPanelPosition = new DeviceVariable<Vector2>(new Vector2(-102, -215), new Vector2(-118, -245));

    private static DeviceVariable<Font> StatisticsLabelFontRegular =
        new DeviceVariable<Font>(FontDatabase.Helvetica18, FontDatabase.Helvetica22);

    private static DeviceVariable<Font> StatisticsValueFontRegular =
        new DeviceVariable<Font>(FontDatabase.Helvetica18Bold, FontDatabase.Helvetica22);

    private static DeviceVariable<Font> StatisticsLabelFontSmall =
        new DeviceVariable<Font>(FontDatabase.Helvetica15, FontDatabase.Helvetica14);

    private static DeviceVariable<Font> StatisticsValueFontSmall =
        new DeviceVariable<Font>(FontDatabase.Helvetica15Bold, FontDatabase.Helvetica14);

    /// <summary>
    /// UpdateStatisticsLabels compares this against the wider of the label-plus-margin and a
    /// four-digit score. Above it, the Small fonts and the Small label positions are used.
    /// </summary>
    private static DeviceVariable<float> StatisticsValueWidthThreshold = new DeviceVariable<float>(67.5f, 80);
    private static DeviceVariable<float> StatisticsValueMargin = new DeviceVariable<float>(5, 9);
    private static Vector2 ScoreLabelPosition = new Vector2(0, 0);
    private static DeviceVariable<Vector2> ScoreLabelSmallPosition = new DeviceVariable<Vector2>(new Vector2(0, 0), new Vector2(0, -5));
    private static DeviceVariable<Vector2> ScoreLabelRightPosition = new DeviceVariable<Vector2>(new Vector2(204, 0), new Vector2(233, 0));

    private static DeviceVariable<Vector2> ScoreLabelSmallRightPosition =
        new DeviceVariable<Vector2>(new Vector2(204, 0), new Vector2(233, -5));

    /// <summary>
    /// Stripe thickness in local units; HandleTransitionIn centres the stripe half this height
    /// above the square's bottom edge.
    /// </summary>
    private static float LocalCityStripeHeight = 6;

    /// <summary>
    /// Shared by every icon circle button here and folded into the bottom-left corner layout, so
    /// one change rescales them all.
    /// </summary>
    private static DeviceVariable<float> LeaderboardButtonScale = new DeviceVariable<float>(1.2f, 1.8f);
    private static DeviceVariable<Vector2> UgcButtonPosition = new DeviceVariable<Vector2>(new Vector2(175, -10), new Vector2(203, -8));
    private static DeviceVariable<Vector2> AchievementButtonOffset = new DeviceVariable<Vector2>(new Vector2(55, 0), new Vector2(80, 0));
    private static DeviceVariable<Vector2> UgcButtonPositionRight = new DeviceVariable<Vector2>(new Vector2(30, -10), new Vector2(38, -8));

    /// <summary>
    /// Starts from the upload button's base position and moves one AchievementButtonOffset step per
    /// button already shown: leftwards in left-to-right locales, rightwards in right-to-left ones.
    /// With (175,-10) and (55,0), two buttons give (65,-10); right-to-left, (30,-10) with two
    /// buttons gives (140,-10).
    /// </summary>
    private Vector2 GetCityDetailButtonPosition(int buttonsToOffset)
    {
        bool rtl = LocaleDatabase.Instance.CurrentLocale.TextDirection == TextDirection.RIGHT_TO_LEFT;
        Vector2 buttonPosition = rtl ? UgcButtonPositionRight : UgcButtonPosition;
        Vector2 buttonOffset = AchievementButtonOffset;

        return buttonPosition - buttonOffset * (buttonsToOffset * (rtl ? -1 : 1));
    }

    private Vector2 AchievementButtonPosition
    {
        get
        {
            // For now, there is only a limited amount of space in this area of the screen,
            // so calculate where to render the button based on how many buttons there are present
            int buttonsAboveAchievemnet = 0;
            // Only visible buttons take a slot. UpdateInfoPanel sets visibility before it reads
            // this property, so the achievement button closes the gap left by hidden buttons.
            if (null != uploadButton && uploadButton.isVisible)
            {
                buttonsAboveAchievemnet++;
            }
            if (null != leaderboardButton && leaderboardButton.isVisible)
            {
                buttonsAboveAchievemnet++;
            }

            return GetCityDetailButtonPosition(buttonsAboveAchievemnet);
        }
    }

    /// <summary>
    /// Slots run upload, then leaderboard, then achievement: the leaderboard shifts one step only
    /// when the upload button is visible.
    /// </summary>
    private Vector2 LeaderboardButtonPosition => GetCityDetailButtonPosition(null != uploadButton && uploadButton.isVisible ? 1 : 0);

    /// <summary>
    /// Shared by the info-panel icon buttons and the city overlay panel; Update advances it every
    /// frame.
    /// </summary>
    private ButtonContext buttonContext = new ButtonContext();
    /// <summary>
    /// Index i here is also scroll snap point i and city location i. The list is filled once, in
    /// HandleTransitionIn.
    /// </summary>
    private List<CityScreenButton> cityButtons = new List<CityScreenButton>();

    private Station hostStation;
    /// <summary>
    /// Screen position captured at the end of the constructor; ButtonPositionToLocal maps back
    /// relative to it, while LocalToButtonPosition uses the current Position.
    /// </summary>
    private Vector2 origin;
    private Panel cityPanel;
    private DogEarButton alternateCityButton;
    private FInstancedGeoSprite localCityStripe;

    private LabelButton playButton;
    private LabelButton modeButton;
    private LabelButton cityScreenButton;

    /// <summary>
    /// The focused button, changed only through FocusCity. It stays null until the first Update
    /// after buttons exist picks the first one.
    /// </summary>
    private CityScreenButton selection;
    /// <summary>
    /// True from HandleTransitionIn or HandleTransitionOut until HandleTransitionedIn, so the
    /// selected button keeps zero focal distance while the screen moves.
    /// </summary>
    private bool lockFocusToSelection = false;

    private FContainer infoPanel;
    private Label scoreLabel;
    private Label scoreValue;
    private IconCircleButton leaderboardButton;
    private IconCircleButton achievementButton;
    private const int ACHIEVEMENT_BUTTON_BOUNCE_DELAY = 3;
    /// <summary>
    /// Seconds until the next achievement-button pulse; any value at or below zero, such as -1,
    /// stops the pulsing.
    /// </summary>
    private float achievementButtonBounceTimer = -1f;
    private IconCircleButton uploadButton;
    private Panel playPanel;
    private Panel ugcPanel;
    private ScrollPanel scrollPanel;

    private ButtonContext bottomLeftContext;
    private IconCircleButton openFolderButton;
    private IconCircleButton steamButton;

    private CircadianColor textColor;
    private CircadianColor backgroundColor;
    private CircadianColor iconColor;
    private FInstancedGeoSprite highlightRectangle;

    private Font statisticsLabelFont;
    private Font statisticsValueFont;

    /// <summary>
    /// Order matters below: playPanel must exist before GetButtonFlags reads its font, and
    /// scoreLabel before scoreValue, whose position comes from the label's text height. Listener
    /// registration comes last because HandleGameModeChanged touches the play buttons and labels.
    /// </summary>
    public UgcCityScreen(Menu menu) : base(menu)
    {
        textColor = new CircadianColor(UI.Constants.BLACK.DayColor, UI.Constants.BLACK.NightColor);
        backgroundColor = new CircadianColor(UI.Constants.CITY_BACKGROUND.DayColor, UI.Constants.CITY_BACKGROUND.NightColor);
        iconColor = new CircadianColor(UI.Constants.WHITE.DayColor, UI.Constants.WHITE.NightColor);

        // Scale and Rotation define the overlay mapping used by LocalToButtonPosition and
        // ButtonPositionToLocal.
        Scale = 0.65f;
        Rotation = 45f;

        SetBackOption(MenuOption.Home, CardinalDirection.WEST, KeyCode.Escape);

        // The menu station this screen anchors to; SetPosition uses it after the panels are built.
        hostStation = Menu.City.GetHostStation(MenuOption.UgcCity);

        // Station square
        highlightRectangle = new FInstancedGeoSprite(GeoFactory.Instance.UnitSquare, Main.Instance.Scene.MenuBackgroundPartitionId, 1, FInstancedGeoShader.Standard);
        highlightRectangle.color = UI.Constants.CITY_BACKGROUND;
        highlightRectangle.scaleX = HighlightDimensions.x;
        highlightRectangle.scaleY = HighlightDimensions.y;
        highlightRectangle.x = HighlightPosition.x;
        highlightRectangle.y = HighlightPosition.y;
        LocalFrame.AddChild(highlightRectangle);

        bool rtl = LocaleDatabase.Instance.CurrentLocale.TextDirection == TextDirection.RIGHT_TO_LEFT;

        // Statistics labels
        infoPanel = new FContainer();
        infoPanel.SetPosition(InfoPanelPosition);

        statisticsLabelFont = StatisticsLabelFontRegular;
        statisticsValueFont = StatisticsValueFontRegular;

        scoreLabel = new Label(theme, StringId.BEST_SCORE, statisticsLabelFont, textColor, TextJustification.DontBreak, -1, Main.Instance.Scene.MenuDetailPartitionId);
        scoreLabel.BackgroundColor = backgroundColor;
        scoreLabel.alignment = rtl ? FLabelAlignment.Right : FLabelAlignment.Left;
        scoreLabel.SetPosition(rtl ? ScoreLabelRightPosition : ScoreLabelPosition);
        infoPanel.AddChild(scoreLabel);

        // Starts empty; UpdateCityStatistics fills it once a city is selected.
        scoreValue = new Label(theme, new LocalizedString(LocaleDatabase.Instance.CurrentLocale, ""), statisticsValueFont, textColor, TextJustification.DontBreak, -1, Main.Instance.Scene.MenuDetailPartitionId);
        scoreValue.BackgroundColor = backgroundColor;
        scoreValue.alignment = rtl ? FLabelAlignment.Right : FLabelAlignment.Left;
        scoreValue.SetPosition(GetScoreValuePosition());
        infoPanel.AddChild(scoreValue);


        // Runs before the icon buttons exist, so its achievementButton null check skips the
        // visibility update here.
        UpdateStatisticsLabels();

        uploadButton = new IconCircleButton(theme, Icon.Type.UPLOAD_UGC, UI.Constants.PERSISTENT_WHITE, buttonContext);
        uploadButton.SetPosition(rtl ? UgcButtonPositionRight : UgcButtonPosition);
        uploadButton.scale = LeaderboardButtonScale;
        uploadButton.Color = UI.Constants.UGC_LOCAL_RED;
        uploadButton.SignalPress += OnUploadUgc;
        infoPanel.AddChild(uploadButton);

        leaderboardButton = new IconCircleButton(theme, Icon.Type.LEADERBOARD, iconColor, buttonContext);
        leaderboardButton.ShortcutKey = KeyCode.UpArrow;
        // Only an initial placement; UpdateInfoPanel recomputes it every frame as the other
        // buttons show or hide.
        leaderboardButton.SetPosition(LeaderboardButtonPosition);
        leaderboardButton.scale = LeaderboardButtonScale;
        leaderboardButton.Color = UI.Constants.BLACK;
        leaderboardButton.SignalRelease += OnLeaderboard;
        infoPanel.AddChild(leaderboardButton);

        achievementButton = new IconCircleButton(theme, Icon.Type.ACHIEVEMENT, iconColor, buttonContext);
        achievementButton.ShortcutKey = KeyCode.A;
        achievementButton.SetPosition(AchievementButtonPosition);
        achievementButton.scale = LeaderboardButtonScale;
        achievementButton.Color = UI.Constants.BLACK;
        achievementButton.SignalRelease += OnAchievement;
        infoPanel.AddChild(achievementButton);
        // Pulsing starts only while the profile still asks for the achievement tip; OnAchievement
        // clears the tip and the timer.
        achievementButtonBounceTimer = Profile.Instance.IsTipRequired(AchievementModeIconTip.Type) ? ACHIEVEMENT_BUTTON_BOUNCE_DELAY : -1f;

        LocalFrame.AddChild(infoPanel);

        // Tweening panels
        playPanel = new Panel(theme);
        // All three text buttons use the same flags, so play, mode and back-to-city buttons match
        // in size.
        ButtonFlags buttonFlags = GetButtonFlags(ButtonFlags.MEDIUMLARGE);

        playButton = playPanel.AddButton(StringId.PLAY, buttonFlags, new UI.Icon(theme, CardinalDirection.EAST, UI.Constants.BLACK), OnPlay, shortcutKey: KeyCode.Return);
        playButton.AudioProfile = UIAudioProfile.StartGame;

        playButton.SignalMouseIn += OnButtonOver;
        playButton.SignalMouseOut += OnButtonOut;
        playButton.TouchPriorityOverride = UI.Constants.HIGH_TOUCH_PRIORITY;

        // modeButton stays null in expo and retail demo builds, so every later use checks for
        // null.
        if (!Main.IsExpo && !Main.IsRetailDemo)
        {
            modeButton = playPanel.AddButton(StringId.MODE, buttonFlags, new UI.Icon(theme, CardinalDirection.SOUTH, UI.Constants.BLACK), OnMode, shortcutKey: KeyCode.DownArrow);
            modeButton.SignalMouseIn += OnButtonOver;
            modeButton.SignalMouseOut += OnButtonOut;
            modeButton.TouchPriorityOverride = UI.Constants.HIGH_TOUCH_PRIORITY;
        }

        ugcPanel = new Panel(theme);
        cityScreenButton = ugcPanel.AddButton(StringId.UGC_TO_VANILLA_MENU, buttonFlags, new UI.Icon(theme, CardinalDirection.SOUTH, UI.Constants.BLACK), OnCityScreen);
        cityScreenButton.SignalMouseIn += OnButtonOver;
        cityScreenButton.SignalMouseOut += OnButtonOut;
        cityScreenButton.TouchPriorityOverride = UI.Constants.HIGH_TOUCH_PRIORITY;

        // Listen to focus events on back panel as well
        FContainer backButtons = backPanel.GetChildCount() > 0 ? backPanel.GetChildAt(0) as FContainer : null;
        // Treats the first child of backPanel as the container of back buttons; hovering them
        // blocks scroll input, as for the other buttons.
        if (null != backButtons)
        {
            for (int i = 0; i < backButtons.GetChildCount(); i++)
            {
                Button b = backButtons.GetChildAt(i) as Button;
                if (null != b)
                {
                    b.SignalMouseIn += OnButtonOver;
                    b.SignalMouseOut += OnButtonOut;
                }
            }
        }

        // Scroll panel
        List<Vector2> cityPosition = Menu.City.GetUgcCityButtonLocations();

        // The scroll range runs from the first to the last city location, both offset by
        // stationOffset. The location list must hold at least one point; with one, start equals
        // end.
        Vector2 start = GetLocalPosition(cityPosition[0], stationOffset);
        Vector2 end = GetLocalPosition(cityPosition[cityPosition.Count - 1], stationOffset);

        scrollPanel = playPanel.AddScrollPanel(start, end);
        // UpdatePosition follows every scroll movement, OnDock fires when a snap point is reached,
        // and start and end lock and unlock the other UI.
        scrollPanel.SignalPosition += UpdatePosition;
        scrollPanel.SignalDocking += OnDock;
        scrollPanel.SignalScrollStart += OnScrollStart;
        scrollPanel.SignalScrollEnd += OnScrollEnd;

        playPanel.Build(0.5f, 0.5f);
        LocalFrame.AddPanel(playPanel);

        ugcPanel.Build(0.5f, 0.5f);
        LocalFrame.AddPanel(ugcPanel);

        // Needs both panels built, because placement uses their Dimensions.
        RepositionPanels();

        SetPosition(hostStation, stationOffset);

        // Captured only after SetPosition, so button-to-local mapping is anchored at the station.
        origin = Position;

        LocaleDatabase.Instance.AddLocalizedObject(this);
        Profile.Instance.AddGameModeListener(this);
        // Called once with the current mode, since the listener reports only later changes.
        HandleGameModeChanged(Profile.Instance.GameMode);

        // Bottom Left area
        bottomLeftContext = new ButtonContext();

        openFolderButton = new IconCircleButton(theme, Icon.Type.FOLDER, UI.Constants.WHITE, bottomLeftContext);
        openFolderButton.scale = LeaderboardButtonScale;
        openFolderButton.Color = UI.Constants.BLACK;
        openFolderButton.SignalPress += OnModFolder;
        // Places the folder button at the bottom-left corner: half the screen minus the margin,
        // divided by AspectScale, then inset by one scaled radius so the circle clears the margin.
        // With halfWidth 640, margin 20, aspect 1, radius 20 and scale 1.2, x is -620 + 24 = -596.
        openFolderButton.SetPosition(new Vector2(
            -(Futile.screen.halfWidth - Screen.MARGIN) / Main.Instance.AspectScale + (uploadButton.Radius * LeaderboardButtonScale),
            -(Futile.screen.halfHeight - Screen.MARGIN) / Main.Instance.AspectScale + (uploadButton.Radius * LeaderboardButtonScale)));

        LocalFrame.AddChild(openFolderButton);

        // Check for UGC support
        if (Platform.Instance.CanUploadUgc)
        {
            // Created only when the platform can upload UGC, so steamButton may be null and the
            // theme handler checks for it.
            steamButton = new IconCircleButton(theme, Icon.Type.STEAM, UI.Constants.WHITE, bottomLeftContext);
            steamButton.scale = LeaderboardButtonScale;
            steamButton.Color = UI.Constants.BLACK;
            steamButton.SignalPress += OnVisitUgc;
            // Sits to the right of the folder button by one scaled diameter plus Screen.MARGIN.
            steamButton.SetPosition(
                openFolderButton.GetPosition() + new Vector2(steamButton.Radius * LeaderboardButtonScale * 2 + Screen.MARGIN, 0));

            LocalFrame.AddChild(steamButton);
        }
    }

    /// <summary>
    /// Puts the value directly under the label; a label at (0,0) with text height 18 gives (0,-18).
    /// </summary>
    private Vector2 GetScoreValuePosition()
    {
        return scoreLabel.GetPosition() - new Vector2(0, scoreLabel.textRect.height);
    }

    /// <summary>
    /// Tablets always get SMALL. Otherwise the wider of the PLAY and MODE strings, measured in the
    /// default font, must fit in half the screen width left beside the highlight. With halfWidth
    /// 640, highlight 118 and aspect 1, the budget is 261, so a 270-wide label gives SMALL. MODE is
    /// measured even when modeButton is absent.
    /// </summary>
    private ButtonFlags GetButtonFlags(ButtonFlags defaultFlags)
    {
        // Tablets barely have text so there won't be a problem with those devices
        if ((Main.Instance.DeviceTraits & DeviceTraits.Tablet) == DeviceTraits.Tablet)
        {
            return ButtonFlags.SMALL;
        }

        // Measure the text to determine the size of the button (they're dynamically sized)
        Locale currentLocale = LocaleDatabase.Instance.CurrentLocale;
        Font font = playPanel.GetButtonFont(defaultFlags);

        float maxButtonWidth = Mathf.Max(
            currentLocale.GetString(StringId.PLAY).GetWidth(font),
            currentLocale.GetString(StringId.MODE).GetWidth(font));

        float widthConstraint = (Futile.screen.halfWidth / Main.Instance.AspectScale) - (HighlightDimensions.x / Main.Instance.AspectScale);

        // If the length of the text is longer than the threshold, then use a smaller version of the button
        if (maxButtonWidth > widthConstraint * 0.5f)
        {
            return ButtonFlags.SMALL;
        }

        return defaultFlags;
    }

    /// <summary>
    /// Called by the scroll panel on every move, and directly by SelectCity when snapping. When
    /// overThreshold is true, pending button touches in both frames are cancelled so a drag does
    /// not end as a press.
    /// </summary>
    private void UpdatePosition(Vector2 position, float percentage, bool overThreshold)
    {
        Menu.SetLocalPosition(position); // Sync the panel placement with the menu

        if (overThreshold)
        {
            GlobalFrame.CancelButtonTouches();
            LocalFrame.CancelButtonTouches();
        }

        // Focus on the city closest to the selection bar when user is manually panning
        float closestDistance = 0;
        // Finds the button nearest the scroll position on the x axis only. The strict less-than
        // keeps the earliest button on a tie, and FocusCity does nothing if it is already
        // selected.
        CityScreenButton button = null;
        for (int i = 0; i < cityButtons.Count; i++)
        {
            // Each overlay button is mapped back to screen-local space with the zero offset before
            // its x is compared.
            Vector2 localPosition = GetLocalPosition(ButtonPositionToLocal(cityButtons[i].GetPosition()), stationScrollOffset);

            float distance = System.Math.Abs(localPosition.x - position.x);
            if (button == null || distance < closestDistance)
            {
                button = cityButtons[i];
                closestDistance = distance;
            }
        }

        if (button != null)
        {
            FocusCity(button, true);
        }
    }

    private void OnDock(int city)
    {
        // The docking index is the snap point index, which matches the cityButtons index.
        cityButtons[city].Dock(true);
    }

    /// <summary>
    /// Locks back, mode, leaderboard and achievement buttons while panning; OnScrollEnd unlocks the
    /// same set.
    /// </summary>
    private void OnScrollStart()
    {
        // Prevent user from pressing UI while panning
        backPanel.IsLocked = true; // back button is in global which is handled differently from the rest of this screen
        if (null != modeButton)
        {
            modeButton.IsLocked = true;
        }
        if (null != leaderboardButton)
        {
            leaderboardButton.IsLocked = true;
        }
        if (null != achievementButton)
        {
            achievementButton.IsLocked = true;
        }
    }

    private void OnScrollEnd(bool organic)
    {
        // Turn UI back on after panning
        backPanel.IsLocked = false;
        if (null != modeButton)
        {
            modeButton.IsLocked = false;
        }
        if (null != leaderboardButton)
        {
            leaderboardButton.IsLocked = false;
        }
        if (null != achievementButton)
        {
            achievementButton.IsLocked = false;
        }

        // The city-selected sound is played here only when organic is true; the keyboard and tap
        // paths schedule their own.
        if (organic)
        {
            AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, selection));
        }
    }

    public override void Update(TimeInterval time)
    {
        base.Update(time);
        buttonContext.Update();
        bottomLeftContext.Update();

        // On the first frame with buttons and no selection, selects the first city without
        // tweening.
        if (selection == null && cityButtons.Count > 0 && selection == null)
        {
            SelectCity(cityButtons[0], false);
        }

        // Counts down while positive; on reaching zero it pulses and rearms, so the button pulses
        // every three seconds until OnAchievement sets -1.
        if (achievementButtonBounceTimer > 0)
        {
            achievementButtonBounceTimer -= time.Delta;
            if (achievementButtonBounceTimer <= 0)
            {
                achievementButton.Pulse();
                achievementButtonBounceTimer = ACHIEVEMENT_BUTTON_BOUNCE_DELAY;
            }
        }

        // localCityStripe and alternateCityButton are created in HandleTransitionIn, so Update
        // relies on that having run.
        if (selection != null && selection.City != null)
        {
            // Colored stripe
            Color32 stripeColor = Platform.Instance.CanUploadUgc && !selection.City.FromSteam ? UI.Constants.UGC_LOCAL_RED : backgroundColor;

            // The stripe is red only for a city not flagged FromSteam on a platform that can
            // upload, faded in by DockProgress; otherwise it matches the background.
            localCityStripe.color = Color32.Lerp(backgroundColor, stripeColor, selection.DockProgress);
        }
        else
        {
            localCityStripe.color = backgroundColor;
        }

        // Fade in info panel
        UpdateInfoPanel();

        // Everything below assumes at least one city button, which HandleTransitionIn ensures with
        // the help button.
        if (cityButtons.Count <= 0)
        {
            return;
        }

        // Blend buttons
        CityScreenButton closestButton = null;
        // closestButton always takes the first button, so the -1 start value only holds until
        // then.
        float distance = -1;

        // delta is the offset from the first button's mapped position to origin. Adding it to each
        // mapped position and subtracting Menu.City.Position gives the focal distance that drives
        // each button's bounce and font scale.
        Vector2 delta = origin - ButtonPositionToLocal(cityButtons[0].GetPosition());

        for (int i = 0; i < cityButtons.Count; i++)
        {
            CityScreenButton other = cityButtons[i];
            Vector2 otherPosition = ButtonPositionToLocal(other.GetPosition());

            // Play bounce animation when select button is near, font scaling
            float focalDistance = 1000;

            // Only the tween's target snap point, a free scroll (-1) or the previously focused
            // button gets a real distance; others keep 1000 and stay unscaled during a tween.
            if (scrollPanel.TargetSnapPoint == -1 || scrollPanel.TargetSnapPoint == i || other.WasFocus)
            {
                focalDistance = (otherPosition - Menu.City.Position + delta).magnitude;
            }

            // Force an override for locked focus if we are trying to scroll by keyboard
            if (lockFocusToSelection && this.selection == other)
            {
                focalDistance = 0;
            }

            other.FocalDistance = focalDistance;

            if (closestButton == null || distance > focalDistance)
            {
                closestButton = other;
                distance = focalDistance;
            }
        }

        // Both stay zero unless the closest button is, or has, an alternate. Its AlphaScale then
        // blends text, background and icon colours and grows the dog ear up to 30 units.
        float selectionScale = 0;
        float selectionStationAlpha = 0;
        if (null != closestButton)
        {
            if (closestButton.IsAlternate)
            {
                selectionStationAlpha = closestButton.AlphaScale;
            }
            if (closestButton.HasAlternate)
            {
                selectionScale = closestButton.AlphaScale;
            }
        }

        CircadianColor.LerpInto(textColor, UI.Constants.BLACK, UI.Constants.ALTERNATE_CITY_WHITE, selectionStationAlpha);
        CircadianColor.LerpInto(backgroundColor, UI.Constants.CITY_BACKGROUND, UI.Constants.ALTERNATE_CITY_BACKGROUND, selectionStationAlpha);
        CircadianColor.LerpInto(iconColor, UI.Constants.WHITE, UI.Constants.BLACK, selectionStationAlpha);

        alternateCityButton.Size = selectionScale * 30f;
        alternateCityButton.AlternateColorT = selectionStationAlpha;
        highlightRectangle.color = backgroundColor;

        Color32 iconColorSel = UI.Constants.BLACK;
        leaderboardButton.SetColor(Color32.Lerp(iconColorSel, UI.Constants.ALTERNATE_CITY_WHITE, selectionStationAlpha), false);
        leaderboardButton.UpdateIconColor();
        achievementButton.SetColor(Color32.Lerp(iconColorSel, UI.Constants.ALTERNATE_CITY_WHITE, selectionStationAlpha), false);
        achievementButton.UpdateIconColor();

        // Check for keyboard shortcuts (Left/Right arrow keys)
        if (null != selection && !selection.IsLocked)
        {
            // Arrow keys step one city without wrapping; Left on index 0 gives -1 and is ignored.
            int dir = 0;

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                dir = -1;
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                dir = 1;
            }

            if (dir != 0)
            {
                dir += cityButtons.IndexOf(selection);
                if (dir >= 0 && dir < cityButtons.Count)
                {
                    SelectCity(cityButtons[dir], true);
                    AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, cityButtons[dir]));
                }
            }
        }

        // Keeps the scroll panel anchored to the menu city's position each frame.
        if (null != scrollPanel)
        {
            scrollPanel.SetLocalPosition(Menu.City.Position);
        }
    }

    public override void FixedUpdate(TimeInterval time)
    {
        if (null != scrollPanel)
        {
            // Scroll motion is stepped on the fixed timestep, separately from the visual blending
            // in Update.
            scrollPanel.Update(time);
        }
    }

    /// <summary>
    /// Selects the button holding the definition, then tells that button which definition to show
    /// (it may be an alternate) and refreshes statistics. If no button matches, it falls back to
    /// the first button without either of those follow-up steps.
    /// </summary>
    public void SelectCity(CityDefinition cityDefinition, bool tween = false)
    {
        for (int i = 0; i < cityButtons.Count; i++)
        {
            if (cityButtons[i].HasCity(cityDefinition))
            {
                SelectCity(cityButtons[i], tween);
                cityButtons[i].SelectCity(cityDefinition);
                UpdateCityStatistics();
                return;
            }
        }

        if (cityButtons.Count > 0)
        {
            SelectCity(cityButtons[0], tween);
        }
    }

    public override void HandleTransitionIn(Screen previousScreen)
    {
        // A null cityPanel marks the first entry; later entries only refresh the existing buttons.
        if (cityPanel == null)
        {
            List<Vector2> cityPosition = Menu.City.GetUgcCityButtonLocations();

            // Setup overlay panel in global panels
            cityPanel = new UI.Panel(theme, -1, false, buttonContext);

            // City buttons are on the overlay and tweened into place
            CityDatabase database = CityDatabase.Instance;
            for (int i = 0; i < database.UgcCount; ++i)
            {
                CityDefinition city = database.GetUgcCity(i);
                if (!city.IsDisabled)
                {
                    CityButton cityButton = cityPanel.AddCityButton(city, OnCity);
                    // Locations are indexed by the number of buttons added so far, so disabled
                    // cities leave no gap. There must be at least as many locations as enabled
                    // cities.
                    cityButton.SetPosition(LocalToButtonPosition(cityPosition[cityButtons.Count]));

                    cityButton.IsEnabled = false;     // Disable all tween buttons by default
                    cityButtons.Add(cityButton);
                }
            }

            // With no enabled cities, a help button becomes the only entry at the first location,
            // so the scroll and snap code still has one button. The mode button is disabled.
            if (cityButtons.Count == 0)
            {
                UgcHelpButton cityButton = cityPanel.AddUgcHelpButton(OnUgcHelp);
                cityButton.SetPosition(LocalToButtonPosition(cityPosition[0]));
                cityButton.IsEnabled = false;     // Disable all tween buttons by default
                cityButtons.Add(cityButton);

                if (null != modeButton)
                {
                    modeButton.IsEnabled = false;
                }
            }

            cityPanel.Build(0, 0);
            GlobalFrame.AddPanel(cityPanel, Vector2.zero);

            // Alternate city button
            alternateCityButton = new DogEarButton(cityPanel.ButtonContext);
            alternateCityButton.SetPosition(HighlightPosition + HighlightDimensions + new Vector2(0.5f, 1));     // offset so there is no seem on the step
            alternateCityButton.SignalMouseIn += OnButtonOver;
            alternateCityButton.SignalMouseOut += OnButtonOut;
            alternateCityButton.SignalRelease += OnAlternateCity;
            alternateCityButton.IsLocked = true; // Start off locked until we are tweened in
            LocalFrame.AddChild(alternateCityButton);

            // ---------- INITIALIZING SELECTION AREA UI ---------- //

            // Station square and accent
            localCityStripe = new FInstancedGeoSprite(GeoFactory.Instance.UnitSquare, Main.Instance.Scene.MenuGeoPartitionId, 1);
            localCityStripe.scaleX = HighlightDimensions.x;
            localCityStripe.scaleY = LocalCityStripeHeight;
            // Puts the stripe inside the square's bottom edge: with height 275, highlight y 0 and
            // stripe 6, y is -275 + 0 + 3 = -272.
            localCityStripe.y = -HighlightDimensions.y + HighlightPosition.y + (LocalCityStripeHeight * 0.5f);
            localCityStripe.color = UI.Constants.UGC_LOCAL_RED.GetColor(theme);
            LocalFrame.AddChild(localCityStripe);
        }
        else
        {
            // The city may have been deleted, so update ourselves to not have the ghost city
            for (int i = 0; i < cityButtons.Count; i++)
            {
                // Lets each button drop a city that no longer exists and adjust to the current
                // game mode.
                cityButtons[i].HandleTransitionIn(Profile.Instance.GameMode);
            }
        }

        // Local input stays locked until HandleTransitionedIn.
        LocalFrame.IsLocked = true;

        base.HandleTransitionIn(previousScreen);

        UpdatePlayButtons(Profile.Instance.GameMode);

        // Update mode indicator
        if (null != modeButton)
        {
            modeButton.IsNewIndicatorVisible = false;
        }

        // The leaderboard is shown only outside expo builds on platforms that support it; the
        // container check stops it being added twice.
        if (!Main.IsExpo && Platform.Instance.LeaderboardState != PlatformLeaderboardState.NotSupported)
        {
            if (leaderboardButton.container == null)
            {
                infoPanel.AddChild(leaderboardButton);
                leaderboardButton.IsEnabled = true;
            }
        }
        else
        {
            leaderboardButton.RemoveFromContainer();
            leaderboardButton.IsEnabled = false;
        }

        // Refreshes the score for the current mode on return, for example after a game raised the
        // best score.
        if (null != selection && null != selection.City)
        {
            CityStatistics statistics = Profile.Instance.GetCityProfile(selection.City.Id).GetStatistics(Profile.Instance.GameMode);
            scoreValue.SetText(LocaleDatabase.Instance.CurrentLocale.FormatNumber(Profile.Instance.GameMode == GameMode.ZEN ? statistics.MaxAverageTrips : statistics.MaxTrips), TextDirection.LEFT_TO_RIGHT);
        }

        lockFocusToSelection = true;
        achievementButton.SetPosition(AchievementButtonPosition);
    }

    public override void HandleTransitionedIn()
    {
        // Setup the scroll panel area and snap points
        if (null != scrollPanel)
        {
            // Touch range runs from the first to the last button in global coordinates, and the
            // snap point count equals the button count. Both need at least one button.
            scrollPanel.SetTouchCoordinates(
                cityButtons[0].LocalToGlobal(new Vector2(0, 0)),
                cityButtons[cityButtons.Count - 1].LocalToGlobal(new Vector2(0, 0)));

            scrollPanel.SetNumSnapPoints(cityButtons.Count);
        }

        for (int i = 0; i < cityButtons.Count; i++)
        {
            cityButtons[i].IsEnabled = true;
            cityButtons[i].HandleTransitionedIn();
        }

        LocalFrame.IsLocked = false;

        alternateCityButton.IsLocked = false;
        lockFocusToSelection = false;
    }

    public override void HandleTransitionOut(Screen nextScreen)
    {
        // Base transition first, then every city button is disabled and told to transition out.
        base.HandleTransitionOut(nextScreen);

        // Disable all buttons while fading transition happens
        for (int i = 0; i < cityButtons.Count; i++)
        {
            cityButtons[i].IsEnabled = false;
            cityButtons[i].HandleTransitionOut();
        }

        LocalFrame.IsLocked = true;

        alternateCityButton.IsLocked = true;
        lockFocusToSelection = true;
    }

    public override void HandleOrientationChanged()
    {
        base.HandleOrientationChanged();

        // Panel corners depend on screen size, so they are recomputed on orientation changes.
        RepositionPanels();
    }

    public override void HandleProfileChanged()
    {
        UpdateCityStatistics();
        UpdateInfoPanel();
        UpdatePlayButtons(Profile.Instance.GameMode);

        for (int i = 0; i < cityButtons.Count; i++)
        {
            cityButtons[i].HandleProfileChanged();
        }
    }

    public override void HandleLocaleChanged(Locale newLocale)
    {
        // Text direction may flip: the icon row base moves and label alignment changes. Labels are
        // updated before statistics so scoreValue takes the newly chosen value font.
        base.HandleLocaleChanged(newLocale);
        scoreLabel.HandleLocaleChanged(newLocale);

        Vector2 pos = LocaleDatabase.Instance.CurrentLocale.TextDirection == TextDirection.RIGHT_TO_LEFT ? UgcButtonPositionRight : UgcButtonPosition;
        uploadButton?.SetPosition(pos);
        leaderboardButton?.SetPosition(LeaderboardButtonPosition);
        achievementButton?.SetPosition(AchievementButtonPosition);

        for (int i = 0; i < cityButtons.Count; i++)
        {
            cityButtons[i].HandleLocaleChanged(newLocale);
        }

        UpdateStatisticsLabels();
        UpdateCityStatistics();
    }

    public void HandleGameModeChanged(GameMode newGameMode)
    {
        // Statistics run before labels here, so a new value font reaches scoreValue only the next
        // time UpdateCityStatistics runs.
        UpdateCityStatistics();
        UpdateStatisticsLabels();

        UpdatePlayButtons(newGameMode);
    }

    public override void HandleApplicationLostFocus()
    {
        // Drops any half-finished drag when the application loses focus.
        scrollPanel.CancelPress();
    }

    /// <summary>
    /// Runs every frame from Update and also on profile changes.
    /// </summary>
    private void UpdateInfoPanel()
    {
        if (selection != null && selection.City != null && selection.City.IsUnlocked(Profile.Instance.GameMode))
        {
            // Statistics are refreshed when the panel is fully hidden, so a newly docked city
            // shows current numbers as it fades in.
            if (infoPanel.alpha == 0)
            {
                UpdateCityStatistics();
            }

            if (selection.DockProgress > 0)
            {
                // DockProgress 0.5 gives opacity 127.
                int opacity = (int)(selection.DockProgress * 255);
                scoreLabel.Opacity = opacity;
                scoreValue.Opacity = opacity;
                infoPanel.alpha = opacity;
            }
            else
            {
                infoPanel.alpha = 0;
            }
        }
        else
        {
            infoPanel.alpha = 0;
            // A missing or locked city hides the panel and disables the leaderboard.
            leaderboardButton.IsEnabled = false;
        }

        bool achievementsValid = DoesCityHaveAchievements;
        achievementButton.IsEnabled = achievementsValid;
        achievementButton.isVisible = achievementsValid;

        // Upload is offered only for cities not flagged FromSteam on an upload-capable platform.
        bool canUploadToSteam = null != selection && null != selection.City && !selection.City.FromSteam && Platform.Instance.CanUploadUgc;
        uploadButton.IsEnabled = canUploadToSteam;
        uploadButton.isVisible = canUploadToSteam;

        leaderboardButton.SetPosition(LeaderboardButtonPosition);
        achievementButton.SetPosition(AchievementButtonPosition);
    }

    /// <summary>
    /// Colours the text buttons for the mode. Play is enabled only for an enabled city unlocked in
    /// the given mode, and the current city's newly-unlocked flag is cleared for the profile's
    /// current mode.
    /// </summary>
    private void UpdatePlayButtons(GameMode newGameMode)
    {
        playButton.BackgroundColor = Menu.GetModeColor(newGameMode, true);
        if (null != modeButton)
        {
            modeButton.BackgroundColor = Menu.GetModeColor(newGameMode, true);
        }
        if (null != selection)
        {
            playButton.IsEnabled = selection.City != null && !selection.City.IsDisabled && selection.City.IsUnlocked(newGameMode);

            // Just in case we unlocked a city
            if (selection.City != null)
            {
                Profile.Instance.GetCityProfile(selection.City.Id).SetNewlyUnlocked(Profile.Instance.GameMode, false);
            }
        }

        if (null != cityScreenButton)
        {
            cityScreenButton.BackgroundColor = Menu.GetModeColor(newGameMode, true);
        }
    }

    private Vector2 LocalToButtonPosition(Vector2 localPosition)
    {
        // Maps screen-local space to overlay space: subtract Position, rotate, divide by Scale. A
        // point 65 units from Position lands 100 units from the overlay origin at scale 0.65.
        return (localPosition - Position).GetRotatedVector(Rotation) / Scale;
    }

    private Vector2 ButtonPositionToLocal(Vector2 buttonPosition)
    {
        // The reverse of LocalToButtonPosition around origin; the two cancel while Position still
        // equals origin.
        return (buttonPosition * Scale).GetRotatedVector(Rotation * -1) + origin;
    }

    private void RepositionPanels()
    {
        // Play panel
        Vector2 playPosition = new Vector2(Futile.screen.halfWidth - (playPanel.Dimensions.width * 0.5f * Main.Instance.AspectScale) - Screen.MARGIN, -Futile.screen.halfHeight + (playPanel.Dimensions.height * 0.5f * Main.Instance.AspectScale) + Screen.MARGIN);
        // The play panel goes to the bottom-right corner, inset by half its scaled size and the
        // margin, then shifted by the platform's east safe-area offset.
        playPosition += Platform.Instance.GetSafeAreaOffset(CardinalDirection.EAST);

        playPosition /= Main.Instance.AspectScale;
        playPanel.SetPosition(playPosition);

        // UGC Panel
        Vector2 ugcPosition = new Vector2(Futile.screen.halfWidth - (playPanel.Dimensions.width * 0.5f * Main.Instance.AspectScale) - Screen.MARGIN, Futile.screen.halfHeight - (ugcPanel.Dimensions.height * 0.5f * Main.Instance.AspectScale) - Screen.MARGIN);
        // The UGC panel goes to the top-right corner; the safe-area offset is subtracted here,
        // unlike for the play panel.
        ugcPosition -= Platform.Instance.GetSafeAreaOffset(CardinalDirection.EAST);

        ugcPosition /= Main.Instance.AspectScale;
        ugcPanel.SetPosition(ugcPosition);
    }

    public override void HandleThemeChanged(Theme theme)
    {
        base.HandleThemeChanged(theme);
        // Update overwrites this colour each frame with backgroundColor once city buttons exist.
        highlightRectangle.color = UI.Constants.LIGHT_BEIGE.GetColor(this.theme);

        scoreLabel.HandleThemeChanged(theme);
        scoreValue.HandleThemeChanged(theme);

        if (null != leaderboardButton)
        {
            leaderboardButton.HandleThemeChanged(theme);
            leaderboardButton.Color = UI.Constants.BLACK.GetColor(this.theme);
        }
        if (null != achievementButton)
        {
            achievementButton.HandleThemeChanged(theme);
            achievementButton.Color = UI.Constants.BLACK.GetColor(this.theme);
        }
        if (null != uploadButton)
        {
            uploadButton.HandleThemeChanged(theme);
            uploadButton.Color = UI.Constants.UGC_LOCAL_RED.GetColor(this.theme);
        }
        if (null != openFolderButton)
        {
            openFolderButton.HandleThemeChanged(theme);
            openFolderButton.Color = UI.Constants.BLACK.GetColor(this.theme);
        }
        if (null != steamButton)
        {
            steamButton.HandleThemeChanged(theme);
            steamButton.Color = UI.Constants.BLACK.GetColor(this.theme);
        }

        // Reruns the mode refresh so the play buttons pick up the new theme colours.
        HandleGameModeChanged(Profile.Instance.GameMode);
    }

    protected void AddCityDetailsPanel(Panel cityDetailsPanel)
    {
        // Built with zero pivot and placed at a fixed (-40,-45) in the local frame.
        cityDetailsPanel.Build(0f, 0f);
        LocalFrame.AddPanel(cityDetailsPanel, new Vector2(-40, -45));
    }

    /// <summary>
    /// Sandbox hides the label and returns early, leaving its font and position as they were.
    /// </summary>
    private void UpdateStatisticsLabels()
    {
        if (Profile.Instance.GameMode == GameMode.SANDBOX)
        {
            scoreLabel.isVisible = false;
            return;
        }
        scoreLabel.isVisible = true;

        if (null != achievementButton)
        {
            achievementButton.isVisible = DoesCityHaveAchievements;
        }

        Locale currentLocale = LocaleDatabase.Instance.CurrentLocale;

        FFont statisticsLabelFFont = ((Font)StatisticsLabelFontRegular).GetFFont(currentLocale);
        FFont statisticsValueFFont = ((Font)StatisticsValueFontRegular).GetFFont(currentLocale);

        // With a 60-wide label and margin 5, 65 is under the 67.5 threshold and the regular fonts
        // stay; a label of 63 or more switches to small.
        float maxWidth = Mathf.Max(statisticsLabelFFont.GetQuadInfoForText(currentLocale.GetString(StringId.BEST_SCORE), statisticsLabelFFont.textParams)[0].bounds.width + StatisticsValueMargin,
            statisticsValueFFont.GetQuadInfoForText(currentLocale.FormatNumber(9999), statisticsValueFFont.textParams, TextDirection.LEFT_TO_RIGHT)[0].bounds.width);

        bool ltr = currentLocale.TextDirection == TextDirection.LEFT_TO_RIGHT;

        // Need to adjust accordingly when the string gets too long
        statisticsLabelFont = StatisticsLabelFontRegular;
        statisticsValueFont = StatisticsValueFontRegular;
        if (maxWidth > StatisticsValueWidthThreshold)
        {
            statisticsLabelFont = StatisticsLabelFontSmall;
            statisticsValueFont = StatisticsValueFontSmall;
            if (ltr)
            {
                scoreLabel.SetPosition(ScoreLabelSmallPosition);
            }
            else
            {
                scoreLabel.SetPosition(ScoreLabelSmallRightPosition);
            }
        }
        else
        {
            if (ltr)
            {
                scoreLabel.SetPosition(ScoreLabelPosition);
            }
            else
            {
                scoreLabel.SetPosition(ScoreLabelRightPosition);
            }
        }

        FLabelAlignment align = ltr ? FLabelAlignment.Left : FLabelAlignment.Right;
        scoreLabel.alignment = align;
        scoreLabel.Font = statisticsLabelFont;
        scoreValue.alignment = align;
        scoreValue.SetPosition(GetScoreValuePosition());
    }

    /// <summary>
    /// Sandbox hides the value and the leaderboard and returns before the button repositioning at
    /// the end. Zen shows MaxAverageTrips with no leaderboard; other modes show MaxTrips with the
    /// leaderboard enabled when unlocked.
    /// </summary>
    private void UpdateCityStatistics()
    {
        if (selection != null && selection.City != null)
        {
            if (Profile.Instance.GameMode == GameMode.SANDBOX)
            {
                scoreValue.isVisible = false;
                if (null != leaderboardButton)
                {
                    leaderboardButton.isVisible = false;
                }
                return;
            }
            scoreValue.isVisible = true;

            if (null != achievementButton)
            {
                achievementButton.isVisible = DoesCityHaveAchievements;
            }

            CityStatistics statistics = Profile.Instance.GetCityProfile(selection.City.Id).GetStatistics(Profile.Instance.GameMode);

            scoreValue.Font = statisticsValueFont;

            if (Profile.Instance.GameMode == GameMode.ZEN)
            {
                scoreValue.SetText(new LocalizedString(LocaleDatabase.Instance.CurrentLocale, LocaleDatabase.Instance.CurrentLocale.FormatNumber(statistics.MaxAverageTrips)));
                if (null != leaderboardButton)
                {
                    leaderboardButton.isVisible = false;
                }
            }
            else
            {
                scoreValue.SetText(new LocalizedString(LocaleDatabase.Instance.CurrentLocale, LocaleDatabase.Instance.CurrentLocale.FormatNumber(statistics.MaxTrips)));
                if (null != leaderboardButton)
                {
                    leaderboardButton.isVisible = true;
                    leaderboardButton.IsEnabled = selection.City.IsUnlocked(Profile.Instance.GameMode);
                }
            }

            // For a UGC city not flagged FromSteam, the leaderboard button ends hidden and
            // disabled, whatever the mode branch set.
            if (selection.City.IsUgc && null != leaderboardButton && !selection.City.FromSteam)
            {
                if (selection.City.FromSteam)
                {
                    leaderboardButton.isVisible = true;
                    leaderboardButton.IsEnabled = true;
                }
                else
                {
                    leaderboardButton.isVisible = false;
                    leaderboardButton.IsEnabled = false;
                }
            }
        }
        // Runs with or without a selection, so the icon row stays packed after visibility changes.
        leaderboardButton.SetPosition(LeaderboardButtonPosition);
        achievementButton.SetPosition(AchievementButtonPosition);
    }

    private bool DoesCityHaveAchievements
    {
        get
        {
            // Achievements apply only in Classic mode with a selected city.
            if (Profile.Instance.GameMode != GameMode.CLASSIC || selection == null || selection.City == null)
            {
                return false;
            }

            // Check to see if the city has any achievements
            for (int i = 0; i < AchievementDatabase.Instance.Count; i++)
            {
                AchievementDefinition achievementDefinition = AchievementDatabase.Instance[i];
                // A UGC city matches achievements only by its own Id; other cities also match
                // their BaseCityId. The scan stops at the first match.
                if (selection.City.IsUgc)
                {
                    if (achievementDefinition.CityId == selection.City.Id)
                    {
                        return true;
                    }
                }
                else
                {
                    if (achievementDefinition.CityId == selection.City.Id ||
                        achievementDefinition.CityId == selection.City.BaseCityId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    private bool FocusCity(CityScreenButton button, bool tween = true)
    {
        // Returns false when the button is already selected, so repeated UpdatePosition calls do
        // not re-run focus changes.
        if (selection == button)
        {
            return false; // no change
        }

        if (selection != null)
        {
            selection.IsFocus = false;
        }

        button.IsFocus = true;

        selection = button;
        // Play is enabled only for an enabled city unlocked in the current mode; the help button
        // has no city, so play stays off.
        playButton.IsEnabled = button.City != null && !button.City.IsDisabled && button.City.IsUnlocked(Profile.Instance.GameMode);
        alternateCityButton.IsEnabled = button.HasAlternate;

        return true;
    }

    private void SelectCity(CityScreenButton button, bool tween = true)
    {
        // Grab the index of the city
        int index = 0;
        // Index defaults to 0 when the button is not in the list.
        for (int i = 0; i < cityButtons.Count; i++)
        {
            if (cityButtons[i] == button)
            {
                index = i;
                break;
            }
        }

        // Tweening needs snap points, which exist only after HandleTransitionedIn; before that the
        // selection snaps instead.
        if (tween && scrollPanel.GetNumSnapPoints() > 0)
        {
            // Tween to the city with an organic motion
            scrollPanel.ScrollToSnapPoint(index, 0.4f);

            // Prevents tapping on the scrolled city during the animation
            scrollPanel.IgnoreInputOnFrame = Time.frameCount;
        }
        else
        {
            // Snap to the city so that it doesn't "jump" to a different position after ~12 frames
            List<Vector2> cityPosition = Menu.City.GetUgcCityButtonLocations();
            // Snaps by sending UpdatePosition the city location with overThreshold true, which
            // also cancels pending touches.
            Vector2 position = GetLocalPosition(cityPosition[index], stationOffset);

            UpdatePosition(position, 0, true);
            UpdateCityStatistics();

            // Sets focal distances directly, so the chosen button is docked at once and the others
            // are cleared.
            for (int i = 0; i < cityButtons.Count; i++)
            {
                if (i != index)
                {
                    cityButtons[i].FocalDistance = 1000f;
                    cityButtons[i].DockProgress = 0.0f;
                }
                else
                {
                    cityButtons[i].FocalDistance = 0.0f;
                    cityButtons[i].Dock(false);
                }
            }
        }
    }

    private void OnPlay(Button button, FTouch touch)
    {
        // Ignored while the menu is tweening, so a press during a transition cannot start a game.
        if (Menu.IsTweening)
        {
            return;
        }

        // Prevent touches after the transition
        scrollPanel.IgnoreInputOnFrame = Time.frameCount;

        if (selection != null && !selection.City.IsDisabled && selection.City.IsUnlocked(Profile.Instance.GameMode))
        {
            // Cities locked by subscription show a roadblock that receives Play as its callback.
            if (Main.Instance.SubscriptionPlatform.IsCityLocked(selection.City, Profile.Instance.GameMode))
            {
                Main.Instance.SubscriptionPlatform.ShowRoadblock(Play);
            }
            else
            {
                Play();
            }
        }
    }

    private void Play()
    {
        // Clears focus memory and disables every city button before starting, so none reacts
        // during the game transition.
        for (int i = 0; i < cityButtons.Count; i++)
        {
            cityButtons[i].WasFocus = false;
            cityButtons[i].IsEnabled = false;
        }

        Menu.StartGame(new Game(Profile.Instance.GameMode, null, new City(selection.City, null), null));
        AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateEvent(AudioSystem.Instance.DspTime, AudioEventType.StartGame,
            Menu.City.City.Clock));
    }

    private void OnMode(Button button, FTouch touch)
    {
        Menu.Option = MenuOption.Modes;
    }

    private void OnCityScreen(Button button, FTouch touch)
    {
        Menu.Option = MenuOption.City;

        // reset the background line on cityscreen
        MenuScreen cityScreen = Menu.GetScreen(MenuOption.Modes);
        // Looks up the Modes screen and resets its mode line when it exists.
        if (null != cityScreen)
        {
            ((ModeScreen)cityScreen).ResetModeLine();
        }
    }

    private void OnModFolder(Button button, FTouch touch)
    {
        // Creates a "mod" folder under persistentDataPath if needed; a creation failure is logged
        // and nothing is opened.
        var folder = System.IO.Path.Combine(Application.persistentDataPath, "mod");
        try
        {
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
        }
        catch (System.Exception e)
        {
            Metro.Debug.LogWarning("Could not create mod folder {0}!\n{1}", folder, e);
            return;
        }

        // Platform-agnostic trailing slash
        folder += System.IO.Path.DirectorySeparatorChar;

        // Opens the folder through the shell, with the trailing separator added above.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
        {
            FileName = folder,
            UseShellExecute = true,
            Verb = "open"
        });
    }

    private void OnCity(Button button, FTouch touch)
    {
        CityButton cityButton = button as CityButton;
        if (cityButton == null)
        {
            return;
        }

        // A second tap on the already selected, docked city plays it; any other tap selects and
        // scrolls to it.
        if (cityButton == selection && cityButton.IsDocked)
        {
            OnPlay(button, touch);
        }
        else
        {
            SelectCity(cityButton, true);
            AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, button));
        }
    }

    private void OnUgcHelp(Button button, FTouch touch)
    {
        VisitUgcHelp();
    }

    private void VisitUgcHelp()
    {
        // Opens a web landing page built from fixed platform and variant values and the current
        // locale id.
        string platform = "win32";
        string variant = "gog";
        Application.OpenURL($"https://api.studio.example/1/minimetro/workshop/landing/?platform={platform}&variant={variant}&locale={LocaleDatabase.Instance.CurrentLocale.Id}");
    }

    private void OnAlternateCity(Button button, FTouch touch)
    {
        if (selection != null)
        {
            // Switches the selected button between its cities, then refreshes statistics, play
            // state and the dog-ear sound.
            selection.SwitchCity();
            UpdateCityStatistics();
            UpdatePlayButtons(Profile.Instance.GameMode);
            AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(selection.IsAlternate ? UIEventType.DogEarDown : UIEventType.DogEarUp, button));
        }
    }

    private void OnButtonOver(Button button, FTouch touch)
    {
        // Hovering any screen button blocks scroll input until the pointer leaves, so pressing a
        // button does not start a drag.
        scrollPanel.InputBlocked = true;
    }

    private void OnButtonOut(Button button, FTouch touch)
    {
        scrollPanel.InputBlocked = false;
    }

    private void OnLeaderboard(Button button, FTouch touch)
    {
        if (selection == null)
        {
            return;
        }

        // Passes the selected city to the leaderboard screen before switching to it.
        Menu.LeaderboardScreen.City = selection.City;
        Menu.Option = MenuOption.Leaderboard;
    }

    private void OnAchievement(Button button, FTouch touch)
    {
        // Clears the tip and stops the pulsing before the checks, so any press stops the bounce
        // even if no screen opens.
        Profile.Instance.SetTipRequired(AchievementModeIconTip.Type, false);
        achievementButtonBounceTimer = -1f;
        MenuScreen achievementScreen = Menu.GetScreen(MenuOption.Achievements);
        if (null == selection || null == achievementScreen)
        {
            return;
        }
        if (!(achievementScreen is AchievementScreen))
        {
            return;
        }

        (achievementScreen as AchievementScreen).City = selection.City;
        Menu.Option = MenuOption.Achievements;
    }

    private void OnVisitUgc(Button button, FTouch touch)
    {
        // Cities flagged FromSteam open their platform page; others open the help page.
        if (null != selection && null != selection.City && selection.City.FromSteam)
        {
            Platform.Instance.VisitUgc(selection.City);
        }
        else
        {
            VisitUgcHelp();
        }
    }

    private void OnUploadUgc(Button button, FTouch touch)
    {
        // Uploads the selected city through the platform; the button is only enabled for cities
        // UpdateInfoPanel allows.
        if (null != selection && null != selection.City)
        {
            Platform.Instance.UploadUgc(selection.City);
        }
    }
}
