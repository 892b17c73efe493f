/*
 * Shows the player's saved profiles as a row of buttons laid along a rotated track and lets the
 * player scroll through them, log in, edit, delete or create a profile. The constructor builds
 * fixed panels once, and BuildProfilePanel rebuilds the profile buttons on each transition in and
 * after a deletion. The scroll panel drives the screen: its position signal moves the menu and
 * focuses the nearest button, and its docking signal docks that button. Each frame, Update picks a
 * default selection, fades the info panel with the docked button, blends colours and handles arrow
 * keys. Popups lock the edit, delete and age-rating buttons while open, and their handlers unlock
 * them.
 */
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

/// <summary>
/// A menu screen where players can select their profile, or create a new one.
/// </summary>
public class ProfileSelectScreen : MenuScreen, ILocalized
{
    /// <summary>
    /// Offset handed to SetPosition and GetLocalPosition together with a station position;
    /// DeviceVariable picks one of the two vectors, as it does for every DeviceVariable field
    /// below.
    /// </summary>
    private static readonly DeviceVariable<Vector2> stationOffset =
        new DeviceVariable<Vector2>(
            new Vector2(109, -148),
            new Vector2(109, -181)
        );

    /// <summary>
    /// Zero offset used when converting button positions back to local space for the nearest-button
    /// search in UpdatePosition.
    /// </summary>
    private static readonly Vector2 stationScrollOffset = new Vector2(0f, 0f);

    /// <summary>
    /// Width and height of the unit-square highlight sprite, applied through scaleX and scaleY in
    /// the constructor.
    /// </summary>
    private static readonly DeviceVariable<Vector2> HighlightDimensions = new DeviceVariable<Vector2>
    (
        new Vector2 (118f, 275f),
        new Vector2 (140f, 238f)
    );

    private static readonly DeviceVariable<Vector2> HighlightPosition = new DeviceVariable<Vector2>
    (
        new Vector2 (0f, 0f),
        new Vector2 (0f, 4f)
    );

    private static readonly DeviceVariable<Vector2> InfoPanelPosition = new DeviceVariable<Vector2>
    (
        new Vector2 (-102f, 0f),
        new Vector2 (-118f, 0f)
    );

    /// <summary>
    /// The font fields here are copied into instance fields in the constructor, and those copies
    /// are what the labels use.
    /// </summary>
    private static readonly DeviceVariable<Font> MetadataFont = new DeviceVariable<Font>(
        new Font[]
        {
            FontDatabase.Helvetica22,
            FontDatabase.Helvetica22
        });

    private static readonly DeviceVariable<Font> MetadataValueFont = new DeviceVariable<Font>(
        new Font[]
        {
            FontDatabase.Helvetica22Bold,
            FontDatabase.Helvetica22Bold
        });

    private static readonly DeviceVariable<Font> IsbnWarningFont = new DeviceVariable<Font>(
        new Font[]
        {
            FontDatabase.Helvetica18,
            FontDatabase.Helvetica18
        });

    private static readonly DeviceVariable<Font> IsbnInfoFont = new DeviceVariable<Font>(
        new Font[]
        {
            FontDatabase.Helvetica14,
            FontDatabase.Helvetica14
        });

    private static readonly DeviceVariable<Font> AgeRatingHeadingFont = new DeviceVariable<Font>(
        new Font[]
        {
            FontDatabase.Helvetica28,
            FontDatabase.Helvetica28
        });

    private static readonly DeviceVariable<Font> AgeRatingFont = new DeviceVariable<Font>(
        new Font[]
        {
            FontDatabase.Helvetica18,
            FontDatabase.Helvetica18
        });

    /// <summary>
    /// Positions inside infoPanel, which is itself offset by InfoPanelPosition.
    /// </summary>
    private static readonly DeviceVariable<Vector2> LastPlayedHeadingPosition =
        new DeviceVariable<Vector2>(
            new Vector2[]
            {
                new Vector2 (105f, -100f),
                new Vector2 (5f, -55f)
            }
        );

    private static readonly DeviceVariable<Vector2> LastPlayedValuePosition =
        new DeviceVariable<Vector2>(
            new Vector2[]
            {
                new Vector2 (105f, -125f),
                new Vector2 (5f, -80f)
            }
        );

    /// <summary>
    /// Edit and delete sit side by side: delete at ProfileButtonPosition, edit one
    /// ProfileButtonOffset to its left.
    /// </summary>
    private static readonly DeviceVariable<float> ProfileButtonScale =
        new DeviceVariable<float>(
            1.2f,
            1.8f
        );

    private static readonly DeviceVariable<Vector2> ProfileButtonPosition =
        new DeviceVariable<Vector2>(
            new Vector2[]
            {
                new Vector2 (175f, -220f),
                new Vector2 (203f, -178f)
            }
        );

    private static readonly DeviceVariable<Vector2> ProfileButtonOffset =
        new DeviceVariable<Vector2>(
            new Vector2[]
            {
                new Vector2 (55f, 0f),
                new Vector2 (80f, 0f)
            }
        );

    /// <summary>
    /// IsbnPanelX is added to this position after dividing it by twice the aspect scale.
    /// </summary>
    private static readonly DeviceVariable<Vector2> IsbnPanelPosition =
        new DeviceVariable<Vector2>(
            new Vector2[]
            {
                new Vector2 (0f, -300f),
                new Vector2 (0f, -300f)
            }
        );

    private static readonly DeviceVariable<Vector2> IsbnInfoPosition =
        new DeviceVariable<Vector2>(
            new Vector2[]
            {
                new Vector2 (-520f, -65f),
                new Vector2 (-520f, -65f)
            }
        );

    /// <summary>
    /// Fixed size of the invisible hitbox that opens the age-rating popup.
    /// </summary>
    private static readonly Vector2 AgeRatingButtonSize = new Vector2(256f, 256f);

    /// <summary>
    /// Width of the age-rating popup panel; the heading is centred at half of it.
    /// </summary>
    private static readonly DeviceVariable<float> AgeRatingPopupWidth = new DeviceVariable<float>(
        625f,
        625f
        );

    /// <summary>
    /// Screen position captured after the first SetPosition in the constructor;
    /// ButtonPositionToLocal adds this, not the current Position.
    /// </summary>
    private Vector2 origin;
    private Panel profilePanel;
    private LabelButton loginButton;
    private LabelButton createButton;
    /// <summary>
    /// Shared by the edit, delete and age-rating buttons and every profile button, and updated once
    /// per frame in Update.
    /// </summary>
    private ButtonContext buttonContext = new ButtonContext();
    /// <summary>
    /// Profile buttons in display order; index i is also scroll snap point i.
    /// </summary>
    private List<CityScreenButton> profileButtons = new List<CityScreenButton>();
    /// <summary>
    /// The focused button, or null right after a rebuild; Update selects the first button whenever
    /// it is null.
    /// </summary>
    private CityScreenButton selection;
    /// <summary>
    /// True from transition start until transitioned in, and again during transition out, so the
    /// selection stays at focal distance zero.
    /// </summary>
    private bool lockFocusToSelection = false;

    #region Metadata Labels

    private FContainer infoPanel;
    private Label isbnWarning;
    private Label isbnInfo;

    private Label lastPlayedHeading;
    private Label lastPlayedValue;

    private IconCircleButton editButton;
    private IconCircleButton deleteButton;

    #endregion

    private ConfirmationPopupScreen deleteConfirmationPopup;

    private Panel playPanel;
    private ScrollPanel scrollPanel;
    private Panel isbnPanel;

    /// <summary>
    /// Static, so every instance of this screen shares the one scene object found on first
    /// construction.
    /// </summary>
    private static GameObject ageRatingIcon;
    private static SpriteRenderer ageRatingSprite;
    private Button ageRatingButton;
    private PopupScreen ageRatingPopup;

    /// <summary>
    /// Blended in place each frame between the normal and alternate city colours; labels hold these
    /// objects, so the blend reaches them.
    /// </summary>
    private CircadianColor textColor;
    private CircadianColor backgroundColor;
    private CircadianColor iconColor;

    /// <summary>
    /// Drawn in the menu background partition behind the info panel; Update sets its colour each
    /// frame.
    /// </summary>
    private FInstancedGeoSprite highlightRectangle;

    private Font metadataFont;
    private Font metadataValueFont;
    private Font isbnWarningFont;
    private Font isbnInfoFont;
    private Font ageRatingHeadingFont;
    private Font ageRatingFont;

    /// <summary>
    /// Extra horizontal shift and scale for the ISBN panel, both divided by the aspect scale where
    /// applied.
    /// </summary>
    private const float IsbnPanelX = -300f;
    private const float IsbnPanelScale = 0.6f;
    private Vector2 ageRatingLogoPosition;
    private const float AgeRatingLogoMargin = 25f;

    /// <summary>
    /// Builds every fixed part of the screen; profile buttons are added later by BuildProfilePanel,
    /// so the profile list starts empty.
    /// </summary>
    public ProfileSelectScreen(Menu menu)
        : base(menu)
    {
        // The lookup runs only for the first instance, because the results are kept in static
        // fields.
        if (ageRatingIcon == null)
        {
            ageRatingIcon = GameObject.Find("CADPA Age Icon");
            ageRatingSprite = ageRatingIcon.GetComponent<SpriteRenderer>();
        }

        // Reparented on every construction so the icon sits on the overlay stage whatever instance
        // created it.
        ageRatingIcon.transform.SetParent(Main.Instance.Scene.OverlayStage.transform);

        // Places the icon near the top-right corner: half the screen size minus the margin,
        // shifted by the east safe-area offset. For example, a half width of 512 with no safe-area
        // offset gives x = 487.
        ageRatingLogoPosition = new Vector3(
            Futile.screen.halfWidth - AgeRatingLogoMargin + Platform.Instance.GetSafeAreaOffset(CardinalDirection.EAST).x,
            Futile.screen.halfHeight - AgeRatingLogoMargin);
        ageRatingIcon.transform.localPosition = ageRatingLogoPosition;
        // Hidden until HandleTransitionedIn shows it.
        ageRatingIcon.SetActive(false);

        Locale currentLocale = LocaleDatabase.Instance.CurrentLocale;

        textColor = new CircadianColor(UI.Constants.BLACK.DayColor, UI.Constants.BLACK.NightColor);
        backgroundColor = new CircadianColor(UI.Constants.CITY_BACKGROUND.DayColor, UI.Constants.CITY_BACKGROUND.NightColor);
        iconColor = new CircadianColor(UI.Constants.WHITE.DayColor, UI.Constants.WHITE.NightColor);

        // The screen is scaled and turned 45 degrees; the button-space helpers below convert
        // through this same scale and rotation.
        Scale = 0.65f;
        Rotation = 45f;

        // One unit square, stretched by HighlightDimensions into the highlight box.
        highlightRectangle = new FInstancedGeoSprite(GeoFactory.Instance.UnitSquare,
            Main.Instance.Scene.MenuBackgroundPartitionId, 0, FInstancedGeoShader.Standard);
        highlightRectangle.color = UI.Constants.CITY_BACKGROUND;
        highlightRectangle.scaleX = HighlightDimensions.x;
        highlightRectangle.scaleY = HighlightDimensions.y;
        highlightRectangle.x = HighlightPosition.x;
        highlightRectangle.y = HighlightPosition.y;
        this.LocalFrame.AddChild(highlightRectangle);

        infoPanel = new FContainer();
        infoPanel.SetPosition(InfoPanelPosition);

        // Fonts are read from their DeviceVariables once here.
        metadataFont = MetadataFont;
        metadataValueFont = MetadataValueFont;
        isbnWarningFont = IsbnWarningFont;
        isbnInfoFont = IsbnInfoFont;
        ageRatingHeadingFont = AgeRatingHeadingFont;
        ageRatingFont = AgeRatingFont;

        lastPlayedHeading = new Label(this.theme, StringId.AAK_LAST_PLAYED, metadataFont, textColor, TextJustification.Left,
            -1, Main.Instance.Scene.MenuDetailPartitionId);
        lastPlayedHeading.anchorX = 0f;
        lastPlayedHeading.BackgroundColor = backgroundColor;
        lastPlayedHeading.SetPosition(LastPlayedHeadingPosition);
        infoPanel.AddChild(lastPlayedHeading);

        // The initial text is replaced by UpdateMetadataLabels once a profile is selected.
        lastPlayedValue = new Label(this.theme, new LocalizedString(currentLocale, "datetime"), metadataValueFont, textColor, TextJustification.Left,
            -1, Main.Instance.Scene.MenuDetailPartitionId);
        lastPlayedValue.anchorX = 0f;
        lastPlayedValue.BackgroundColor = backgroundColor;
        lastPlayedValue.SetPosition(LastPlayedValuePosition);
        infoPanel.AddChild(lastPlayedValue);

        // Selection is still null here, so this call hides both labels until a profile is
        // selected.
        UpdateMetadataLabels();

        // Edit sits one ProfileButtonOffset to the left of delete. For example, with values (175,
        // -220) and (55, 0) it lands at (120, -220).
        editButton = new IconCircleButton(theme, Icon.Type.EDIT, iconColor, buttonContext, true, 0, 1, 2.2f);
        editButton.SetPosition(ProfileButtonPosition - ProfileButtonOffset);
        editButton.scale = ProfileButtonScale;
        editButton.Color = UI.Constants.BLACK;
        editButton.SignalPress += OnEdit;
        infoPanel.AddChild(editButton);

        deleteButton = new IconCircleButton(theme, Icon.Type.DELETE_RUBBISH_BIN, iconColor, buttonContext, true, 0, 1, 2.2f);
        deleteButton.SetPosition(ProfileButtonPosition);
        deleteButton.scale = ProfileButtonScale;
        deleteButton.Color = UI.Constants.BLACK;
        deleteButton.SignalPress += OnDelete;
        infoPanel.AddChild(deleteButton);

        this.LocalFrame.AddChild(infoPanel);

        playPanel = new Panel(this.theme);

        ButtonFlags buttonFlags = GetButtonFlags(ButtonFlags.MEDIUM);

        loginButton = playPanel.AddButton(StringId.AAK_LOGIN, buttonFlags, new Icon(this.theme, CardinalDirection.SOUTH, UI.Constants.BLACK),
            OnSelect, 1.0f, KeyCode.Return, 0, true);
        loginButton.AudioProfile = UIAudioProfile.StartGame;
        loginButton.SignalMouseIn += OnButtonOver;
        loginButton.SignalMouseOut += OnButtonOut;
        loginButton.TouchPriorityOverride = UI.Constants.HIGH_TOUCH_PRIORITY;

        createButton = playPanel.AddButton(StringId.AAK_CREATE_PROFILE, buttonFlags, new Icon(this.theme, CardinalDirection.EAST, UI.Constants.BLACK),
            OnSelect, 1.0f, KeyCode.Return, 0, false);
        createButton.AudioProfile = UIAudioProfile.StartGame;
        createButton.SignalMouseIn += OnButtonOver;
        createButton.SignalMouseOut += OnButtonOut;
        createButton.TouchPriorityOverride = UI.Constants.HIGH_TOUCH_PRIORITY;

        // The hitbox origin is divided by the aspect scale, while its size stays fixed at
        // AgeRatingButtonSize.
        Vector2 ageRatingPosition = new Vector2(-100f, Futile.screen.height - 200f) / Main.Instance.AspectScale;
        Rect ageRatingHitbox = new Rect(ageRatingPosition, AgeRatingButtonSize);
        ageRatingButton = new HitboxButton(ageRatingHitbox, 0f, this.buttonContext);
        ageRatingButton.SignalRelease += OnAgeRating;
        playPanel.AddChild(ageRatingButton);

        isbnPanel = new Panel(this.theme);

        // The ISBN texts and the age-rating popup text always come from the zh_CN locale, and
        // HandleLocaleChanged does not refresh them.
        Locale chineseLocale = LocaleDatabase.Instance.GetLocale("zh_CN");
        isbnWarning = new Label(this.theme, chineseLocale.GetString(StringId.AAK_ISBN_WARNING), isbnWarningFont, UI.Constants.BLACK, TextJustification.Center, -1,
            Main.Instance.Scene.MenuDetailPartitionId);
        isbnPanel.AddLabel(isbnWarning);

        isbnInfo = new Label(this.theme, chineseLocale.GetString(StringId.AAK_ISBN_INFO), isbnInfoFont, UI.Constants.BLACK, TextJustification.Left, -1,
            Main.Instance.Scene.MenuDetailPartitionId);
        isbnInfo.anchorX = 0f;
        isbnPanel.AddLabel(isbnInfo, IsbnInfoPosition);

        // The initial scroll range spans only the first two station slots; BuildProfilePanel
        // widens it to the real button count.
        List<Vector2> stationPositions = Menu.City.GetProfileCityButtonLocations();
        Vector2 scrollMin = GetLocalPosition(stationPositions[0], stationOffset);
        Vector2 scrollMax = GetLocalPosition(stationPositions[1], stationOffset);
        scrollPanel = playPanel.AddScrollPanel(scrollMin, scrollMax);
        scrollPanel.SignalPosition += this.UpdatePosition;
        scrollPanel.SignalDocking += this.OnDock;
        scrollPanel.SignalScrollStart += this.OnScrollStart;
        scrollPanel.SignalScrollEnd += this.OnScrollEnd;

        // Panels are built before RepositionPanels, which reads the play panel's dimensions.
        this.playPanel.Build(0.5f, 0.5f);
        this.LocalFrame.AddPanel(playPanel);

        isbnPanel.Build(0.5f, 0.5f);
        // For example, with an aspect scale of 1 the panel lands at IsbnPanelPosition plus (-150,
        // 0) and is drawn at scale 0.6.
        this.LocalFrame.AddPanel(isbnPanel, IsbnPanelPosition + new Vector2(IsbnPanelX, 0) / (Main.Instance.AspectScale * 2f));
        isbnPanel.scale = IsbnPanelScale / Main.Instance.AspectScale;

        RepositionPanels();

        // Positioning must happen before origin is captured, since ButtonPositionToLocal relies on
        // origin.
        Station station = Menu.City.GetHostStation(MenuOption.SelectProfile);
        SetPosition(station, stationOffset);
        origin = Position;

        // Registers the screen so it receives HandleLocaleChanged calls.
        LocaleDatabase.Instance.AddLocalizedObject(this);

        // Created with the screen's scale; Update keeps its position in step with the screen.
        deleteConfirmationPopup = new ConfirmationPopupScreen(menu, Scale, StringId.AAK_DELETE_PROFILE_CONFIRM, OnDeleteConfirmed, OnDeleteCanceled);

        // The popup is laid out with a fixed width: heading at y 220, paragraph at y 170, tick
        // button at y -200.
        Panel popup = new Panel(Theme, AgeRatingPopupWidth, false, null);

        Label ageRatingHeading = new Label(Theme,
            chineseLocale.GetString(StringId.AAK_AGE_NOTICE_HEADING),
            ageRatingHeadingFont, UI.Constants.BLACK, TextJustification.Center, -1,
            Main.Instance.Scene.MenuDetailPartitionId, 1, null);
        ageRatingHeading.anchorX = 0.5f;
        popup.AddLabel(ageRatingHeading, new Vector2(AgeRatingPopupWidth * 0.5f, 220f));

        Label ageRatingLabel = popup.AddParagraph(chineseLocale.GetString(StringId.AAK_AGE_NOTICE), ageRatingFont);
        ageRatingLabel.anchorX = 0f;
        ageRatingLabel.SetPosition(new Vector2(0, 170f));

        TickButton dismissButton = popup.AddTickButton(70, 1, OnAgeRatingDismissed);
        dismissButton.SetPosition(new Vector2(popup.Width * 0.5f, -200f));

        popup.Build(0.5f, 0);

        ageRatingPopup = new PopupScreen(menu);
        ageRatingPopup.Frame.AddPanel(popup);
        ageRatingPopup.Scale = Scale;
    }

    /// <summary>
    /// Tablets always get SMALL buttons; all other devices get the flags passed in.
    /// </summary>
    private ButtonFlags GetButtonFlags(ButtonFlags defaultFlags)
    {
        if ((Main.Instance.DeviceTraits & DeviceTraits.Tablet) == DeviceTraits.Tablet)
        {
            return ButtonFlags.SMALL;
        }

        return defaultFlags;
    }

    /// <summary>
    /// Handler for the scroll panel's position signal: it moves the menu to the scroll position,
    /// then focuses the profile whose local x is closest to it.
    /// </summary>
    private void UpdatePosition(Vector2 position, float percentage, bool overThreshold)
    {
        this.Menu.SetLocalPosition(position, false);

        // Once a drag passes the threshold, pending button touches are cancelled so the drag does
        // not also press a button.
        if (overThreshold)
        {
            this.GlobalFrame.CancelButtonTouches();
            this.LocalFrame.CancelButtonTouches();
        }

        // Find the closest profile.
        float minimumDistance = 0f;
        CityScreenButton closest = null;

        // Only the x distance counts. On a tie the earlier button wins, because the comparison is
        // strict.
        for (int i = 0; i < profileButtons.Count; i++)
        {
            float distance = Math.Abs(GetLocalPosition(ButtonPositionToLocal(this.profileButtons[i].GetPosition()), stationScrollOffset).x - position.x);
            // The first button is always taken, because minimumDistance starts at 0 and could not
            // be beaten otherwise.
            if (closest == null || distance < minimumDistance)
            {
                closest = this.profileButtons[i];
                minimumDistance = distance;
            }
        }

        if (closest != null)
        {
            FocusProfile(closest);
        }
    }

    /// <summary>
    /// Handler for the scroll panel's docking signal; the index is a snap point, which matches a
    /// profileButtons index.
    /// </summary>
    private void OnDock(int profileIndex)
    {
        profileButtons[profileIndex].Dock(true);
    }

    /// <summary>
    /// Edit and delete stay locked while a scroll is in progress, so a drag cannot trigger them.
    /// </summary>
    private void OnScrollStart()
    {
        if (editButton != null)
        {
            editButton.IsLocked = true;
        }

        if (deleteButton != null)
        {
            deleteButton.IsLocked = true;
        }
    }

    private void OnScrollEnd(bool organic)
    {
        if (editButton != null)
        {
            editButton.IsLocked = false;
        }

        if (deleteButton != null)
        {
            deleteButton.IsLocked = false;
        }

        // The selection sound plays only when the scroll ended naturally, not when it was ended by
        // code.
        if (organic)
        {
            AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, this.selection));
        }
    }

    /// <summary>
    /// Per-frame update. It picks a default selection, refreshes the info panel, computes focal
    /// distances and the colour blend, handles arrow keys and keeps the scroll panel and delete
    /// popup following the city.
    /// </summary>
    public override void Update(TimeInterval time)
    {
        base.Update(time);
        buttonContext.Update();

        // A null selection, after construction or a rebuild, is replaced by the first button
        // without tweening, so the view jumps to it.
        if (this.selection == null && this.profileButtons.Count > 0)
        {
            SelectProfile(this.profileButtons[0], false);
        }

        UpdateInfoPanel();

        // Nothing below applies with no buttons, and the scrollOffset line needs
        // profileButtons[0].
        if (profileButtons.Count <= 0)
        {
            return;
        }

        // Find the closest city button.
        CityScreenButton closestCityButton = null;
        float closestDistance = -1.0f;

        // Correction between the screen origin and the first button's local position, added to
        // each distance below.
        Vector2 scrollOffset = this.origin - ButtonPositionToLocal(profileButtons[0].GetPosition());

        for (int i = 0; i < profileButtons.Count; i++)
        {
            CityScreenButton cityButton = profileButtons[i];
            Vector2 stationCityButtonPos = ButtonPositionToLocal(cityButton.GetPosition());

            float distance = 1000.0f;

            // While the scroll panel heads to a snap point, only that target and previously
            // focused buttons get a real distance; the others stay at 1000. A TargetSnapPoint of
            // -1 means every button is measured.
            if (scrollPanel.TargetSnapPoint == -1 ||
                scrollPanel.TargetSnapPoint == i ||
                cityButton.WasFocus)
            {
                distance = (stationCityButtonPos - this.Menu.City.Position + scrollOffset).magnitude;
            }

            // Forces the selection to be closest during transitions, whatever the scroll position.
            if (lockFocusToSelection && this.selection == cityButton)
            {
                distance = 0;
            }

            cityButton.FocalDistance = distance;
            // The strict comparison keeps the earlier button on ties.
            if (closestCityButton == null || closestDistance > distance)
            {
                closestCityButton = cityButton;
                closestDistance = distance;
            }
        }

        // Update the city color based on the closest city button.
        float blend = 0f;
        // The blend is 0 unless the closest button is an alternate one, in which case it follows
        // that button's AlphaScale from 0 to 1.
        if (closestCityButton != null && closestCityButton.IsAlternate)
        {
            blend = closestCityButton.AlphaScale;
        }

        CircadianColor.LerpInto(textColor, UI.Constants.BLACK, UI.Constants.ALTERNATE_CITY_WHITE, blend);
        CircadianColor.LerpInto(backgroundColor, UI.Constants.CITY_BACKGROUND, UI.Constants.ALTERNATE_CITY_BACKGROUND, blend);
        CircadianColor.LerpInto(iconColor, UI.Constants.WHITE, UI.Constants.BLACK, blend);

        highlightRectangle.color = backgroundColor;
        editButton.SetColor(Color32.Lerp(UI.Constants.BLACK, UI.Constants.ALTERNATE_CITY_WHITE, blend), false);
        editButton.UpdateIconColor();

        // Arrow keys move the selection by one slot. Moves past either end are ignored: with two
        // buttons and index 1 selected, Right gives 2, which fails the bound check.
        if (selection != null && !selection.IsLocked)
        {
            int delta = 0;
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                delta = -1;
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                delta = 1;
            }

            if (delta != 0)
            {
                // IndexOf gives -1 if the selection is not in the list, so Left then gives -2 and
                // is ignored, while Right gives 0.
                delta = delta + profileButtons.IndexOf(selection);

                if (delta >= 0 && delta < profileButtons.Count)
                {
                    SelectProfile(profileButtons[delta]);
                    AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, profileButtons[delta]));
                }
            }
        }

        if (scrollPanel != null)
        {
            // Keeps the scroll panel anchored to the city's current position.
            scrollPanel.SetLocalPosition(Menu.City.Position);
        }

        // The confirmation popup follows the screen's current position.
        deleteConfirmationPopup.Position = Position;
    }

    /// <summary>
    /// Scroll physics advance on the fixed time step, separate from the per-frame Update.
    /// </summary>
    public override void FixedUpdate(TimeInterval time)
    {
        if (scrollPanel != null)
        {
            scrollPanel.Update(time);
        }
    }

    /// <summary>
    /// Rebuilds the buttons without hotload, since HandleTransitionedIn does the enabling; the
    /// frame stays locked until the transition ends.
    /// </summary>
    public override void HandleTransitionIn(UI.Screen previousScreen)
    {
        Station station = Menu.City.GetHostStation(MenuOption.SelectProfile);
        SetPosition(station, stationOffset);
        BuildProfilePanel(false);

        this.LocalFrame.IsLocked = true;
        base.HandleTransitionIn(previousScreen);

        UpdatePlayButtons(Profile.Instance.GameMode);
        // Set after the base transition so the selection holds focus while the screen moves in.
        lockFocusToSelection = true;
    }

    /// <summary>
    /// Runs after the transition finishes. It sets up scrolling between the first and last buttons
    /// and unlocks all controls.
    /// </summary>
    public override void HandleTransitionedIn()
    {
        if (scrollPanel != null)
        {
            // BuildProfilePanel always leaves at least one button: the create button when there
            // are fewer than two profiles, otherwise two or more profile buttons. So the first and
            // last indices are valid here.
            scrollPanel.SetTouchCoordinates(profileButtons[0].LocalToGlobal(new Vector2(0f, 0f)),
                profileButtons[profileButtons.Count - 1].LocalToGlobal(new Vector2(0f, 0f)));
            scrollPanel.SetNumSnapPoints(profileButtons.Count);
        }

        for (int i = 0; i < profileButtons.Count; i++)
        {
            profileButtons[i].IsEnabled = true;
            profileButtons[i].HandleTransitionedIn();
        }

        deleteButton.IsLocked = false;
        editButton.IsLocked = false;
        this.LocalFrame.IsLocked = false;
        lockFocusToSelection = false;

        // The sprite and its GameObject are both switched on; transition out deactivates only the
        // GameObject.
        ageRatingSprite.enabled = true;
        ageRatingIcon.SetActive(true);
        ageRatingButton.IsLocked = false;
    }

    /// <summary>
    /// Disables and locks everything before the screen leaves, so no profile can be chosen during
    /// the transition.
    /// </summary>
    public override void HandleTransitionOut(UI.Screen nextScreen)
    {
        base.HandleTransitionOut(nextScreen);

        for (int i = 0; i < profileButtons.Count; i++)
        {
            profileButtons[i].IsEnabled = false;
            profileButtons[i].HandleTransitionOut();
        }

        this.LocalFrame.IsLocked = true;
        lockFocusToSelection = true;

        ageRatingIcon.SetActive(false);
        ageRatingButton.IsLocked = true;
    }

    /// <summary>
    /// The play panel is anchored to the bottom-right screen corner, so it must be moved when the
    /// screen dimensions change.
    /// </summary>
    public override void HandleOrientationChanged()
    {
        base.HandleOrientationChanged();
        RepositionPanels();
    }

    /// <summary>
    /// Updates the labels and profile buttons for the new locale, then rewrites the metadata text
    /// for the current selection.
    /// </summary>
    public override void HandleLocaleChanged(Locale newLocale)
    {
        base.HandleLocaleChanged(newLocale);

        lastPlayedHeading.HandleLocaleChanged(newLocale);
        lastPlayedValue.HandleLocaleChanged(newLocale);

        for (int i = 0; i < profileButtons.Count; i++)
        {
            profileButtons[i].HandleLocaleChanged(newLocale);
        }

        UpdateMetadataLabels();
    }

    /// <summary>
    /// Drops any press in progress on the scroll panel, so the drag does not continue when focus
    /// returns.
    /// </summary>
    public override void HandleApplicationLostFocus()
    {
        scrollPanel.CancelPress();
    }

    /// <summary>
    /// Called every frame from Update. It fades the info panel with the selection's dock progress
    /// and shows the controls that match the selection's type.
    /// </summary>
    private void UpdateInfoPanel()
    {
        if (selection != null)
        {
            // Text is refreshed only while the panel is fully transparent, so it never changes
            // while visible.
            if (infoPanel.alpha == 0)
            {
                UpdateMetadataLabels();
            }

            // Dock progress 0 to 1 becomes alpha 0 to 255; for example, 0.5 gives (int)127.5 =
            // 127.
            if (selection.DockProgress > 0)
            {
                int alpha = (int)(selection.DockProgress * 255);
                lastPlayedHeading.Opacity = alpha;
                lastPlayedValue.Opacity = alpha;
                infoPanel.alpha = alpha;
            }
            else
            {
                infoPanel.alpha = 0;
            }

            // A real profile offers login, edit and delete; the create slot offers only the create
            // button.
            if (selection is ProfileButton)
            {
                editButton.isVisible = true;
                editButton.IsEnabled = true;
                deleteButton.isVisible = true;
                deleteButton.IsEnabled = true;
                loginButton.isVisible = true;
                createButton.isVisible = false;
            }
            else
            {
                editButton.isVisible = false;
                editButton.IsEnabled = false;
                deleteButton.isVisible = false;
                deleteButton.IsEnabled = false;
                loginButton.isVisible = false;
                createButton.isVisible = true;
            }
        }
        else
        {
            // With no selection the create button is shown, and login is hidden.
            editButton.IsEnabled = false;
            deleteButton.IsEnabled = false;
            loginButton.isVisible = false;
            createButton.isVisible = true;
        }
    }

    /// <summary>
    /// Replaces the profile buttons with a fresh set built from the current profile list. The first
    /// slot keeps its previous position when buttons already exist, and selection is reset to null.
    /// With hotload, it also does the enabling that HandleTransitionedIn would otherwise do. Always
    /// returns true.
    /// </summary>
    private bool BuildProfilePanel(bool hotload)
    {
        Metro.Debug.Log("Building the profile select screen's profile panel.");

        List<Vector2> stationPositions = Menu.City.GetProfileCityButtonLocations();
        Vector2 stationPosition1 = stationPositions[0];
        // The spacing between the first two station slots, turned into button space, is the step
        // between consecutive buttons.
        Vector2 stationPositionOffset = LocalToButtonDisplacement(stationPositions[1] - stationPositions[0]);

        // Reusing the old first button's position keeps the row in place when it is rebuilt.
        if (profileButtons.Count > 0)
        {
            stationPosition1 = profileButtons[0].GetPosition();
        }
        else
        {
            stationPosition1 = LocalToButtonPosition(stationPosition1);
        }

        // Old buttons leave the shared context before the list is cleared; otherwise the context
        // would keep them.
        for (int i = 0; i < profileButtons.Count; i++)
        {
            buttonContext.RemoveButton(profileButtons[i]);
        }

        this.profileButtons.Clear();
        if (this.profilePanel != null)
        {
            this.GlobalFrame.RemovePanel(this.profilePanel, false);
        }
        // The new panel shares buttonContext, so its buttons update with the rest of the screen.
        this.profilePanel = new Panel(this.theme, -1f, false, this.buttonContext);
        List<AaProfileData> aaProfiles = new List<AaProfileData>();
        foreach (AaProfileData aaProfile in Profile.Instance.AllAaProfiles())
        {
            aaProfiles.Add(aaProfile);
        }

        AaProfileData activeProfile = Profile.Instance.ActiveAaProfile;
        // The active profile always sorts first, and the others follow most recently played first,
        // by the negated timestamp comparison. For example, profiles last played on days 1, 3 and
        // 2, with none active, come out as 3, 2, 1.
        aaProfiles.Sort(
            delegate(AaProfileData a, AaProfileData b)
            {
                return
                (object) a == (object) activeProfile ?
                    -1 : (object) b == (object) activeProfile ?
                        1 : -a.LastPlayedUtcTimestamp.CompareTo(b.LastPlayedUtcTimestamp);
            }
            );

        foreach (AaProfileData aaProfile in aaProfiles)
        {
            ProfileButton button = this.profilePanel.AddProfileButton(aaProfile,
                new Button.TouchEventDelegate(this.OnProfileButtonSelected));
            // Each button is placed one step further than the one before: slot n is at the first
            // slot plus n times the step.
            button.SetPosition(stationPosition1 + stationPositionOffset * profileButtons.Count);
            button.IsEnabled = false;
            this.profileButtons.Add(button);
        }

        // The create slot appears only with fewer than two profiles: zero profiles give just the
        // create button, one profile gives profile plus create, and two or more give profiles
        // only.
        if (Profile.Instance.AllAaProfiles().Count < 2)
        {
            CreateProfileButton button = this.profilePanel.AddCreateProfileButton(
                new Button.TouchEventDelegate(this.OnProfileButtonSelected));
            button.SetPosition(stationPosition1 + stationPositionOffset * profileButtons.Count);
            button.IsEnabled = false;
            this.profileButtons.Add(button);
        }

        this.profilePanel.Build(0f, 0f);
        this.GlobalFrame.AddPanel(this.profilePanel, Vector2.zero);

        // The scroll range runs from the first slot to the last. For example, three buttons span
        // two steps, and one button gives equal ends.
        Vector2 scrollMin = GetLocalPosition(stationPositions[0], stationOffset);
        Vector2 scrollMax = GetLocalPosition(stationPositions[0] + (stationPositions[1] - stationPositions[0]) * (profileButtons.Count - 1), stationOffset);

        scrollPanel.SetLocalCoordinates(scrollMin, scrollMax);
        scrollPanel.Reset();

        // After a deletion no transition follows, so touch bounds, snap points and enabling are
        // set here directly.
        if (hotload)
        {
            scrollPanel.SetTouchCoordinates(profileButtons[0].LocalToGlobal(new Vector2(0f, 0f)),
                profileButtons[profileButtons.Count - 1].LocalToGlobal(new Vector2(0f, 0f)));
            scrollPanel.SetNumSnapPoints(profileButtons.Count);

            for (int i = 0; i < profileButtons.Count; i++)
            {
                profileButtons[i].IsEnabled = true;
                profileButtons[i].HandleTransitionedIn();
            }
        }

        // Clearing the selection makes the next Update select the first button.
        this.selection = null;

        return true;
    }

    /// <summary>
    /// The login button takes the colour of the given game mode and is enabled only when something
    /// is selected.
    /// </summary>
    private void UpdatePlayButtons(GameMode newGameMode)
    {
        loginButton.BackgroundColor = this.Menu.GetModeColor(newGameMode);

        if (this.selection != null)
        {
            loginButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Converts a local position into the profile panel's button space: subtract the screen
    /// position, rotate by Rotation, divide by Scale.
    /// </summary>
    private Vector2 LocalToButtonPosition(Vector2 localPosition)
    {
        return ((localPosition) - Position).GetRotatedVector(Rotation) / Scale;
    }

    /// <summary>
    /// Same transform as above without the translation, for spacings. Rotation keeps length, so at
    /// scale 0.65 a 65-unit step becomes 100.
    /// </summary>
    private Vector2 LocalToButtonDisplacement(Vector2 localDisplacement)
    {
        return localDisplacement.GetRotatedVector(Rotation) / Scale;
    }

    /// <summary>
    /// Inverse of the conversion above: scale, rotate back by -Rotation, then add the origin
    /// captured in the constructor.
    /// </summary>
    private Vector2 ButtonPositionToLocal(Vector2 buttonPosition)
    {
        return (buttonPosition * Scale).GetRotatedVector(Rotation * -1f) + origin;
    }

    /// <summary>
    /// Places the play panel in the bottom-right corner, inset by the screen margin and the east
    /// safe-area offset.
    /// </summary>
    private void RepositionPanels()
    {
        // The panel's half size is multiplied by the aspect scale so its edge sits one margin from
        // the screen edge.
        Vector2 playPosition = new Vector2(Futile.screen.halfWidth - playPanel.Dimensions.width * 0.5f *
            Main.Instance.AspectScale - UI.Screen.MARGIN, -Futile.screen.halfHeight + playPanel.Dimensions.height * 0.5f *
            Main.Instance.AspectScale + UI.Screen.MARGIN);
        playPosition += Platform.Instance.GetSafeAreaOffset(CardinalDirection.EAST);
        // Dividing by the aspect scale converts the result into the panel's coordinate space.
        playPosition /= Main.Instance.AspectScale;

        playPanel.SetPosition(playPosition);
    }

    /// <summary>
    /// Passes the new theme to the labels, the edit and delete buttons and the confirmation popup,
    /// and recolours the highlight and buttons.
    /// </summary>
    public override void HandleThemeChanged(Theme theme)
    {
        base.HandleThemeChanged(theme);
        highlightRectangle.color = UI.Constants.LIGHT_BEIGE.GetColor(this.theme);
        lastPlayedHeading.HandleThemeChanged(theme);
        lastPlayedValue.HandleThemeChanged(theme);
        if (editButton != null)
        {
            editButton.HandleThemeChanged(theme);
            editButton.Color = UI.Constants.BLACK.GetColor(this.theme);
        }

        if (deleteButton != null)
        {
            deleteButton.HandleThemeChanged(theme);
            deleteButton.Color = UI.Constants.BLACK.GetColor(this.theme);
        }

        deleteConfirmationPopup?.HandleThemeChanged(theme);
    }

    /// <summary>
    /// Sets the info panel text for the selection type. A profile shows "last played" with its
    /// date, the create slot shows only a "new profile" heading, and anything else hides both
    /// labels.
    /// </summary>
    private void UpdateMetadataLabels()
    {
        if (selection is ProfileButton)
        {
            ProfileButton profileButton = (ProfileButton) selection;
            AaProfileData aaProfile = profileButton.AaProfile;
            Locale currentLocale = LocaleDatabase.Instance.CurrentLocale;
            FFont metadataValueFont = this.metadataValueFont.GetFFont(currentLocale);

            lastPlayedHeading.SetText(LocaleDatabase.Instance.CurrentLocale.GetString(StringId.AAK_LAST_PLAYED));
            lastPlayedHeading.isVisible = true;

            LocalizedString playTimeString;
            // A timestamp equal to DateTime.MinValue counts as never played; any later value is
            // shown as local date and time in the current locale's format.
            if (aaProfile.LastPlayedUtcTimestamp > DateTime.MinValue)
            {
                playTimeString = new LocalizedString(currentLocale, currentLocale.FormatDateTime(aaProfile.LastPlayedUtcTimestamp.ToLocalTime()));
            }
            else
            {
                playTimeString = LocaleDatabase.Instance.CurrentLocale.GetString(StringId.AAK_NEVER_PLAYED);
            }
            lastPlayedValue.SetText(playTimeString);
            lastPlayedValue.isVisible = true;
        }
        else if (selection is CreateProfileButton)
        {
            // The create slot has no date, so the value label is hidden.
            lastPlayedHeading.SetText(LocaleDatabase.Instance.CurrentLocale.GetString(StringId.AAK_NEW_PROFILE));
            lastPlayedHeading.isVisible = true;
            lastPlayedValue.isVisible = false;
        }
        else
        {
            lastPlayedHeading.isVisible = false;
            lastPlayedValue.isVisible = false;
        }
    }

    /// <summary>
    /// Makes the button the focused selection and enables login. Returns false without changes if
    /// it is already selected.
    /// </summary>
    private bool FocusProfile(CityScreenButton button, bool tween = true)
    {
        // Returning early avoids turning focus off and back on for the same button every scroll
        // frame.
        if (this.selection == button)
        {
            return false;
        }

        if (this.selection != null)
        {
            this.selection.IsFocus = false;
        }

        button.IsFocus = true;
        this.selection = button;
        loginButton.IsEnabled = true;

        return true;
    }

    /// <summary>
    /// Moves to a button, either by tweening the scroll panel to its snap point or by jumping
    /// straight there.
    /// </summary>
    private void SelectProfile(CityScreenButton button, bool tween = true)
    {
        // A button not in the list falls back to index 0.
        int index = 0;
        for (int i = 0; i < profileButtons.Count; i++)
        {
            if (profileButtons[i] == button)
            {
                index = i;
                break;
            }
        }

        // The tween is possible only once HandleTransitionedIn has set snap points. Input is
        // ignored for this frame so the triggering press does not also start a drag.
        if (tween && scrollPanel.GetNumSnapPoints() > 0)
        {
            scrollPanel.ScrollToSnapPoint(index, 0.4f, false);
            scrollPanel.IgnoreInputOnFrame = Time.frameCount;
        }
        else
        {
            // Jump path: positions at the station slot, docks the chosen button at once and
            // undocks the rest, with no animation.
            List<Vector2> stationPositions = Menu.City.GetProfileCityButtonLocations();
            Vector2 localStationPosition1 = GetLocalPosition(stationPositions[index], stationOffset);
            UpdatePosition(localStationPosition1, 0f, true);
            UpdateMetadataLabels();

            // 1000 matches the far distance Update gives to buttons that are not targeted.
            for (int j = 0; j < this.profileButtons.Count; j++)
            {
                if (j != index)
                {
                    this.profileButtons[j].FocalDistance = 1000f;
                    this.profileButtons[j].DockProgress = 0f;
                }
                else
                {
                    this.profileButtons[j].FocalDistance = 0f;
                    this.profileButtons[j].Dock(false);
                }
            }
        }
    }

    /// <summary>
    /// Shared handler for the login and create buttons, and for a second tap on a docked profile.
    /// It acts on the current selection, not on the pressed button.
    /// </summary>
    private void OnSelect(Button button, FTouch touch)
    {
        // Presses are ignored while the menu is still tweening.
        if (Menu.IsTweening)
        {
            return;
        }

        // Stops this same press from being read as the start of a scroll.
        scrollPanel.IgnoreInputOnFrame = Time.frameCount;

        if (selection != null)
        {
            if (selection is ProfileButton)
            {
                Select(((ProfileButton) selection).AaProfile);
            }
            else if (selection is CreateProfileButton)
            {
                Platform.Instance.AttemptCreateNewProfile();
            }
        }
    }

    /// <summary>
    /// Disables every profile button and locks the side controls before handing the profile to
    /// Profile.Instance. Then refreshes each profile button's active-profile icon.
    /// </summary>
    private void Select(AaProfileData aaProfile)
    {
        for (int i = 0; i < profileButtons.Count; i++)
        {
            profileButtons[i].WasFocus = false;
            profileButtons[i].IsEnabled = false;
        }

        editButton.IsLocked = true;
        deleteButton.IsLocked = true;
        ageRatingButton.IsLocked = true;

        Profile.Instance.SelectAaProfile(aaProfile);

        // Only ProfileButtons have an active icon; the create button is skipped.
        foreach (CityScreenButton button in profileButtons)
        {
            if (button is ProfileButton)
            {
                ((ProfileButton) button).UpdateActiveIcon();
            }
        }
    }

    /// <summary>
    /// A tap on the already selected, docked button acts as login or create. A tap on any other
    /// button scrolls to it and plays the selection sound.
    /// </summary>
    private void OnProfileButtonSelected(Button button, FTouch touch)
    {
        CityScreenButton cityButton = button as CityScreenButton;
        if (cityButton == null)
        {
            return;
        }

        if (cityButton == selection && cityButton.IsDocked)
        {
            OnSelect(button, touch);
        }
        else
        {
            SelectProfile(cityButton);
            AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, button));
        }
    }

    /// <summary>
    /// While the pointer is over login or create, scroll input is blocked so a press there does not
    /// drag the row.
    /// </summary>
    private void OnButtonOver(Button button, FTouch touch)
    {
        scrollPanel.InputBlocked = true;
    }

    private void OnButtonOut(Button button, FTouch touch)
    {
        scrollPanel.InputBlocked = false;
    }

    /// <summary>
    /// Opens the selected profile for editing by going through the same lock-and-select path as
    /// Select, with the profile flagged as editing.
    /// </summary>
    private void OnEdit(Button button, FTouch touch)
    {
        if (selection == null)
        {
            return;
        }

        if (selection is ProfileButton)
        {
            for (int i = 0; i < profileButtons.Count; i++)
            {
                profileButtons[i].WasFocus = false;
                profileButtons[i].IsEnabled = false;
            }

            editButton.IsLocked = true;
            deleteButton.IsLocked = true;
            ageRatingButton.IsLocked = true;

            AaProfileData aaProfile = ((ProfileButton) selection).AaProfile;
            // The timestamp is updated before the profile is selected.
            aaProfile.UpdateLastPlayedTimestamp();
            aaProfile.IsEditing = true;
            Profile.Instance.SelectAaProfile(aaProfile);
        }
    }

    /// <summary>
    /// Locks the side controls while the confirmation popup is open; confirm or cancel unlocks
    /// them.
    /// </summary>
    private void OnDelete(Button button, FTouch touch)
    {
        deleteButton.IsLocked = true;
        editButton.IsLocked = true;
        ageRatingButton.IsLocked = true;

        deleteConfirmationPopup.Show();
    }

    /// <summary>
    /// Deletes the selected profile after confirmation, then rebuilds the row at once with hotload.
    /// </summary>
    private void OnDeleteConfirmed()
    {
        deleteConfirmationPopup.Hide();
        deleteButton.IsLocked = false;
        editButton.IsLocked = false;
        ageRatingButton.IsLocked = false;

        if (selection is ProfileButton)
        {
            AaProfileData profileData = ((ProfileButton) selection).AaProfile;
            Profile.Instance.LogoutAaProfile();

            // The profile is deleted only if it is still in the profile list after logout.
            if (Profile.Instance.AllAaProfiles().Contains(profileData))
            {
                Profile.Instance.DeleteAaProfile(profileData);
            }
        }

        // The rebuild clears the selection, so the next Update selects the new first button.
        BuildProfilePanel(true);
    }

    /// <summary>
    /// Closes the popup and unlocks the controls, leaving the profiles unchanged.
    /// </summary>
    private void OnDeleteCanceled()
    {
        deleteConfirmationPopup.Hide();
        deleteButton.IsLocked = false;
        editButton.IsLocked = false;
        ageRatingButton.IsLocked = false;
    }

    /// <summary>
    /// Locks the side controls while the age-rating popup is open; its tick button unlocks them.
    /// </summary>
    private void OnAgeRating(Button button, FTouch touch)
    {
        deleteButton.IsLocked = true;
        editButton.IsLocked = true;
        ageRatingButton.IsLocked = true;

        ageRatingPopup.Show();
    }

    /// <summary>
    /// Handler for the popup's tick button: hides the popup and restores the three controls locked
    /// by OnAgeRating.
    /// </summary>
    private void OnAgeRatingDismissed(Button button, FTouch touch)
    {
        ageRatingPopup.Hide();
        deleteButton.IsLocked = false;
        editButton.IsLocked = false;
        ageRatingButton.IsLocked = false;
    }
}
