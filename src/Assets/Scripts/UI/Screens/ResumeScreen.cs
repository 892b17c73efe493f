/*
 * Shows the saved games as a scrollable row of city buttons on a rotated, scaled plane, lets the
 * player resume or delete one, and shows the chosen save's device, date and time. The constructor
 * builds a highlight rectangle, an info panel with three labels and a delete button, and a play
 * panel holding the resume button and a scroll panel. Each transition in rebuilds the buttons from
 * the profile's local and foreign archives through BuildCityPanel. Scroll panel signals drive
 * UpdatePosition, which moves the menu and focuses the button nearest the scroll position. Update
 * then ranks buttons by focal distance, blends colours, handles arrow keys and fades the info
 * panel by dock progress. An archive change only sets a flag, and Update rebuilds once no delete
 * popup, press or scroll is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResumeScreen : MenuScreen, ILocalized
{
    /// <summary>
    /// The first value is used on phones and the second on tablets. It is added when turning city
    /// button locations into screen-local positions for the scroll ends, for SelectCity's direct
    /// jump and for the screen's own placement.
    /// </summary>
    private static DeviceVariable<Vector2> stationOffset = new DeviceVariable<Vector2>(
        new Vector2(109, -148),   //phone
        new Vector2(109, -181));  //tablet

    /// <summary>
    /// A zero offset, so UpdatePosition compares button x values against the scroll position with
    /// no station shift.
    /// </summary>
    private static Vector2 stationScrollOffset = new Vector2(0, 0);

    /// <summary>
    /// The x size also narrows the width allowed for the resume label in GetButtonFlags.
    /// </summary>
    private static DeviceVariable<Vector2> HighlightDimensions = new DeviceVariable<Vector2>(
        new Vector2(118, 275), //phone
        new Vector2(140, 318));//tablet

    private static DeviceVariable<Vector2> HighlightPosition = new DeviceVariable<Vector2>(
        new Vector2(0, 0),  //phone
        new Vector2(0, 4)); //tablet

    private static DeviceVariable<Vector2> InfoPanelPosition = new DeviceVariable<Vector2>(
        new Vector2(-102, -215), //phone
        new Vector2(-118, -245)); //tablet

    private static DeviceVariable<Font> MetadataFont = new DeviceVariable<Font>(
        FontDatabase.Helvetica18, //phone
        FontDatabase.Helvetica18);//tablet

    private static DeviceVariable<Vector2> MetadataLabelPosition = new DeviceVariable<Vector2>(
        new Vector2(-2, 6), //phone
        new Vector2(-1, 13)); //tablet
    private static DeviceVariable<Vector2> MetadataLabelRightPosition = new DeviceVariable<Vector2>(
        new Vector2(204, 6), //phone
        new Vector2(232, 13));//tablet

    private static DeviceVariable<float> DeleteButtonScale = new DeviceVariable<float>(
        1.2f, //phone
        1.8f);//tablet

    private static DeviceVariable<Vector2> DeleteButtonPosition = new DeviceVariable<Vector2>(
        new Vector2(175, -10), //phone
        new Vector2(203, -8)); //tablet
    private static DeviceVariable<Vector2> DeleteButtonPositionRight = new DeviceVariable<Vector2>(
        new Vector2(30, -10), //phone
        new Vector2(38, -8));//tablet

    /// <summary>
    /// The screen position captured at the end of the constructor. ButtonPositionToLocal adds it
    /// back, and Update measures focal distance relative to it.
    /// </summary>
    private Vector2 origin;
    private UI.Panel cityPanel;
    private UI.LabelButton resumeButton;
    /// <summary>
    /// The focused button. BuildCityPanel sets it to null, and the next Update picks a button
    /// again.
    /// </summary>
    private UI.CityButton selection;
    /// <summary>
    /// True from the start of a transition in until it completes, and again after a transition out.
    /// While true, Update forces the selected button's focal distance to 0.
    /// </summary>
    private bool lockFocusToSelection;

    private FContainer infoPanel;
    private UI.Label deviceLabel;
    private UI.Label dateLabel;
    private UI.Label timeLabel;
    private UI.IconCircleButton deleteButton;

    private UI.Panel playPanel;
    private List<UI.CityButton> resumeGameButtons = new List<UI.CityButton>();
    private UI.ScrollPanel scrollPanel;
    private UI.ButtonContext buttonContext = new UI.ButtonContext();

    private CircadianColor textColor;
    private CircadianColor backgroundColor;
    private CircadianColor iconColor;

    private FInstancedGeoSprite highlightRectangle;

    private Font metadataFont;

    private UI.ConfirmationPopupScreen deleteConfirmationPopup;
    /// <summary>
    /// Set while the delete popup is open. It also holds back the archive rebuild in Update.
    /// </summary>
    private bool isConfirmingDelete;

    /// <summary>
    /// Set by HandleGameArchivesChanged and cleared by Update once a rebuild can run.
    /// </summary>
    private bool hotloadArchives;
    /// <summary>
    /// The button index to restore after a hotload rebuild. A value of -1 means none, and Update's
    /// clamp then picks button 0.
    /// </summary>
    private int previousSelectedCityIndex;

    /// <summary>
    /// Update only rebuilds archives once HandleTransitionedIn has set this.
    /// </summary>
    private bool hasTransitionedIn;

    public ResumeScreen(Menu menu) : base(menu)
    {
        this.textColor = new CircadianColor(UI.Constants.BLACK.DayColor, UI.Constants.BLACK.NightColor);
        this.backgroundColor = new CircadianColor(UI.Constants.CITY_BACKGROUND.DayColor, UI.Constants.CITY_BACKGROUND.NightColor);
        this.iconColor = new CircadianColor(UI.Constants.WHITE.DayColor, UI.Constants.WHITE.NightColor);

        // The scale and rotation define the button plane. The three conversion helpers depend on
        // them, so changing these moves every city button.
        this.Scale = 0.65f;
        this.Rotation = 45;
        this.SetBackOption(MenuOption.Home, CardinalDirection.WEST);

        // A unit square, so scaleX and scaleY below equal its size in local units.
        this.highlightRectangle = new FInstancedGeoSprite(GeoFactory.Instance.UnitSquare, Main.Instance.Scene.MenuBackgroundPartitionId);
        this.highlightRectangle.color = UI.Constants.CITY_BACKGROUND;
        this.highlightRectangle.scaleX = HighlightDimensions.x;
        this.highlightRectangle.scaleY = HighlightDimensions.y;
        this.highlightRectangle.x = HighlightPosition.x;
        this.highlightRectangle.y = HighlightPosition.y;
        this.LocalFrame.AddChild(highlightRectangle);

        // Read once for the initial layout. HandleLocaleChanged and UpdateMetadataLabels place the
        // labels and the delete button again later.
        bool rightToLeft = LocaleDatabase.Instance.CurrentLocale.TextDirection == TextDirection.RIGHT_TO_LEFT;

        // Construct the info panel.
        this.infoPanel = new FContainer();
        this.infoPanel.SetPosition(InfoPanelPosition);

        this.metadataFont = MetadataFont;

        // The initial text is replaced by UpdateMetadataLabels once a save is selected.
        this.deviceLabel = new UI.Label(this.theme, new LocalizedString(LocaleDatabase.Instance.CurrentLocale, "iPhone 12 Pro Max"), this.metadataFont, this.textColor, UI.TextJustification.DontBreak, -1f, Main.Instance.Scene.MenuDetailPartitionId, 0, null);
        this.deviceLabel.BackgroundColor = this.backgroundColor;
        this.deviceLabel.alignment = rightToLeft ? FLabelAlignment.Right : FLabelAlignment.Left;
        this.deviceLabel.SetPosition(rightToLeft ? MetadataLabelRightPosition : MetadataLabelPosition);
        this.infoPanel.AddChild(this.deviceLabel);

        this.dateLabel = new UI.Label(this.theme, new LocalizedString(LocaleDatabase.Instance.CurrentLocale, "date"), this.metadataFont, this.textColor, UI.TextJustification.DontBreak, -1f, Main.Instance.Scene.MenuDetailPartitionId, 0, null);
        this.dateLabel.BackgroundColor = this.backgroundColor;
        this.dateLabel.alignment = rightToLeft ? FLabelAlignment.Right : FLabelAlignment.Left;
        // The date position is derived from the device label's position and font, so the device
        // label must be placed first.
        this.dateLabel.SetPosition(this.DateLabelPosition);
        this.infoPanel.AddChild(this.dateLabel);

        this.timeLabel = new UI.Label(this.theme, new LocalizedString(LocaleDatabase.Instance.CurrentLocale, "time"), this.metadataFont, this.textColor, UI.TextJustification.DontBreak, -1f, Main.Instance.Scene.MenuDetailPartitionId, 0, null);
        this.timeLabel.BackgroundColor = this.backgroundColor;
        this.timeLabel.alignment = rightToLeft ? FLabelAlignment.Right : FLabelAlignment.Left;
        this.timeLabel.SetPosition(this.TimeLabelPosition);
        this.infoPanel.AddChild(this.timeLabel);

        // No button is selected yet, so this call hides all three labels.
        this.UpdateMetadataLabels();

        this.deleteButton = new UI.IconCircleButton(this.theme, UI.Icon.Type.DELETE_RUBBISH_BIN, this.iconColor, this.buttonContext, true, 0, 1f, 2.2f);
        this.deleteButton.SetPosition(rightToLeft ? DeleteButtonPositionRight : DeleteButtonPosition);
        this.deleteButton.scale = DeleteButtonScale;
        this.deleteButton.Color = UI.Constants.BLACK;
        this.deleteButton.SignalPress += this.OnDelete;
        this.infoPanel.AddChild(this.deleteButton);

        LocalFrame.AddChild(this.infoPanel);

        this.playPanel = new UI.Panel(this.theme);
        // GetButtonFlags reads the play panel's button font, so the play panel must exist before
        // this call.
        UI.ButtonFlags buttonFlags = this.GetButtonFlags(UI.ButtonFlags.MEDIUMLARGE);
        this.resumeButton = this.playPanel.AddButton(StringId.RESUME, buttonFlags, new UI.Icon(this.theme, CardinalDirection.EAST, UI.Constants.BLACK), this.OnPlay, 1, KeyCode.Return);
        this.resumeButton.AudioProfile = UIAudioProfile.StartGame;
        this.resumeButton.SignalMouseIn += OnButtonOver;
        this.resumeButton.SignalMouseOut += OnButtonOut;
        this.resumeButton.TouchPriorityOverride = UI.Constants.HIGH_TOUCH_PRIORITY;
        // Adds the same hover handlers to the back panel's buttons, so scroll input is blocked
        // while the pointer is over them. The buttons are looked for only inside the first child
        // container.
        if (this.backPanel.GetChildCount() > 0)
        {
            FContainer buttonsContainer = this.backPanel.GetChildAt(0) as FContainer;
            if (buttonsContainer != null)
            {
                for (int i = 0; i < buttonsContainer.GetChildCount(); i++)
                {
                    UI.Button button = buttonsContainer.GetChildAt(i) as UI.Button;
                    if (button != null)
                    {
                        button.SignalMouseIn += OnButtonOver;
                        button.SignalMouseOut += OnButtonOut;
                    }
                }
            }
        }

        // The first two city button locations give the start of the row and the step between
        // buttons. These scroll ends are temporary, and BuildCityPanel resets them once the button
        // count is known.
        List<Vector2> localCityButtonPositions = this.Menu.City.GetCityButtonLocations();
        Vector2 top = this.GetLocalPosition(localCityButtonPositions[0], stationOffset);
        Vector2 bottom = this.GetLocalPosition(localCityButtonPositions[1], stationOffset);
        this.scrollPanel = this.playPanel.AddScrollPanel(top, bottom);
        this.scrollPanel.SignalPosition += this.UpdatePosition;
        this.scrollPanel.SignalDocking += this.OnDock;
        this.scrollPanel.SignalScrollStart += this.OnScrollStart;
        this.scrollPanel.SignalScrollEnd += this.OnScrollEnd;

        this.playPanel.Build(0.5f, 0.5f);
        this.LocalFrame.AddPanel(this.playPanel);

        // Must run after Build so the play panel's Dimensions are valid.
        this.RepositionPanels();

        Station toCity = menu.City.GetHostStation(MenuOption.City);
        this.SetPosition(toCity, stationOffset);
        // The origin is set only here. HandleTransitionIn calls SetPosition again but leaves the
        // origin unchanged.
        this.origin = this.Position;

        this.deleteConfirmationPopup = new UI.ConfirmationPopupScreen(menu, Scale, StringId.DELETE_SAVED_GAME_CONFIRM, this.OnDeleteConfirmed, this.OnDeleteCanceled);

        // Registers this screen for locale updates, which reach HandleLocaleChanged.
        LocaleDatabase.Instance.AddLocalizedObject(this);
    }

    /// <summary>
    /// One text line below the device label. For example, lineHeight 20 and LineHeightScale 1.2 put
    /// it 24 units lower.
    /// </summary>
    private Vector2 DateLabelPosition
    {
        get
        {
            return this.deviceLabel.GetPosition() - new Vector2(0, this.deviceLabel.font.lineHeight * this.deviceLabel.font.LineHeightScale);
        }
    }

    /// <summary>
    /// Two text lines below the device label, so it is 48 units lower in the same example.
    /// </summary>
    private Vector2 TimeLabelPosition
    {
        get
        {
            return this.deviceLabel.GetPosition() - new Vector2(0, this.deviceLabel.font.lineHeight * this.deviceLabel.font.LineHeightScale * 2);
        }
    }

    /// <summary>
    /// Tablets always get SMALL. Otherwise the RESUME text width in the default font is compared
    /// with half of (halfWidth minus highlight width) divided by AspectScale. For example,
    /// halfWidth 480, a highlight width of 118 and AspectScale 1 give a limit of 181, so a label
    /// 200 wide switches to SMALL.
    /// </summary>
    private UI.ButtonFlags GetButtonFlags(UI.ButtonFlags defaultFlags)
    {
        // Force Tablet flag.
        if ((Main.Instance.DeviceTraits & DeviceTraits.Tablet) == DeviceTraits.Tablet)
        {
            return UI.ButtonFlags.SMALL;
        }

        LocalizedString labelText = LocaleDatabase.Instance.CurrentLocale.GetString(StringId.RESUME);
        Font buttonFont = this.playPanel.GetButtonFont(defaultFlags);
        float buttonWidth = labelText.GetWidth(buttonFont);
        float maxWidth = (Futile.screen.halfWidth / Main.Instance.AspectScale) - (HighlightDimensions.x / Main.Instance.AspectScale);
        return buttonWidth > (maxWidth * 0.5f) ? UI.ButtonFlags.SMALL : defaultFlags;
    }

    /// <summary>
    /// Called by the scroll panel as it moves and directly by SelectCity. It moves the menu to the
    /// scroll position and cancels button touches once the drag passes the threshold, so a drag
    /// does not count as a tap. It then focuses the button whose local x is nearest position.x, and
    /// on a tie the earlier button wins.
    /// </summary>
    private void UpdatePosition(Vector2 position, float percentage, bool overThreshold)
    {
        this.Menu.SetLocalPosition(position);

        if (overThreshold)
        {
            this.GlobalFrame.CancelButtonTouches();
            this.LocalFrame.CancelButtonTouches();
        }

        float closestDistance = 0;
        UI.CityButton closestButton = null;
        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            // Maps the button from the rotated button plane back into screen-local space before
            // measuring.
            float distance = Math.Abs(GetLocalPosition(ButtonPositionToLocal(this.resumeGameButtons[i].GetPosition()), stationScrollOffset).x - position.x);
            if ((closestButton == null) || distance < closestDistance)
            {
                closestButton = this.resumeGameButtons[i];
                closestDistance = distance;
            }
        }

        if (closestButton != null)
        {
            this.FocusCity(closestButton, tween: true);
        }
    }

    /// <summary>
    /// The snap index is used directly as the index into the button list.
    /// </summary>
    private void OnDock(int city)
    {
        this.resumeGameButtons[city].Dock(true);
    }

    /// <summary>
    /// Locks the back and delete buttons while scrolling, so a tap during a drag cannot leave the
    /// screen or open the delete popup.
    /// </summary>
    private void OnScrollStart()
    {
        this.backPanel.IsLocked = true;
        if (this.deleteButton != null)
        {
            this.deleteButton.IsLocked = true;
        }
    }

    /// <summary>
    /// Only an organic scroll plays the selection sound here. OnCity and the arrow keys play it
    /// themselves when they scroll.
    /// </summary>
    private void OnScrollEnd(bool organic)
    {
        this.backPanel.IsLocked = false;
        if (this.deleteButton != null)
        {
            this.deleteButton.IsLocked = false;
        }

        if (organic)
        {
            AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, this.selection));
        }
    }

    public override void Update(TimeInterval time)
    {
        base.Update(time);

        // The rebuild waits until no delete is pending, the scroll panel is released and still,
        // and the transition has finished. If the rebuild finds no saves, the screen backs out.
        if (this.hotloadArchives &&
            !this.isConfirmingDelete &&
            !this.scrollPanel.IsPressed &&
            this.scrollPanel.IsStopped &&
            this.hasTransitionedIn)
        {
            this.hotloadArchives = false;
            if (!this.BuildCityPanel(hotload: true))
            {
                this.Menu.Option = this.GetBackOption();
            }
        }

        this.buttonContext.Update();

        // After a rebuild the selection is null, so a button is picked again. For example, a
        // stored index of 2 with only 2 buttons left is clamped to 1, and -1 becomes 0. The index
        // is then reset so it is used only once.
        if (this.selection == null && this.resumeGameButtons.Count > 0)
        {
            int previousSelectedCityIndex = Mathf.Clamp(this.previousSelectedCityIndex, 0, this.resumeGameButtons.Count - 1);
            this.SelectCity(this.resumeGameButtons[previousSelectedCityIndex]);
            this.previousSelectedCityIndex = -1;
        }

        this.UpdateInfoPanel();

        // Update city buttons.
        if (this.resumeGameButtons.Count <= 0)
        {
            return;
        }

        // The value p shifts distances so that the first button's distance equals the distance
        // from the origin to the city position. Each other button is offset by its spacing from
        // the first. During a programmatic scroll, only the target snap button and the previous
        // focus get a real distance; all others stay at 1000.
        UI.CityButton closest = null;
        float distance = -1;
        Vector2 p = this.origin - this.ButtonPositionToLocal(this.resumeGameButtons[0].GetPosition());
        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            UI.CityButton button = this.resumeGameButtons[i];
            Vector2 buttonPosition = ButtonPositionToLocal(button.GetPosition());
            float buttonDistance = 1000f;
            if (this.scrollPanel.TargetSnapPoint == -1 || this.scrollPanel.TargetSnapPoint == i || button.WasFocus)
            {
                buttonDistance = (buttonPosition - this.Menu.City.Position + p).magnitude;
            }
            if (this.lockFocusToSelection && button == this.selection)
            {
                buttonDistance = 0f;
            }
            button.FocalDistance = buttonDistance;

            if (closest == null || (distance > buttonDistance))
            {
                closest = button;
                distance = buttonDistance;
            }
        }

        // The value is 0 unless the closest button is an alternate city, in which case its
        // AlphaScale is used. That value blends the text, background, icon and delete colours from
        // the default palette (0) to the alternate one (1).
        float alphaScale = 0f;
        if (closest != null && closest.IsAlternate)
        {
            alphaScale = closest.AlphaScale;
        }

        CircadianColor.LerpInto(this.textColor, UI.Constants.BLACK, UI.Constants.ALTERNATE_CITY_WHITE, alphaScale);
        CircadianColor.LerpInto(this.backgroundColor, UI.Constants.CITY_BACKGROUND, UI.Constants.ALTERNATE_CITY_BACKGROUND, alphaScale);
        CircadianColor.LerpInto(this.iconColor, UI.Constants.WHITE, UI.Constants.BLACK, alphaScale);

        this.highlightRectangle.color = this.backgroundColor;

        this.deleteButton.SetColor(Color32.Lerp(UI.Constants.BLACK, UI.Constants.ALTERNATE_CITY_WHITE, alphaScale));
        this.deleteButton.UpdateIconColor();

        // The arrow keys move one button from the selection's index and do not wrap. For example,
        // Left at index 0 gives -1 and is ignored.
        if (this.selection != null && !this.selection.IsLocked)
        {
            int move = 0;
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                move = -1;
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                move = 1;
            }
            if (move != 0)
            {
                move += this.resumeGameButtons.IndexOf(this.selection);
                if ((move >= 0) && (move < this.resumeGameButtons.Count))
                {
                    this.SelectCity(this.resumeGameButtons[move], tween: true);
                    AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, this.resumeGameButtons[move]));
                }
            }
        }

        // Keeps the scroll panel anchored to the city's current position.
        if (this.scrollPanel != null)
        {
            this.scrollPanel.SetLocalPosition(this.Menu.City.Position);
        }

        // Keeps the delete popup at this screen's position.
        this.deleteConfirmationPopup.Position = this.Position;
    }

    /// <summary>
    /// Scroll physics advance on the fixed timestep, separate from Update.
    /// </summary>
    public override void FixedUpdate(TimeInterval time)
    {
        if (this.scrollPanel != null)
        {
            this.scrollPanel.Update(time);
        }
    }

    /// <summary>
    /// Finds the button that holds the given city, selects it and that city within it, and
    /// refreshes the labels. If no button matches, the first button is selected without the label
    /// refresh.
    /// </summary>
    public void SelectCity(CityDefinition cityDefinition, bool tween = false)
    {
        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            if (this.resumeGameButtons[i].HasCity(cityDefinition))
            {
                this.SelectCity(this.resumeGameButtons[i], tween);
                this.resumeGameButtons[i].SelectCity(cityDefinition);
                this.UpdateMetadataLabels();
                return;
            }
        }

        if (this.resumeGameButtons.Count > 0)
        {
            this.SelectCity(this.resumeGameButtons[0], tween);
        }
    }

    /// <summary>
    /// Rebuilds without hotload, so snap points and button enabling wait for HandleTransitionedIn.
    /// The return value is ignored, because an empty list is handled there. The local frame stays
    /// locked until the transition completes.
    /// </summary>
    public override void HandleTransitionIn(UI.Screen previousScreen)
    {
        Station toCity = this.Menu.City.GetHostStation(MenuOption.City);
        this.SetPosition(toCity, stationOffset);
        this.BuildCityPanel(hotload: false);

        this.previousSelectedCityIndex = -1;
        this.LocalFrame.IsLocked = true;

        base.HandleTransitionIn(previousScreen);

        this.UpdatePlayButtons(Profile.Instance.GameMode);

        this.lockFocusToSelection = true;
        this.hasTransitionedIn = false;
    }

    /// <summary>
    /// The touch range runs from the first button's global position to the last one's, with one
    /// snap point per button. If no buttons or saves exist, the screen returns to its back option.
    /// </summary>
    public override void HandleTransitionedIn()
    {
        if (this.scrollPanel != null && this.resumeGameButtons.Count > 0)
        {
            this.scrollPanel.SetTouchCoordinates(
                this.resumeGameButtons[0].LocalToGlobal(new Vector2(0, 0)),
                this.resumeGameButtons[this.resumeGameButtons.Count - 1].LocalToGlobal(new Vector2(0, 0)));
            this.scrollPanel.SetNumSnapPoints(this.resumeGameButtons.Count);
        }

        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            this.resumeGameButtons[i].IsEnabled = true;
            this.resumeGameButtons[i].HandleTransitionedIn();
        }

        this.LocalFrame.IsLocked = false;
        this.lockFocusToSelection = false;

        // Back out if we have no valid savegames.
        if (this.resumeGameButtons.Count == 0 || !Profile.Instance.HasAnySavedGames)
        {
            this.Menu.Option = this.GetBackOption();
        }

        this.hasTransitionedIn = true;
    }

    /// <summary>
    /// Disables the buttons and locks the frame, so nothing responds while the screen leaves.
    /// </summary>
    public override void HandleTransitionOut(UI.Screen nextScreen)
    {
        base.HandleTransitionOut(nextScreen);

        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            this.resumeGameButtons[i].IsEnabled = false;
            this.resumeGameButtons[i].HandleTransitionOut();
        }

        this.LocalFrame.IsLocked = true;
        this.lockFocusToSelection = true;
        this.hasTransitionedIn = false;
    }

    public override void HandleOrientationChanged()
    {
        base.HandleOrientationChanged();

        this.RepositionPanels();
    }

    /// <summary>
    /// Only sets the flag while the menu option is ResumeFromNetwork. Update performs the deferred
    /// rebuild.
    /// </summary>
    public override void HandleGameArchivesChanged()
    {
        if (this.Menu.Option == MenuOption.ResumeFromNetwork)
        {
            this.hotloadArchives = true;
        }
    }

    /// <summary>
    /// The date and time labels are not passed the locale here. UpdateMetadataLabels at the end
    /// reformats all three labels.
    /// </summary>
    public override void HandleLocaleChanged(Locale newLocale)
    {
        base.HandleLocaleChanged(newLocale);

        this.deviceLabel.HandleLocaleChanged(newLocale);

        if (this.deleteButton != null)
        {
            bool rightToLeft = LocaleDatabase.Instance.CurrentLocale.TextDirection == TextDirection.RIGHT_TO_LEFT;
            this.deleteButton.SetPosition(rightToLeft ? DeleteButtonPositionRight : DeleteButtonPosition);
        }

        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            this.resumeGameButtons[i].HandleLocaleChanged(newLocale);
        }

        this.deleteConfirmationPopup.HandleLocaleChanged(newLocale);

        this.UpdateMetadataLabels();
    }

    /// <summary>
    /// Cancels any press so the scroll panel is not left pressed when focus returns.
    /// </summary>
    public override void HandleApplicationLostFocus()
    {
        this.scrollPanel.CancelPress();
    }

    /// <summary>
    /// Fades the info panel with the selection's dock progress, mapped from 0–1 to 0–255. For
    /// example, 0.5 gives 127 because the cast truncates 127.5. When the panel was fully hidden,
    /// the labels are refreshed first, so it fades in showing the current save. The delete button
    /// is enabled only while a button is selected.
    /// </summary>
    private void UpdateInfoPanel()
    {
        if (this.selection != null)
        {
            if (this.infoPanel.alpha == 0)
            {
                this.UpdateMetadataLabels();
            }

            if (this.selection.DockProgress > 0)
            {
                int alpha = (int)(this.selection.DockProgress * 0xFF);
                this.deviceLabel.Opacity = alpha;
                this.dateLabel.Opacity = alpha;
                this.timeLabel.Opacity = alpha;
                this.infoPanel.alpha = alpha;
            }
            else
            {
                this.infoPanel.alpha = 0;
            }

            this.deleteButton.IsEnabled = true;
        }
        else
        {
            this.infoPanel.alpha = 0;
            this.deleteButton.IsEnabled = false;
        }
    }

    /// <summary>
    /// Returns false with no changes when the profile has no saves. Otherwise it replaces all
    /// buttons, placing the local save first and then the foreign saves. Button n goes at a + b*n
    /// in button space; for example, a = (0,0) and b = (150,0) put the third button at (300,0). The
    /// scroll range then runs from the first location to the first plus (count - 1) steps, so with
    /// one save both ends are the same. The selection is cleared and Update picks a button again.
    /// </summary>
    private bool BuildCityPanel(bool hotload)
    {
        Debug.Log("Building the resume screen's city panel.");

        Profile profile = Profile.Instance;

        if (!profile.HasAnySavedGames)
        {
            Debug.Log("No archived games!");
            return false; //Should never happen
        }

        List<Vector2> cities = this.Menu.City.GetCityButtonLocations();

        Vector2 a = cities[0];
        // The step between the first two locations, converted into button-plane units.
        Vector2 b = this.LocalToButtonDisplacement(cities[1] - cities[0]);

        if (this.resumeGameButtons.Count > 0)
        {
            // Reusing the current first button's position keeps the row where it is across hotload
            // rebuilds.
            a = this.resumeGameButtons[0].GetPosition();
        }
        else
        {
            a = this.LocalToButtonPosition(a);
        }

        int selectedIndex = -1;
        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            if (this.resumeGameButtons[i] == this.selection)
            {
                selectedIndex = i;
            }

            // Old buttons are removed from the shared context before the list is cleared, so stale
            // buttons stop getting context updates.
            this.buttonContext.RemoveButton(this.resumeGameButtons[i]);
        }

        this.resumeGameButtons.Clear();

        if (this.cityPanel != null)
        {
            this.GlobalFrame.RemovePanel(this.cityPanel);
        }
        this.cityPanel = new UI.Panel(this.theme, sharedButtonContext: this.buttonContext);

        List<GameArchive> archives = new List<GameArchive>();

        if (profile.LocalSavedGame != null)
        {
            Debug.Log("Adding the local archived game.");
            archives.Add(profile.LocalSavedGame);
        }

        Debug.Log("Adding {0} foreign archived games.", profile.ForeignSavedGames.Count);

        archives.AddRange(profile.ForeignSavedGames);

        foreach (GameArchive archive in archives)
        {
            UI.CityButton cityButton = this.cityPanel.AddResumeGameButton(archive, this.OnCity);
            cityButton.SetPosition(a + (b * this.resumeGameButtons.Count));
            cityButton.IsEnabled = false;
            this.resumeGameButtons.Add(cityButton);
        }

        this.cityPanel.Build(0.0f, 0.0f);
        this.GlobalFrame.AddPanel(this.cityPanel, Vector2.zero);

        Vector2 top = this.GetLocalPosition(cities[0], stationOffset);
        Vector2 bottom = this.GetLocalPosition((cities[0] + (cities[1] - cities[0]) * (this.resumeGameButtons.Count - 1)), stationOffset);

        this.scrollPanel.SetLocalCoordinates(top, bottom);
        this.scrollPanel.Reset();

        // No transition follows a hotload, so this block does the work HandleTransitionedIn would
        // do: set snap points, enable the buttons and restore the selected index.
        if (hotload)
        {
            this.scrollPanel.SetTouchCoordinates(
                this.resumeGameButtons[0].LocalToGlobal(new Vector2(0, 0)),
                this.resumeGameButtons[this.resumeGameButtons.Count - 1].LocalToGlobal(new Vector2(0, 0)));
            this.scrollPanel.SetNumSnapPoints(this.resumeGameButtons.Count);

            for (int i = 0; i < this.resumeGameButtons.Count; i++)
            {
                this.resumeGameButtons[i].IsEnabled = true;
                this.resumeGameButtons[i].HandleTransitionedIn();
            }

            this.previousSelectedCityIndex = selectedIndex;
        }

        this.selection = null;

        return true;
    }

    /// <summary>
    /// Colours the resume button by game mode. It only enables the button; it never disables it.
    /// </summary>
    private void UpdatePlayButtons(GameMode newGameMode)
    {
        this.resumeButton.BackgroundColor = this.Menu.GetModeColor(newGameMode, false);

        if (this.selection != null)
        {
            this.resumeButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Removes the screen position, rotates by Rotation and divides by Scale. ButtonPositionToLocal
    /// reverses this using origin, so the two are exact inverses only while Position equals origin.
    /// </summary>
    private Vector2 LocalToButtonPosition(Vector2 localPosition)
    {
        return (localPosition - Position).GetRotatedVector(Rotation) / Scale;
    }

    /// <summary>
    /// The same as LocalToButtonPosition but without removing the position, for differences between
    /// points. For example, at scale 0.65 a local length of 65 becomes 100 button units.
    /// </summary>
    private Vector2 LocalToButtonDisplacement(Vector2 localDisplacement)
    {
        return localDisplacement.GetRotatedVector(Rotation) / Scale;
    }

    /// <summary>
    /// Multiplies by Scale, rotates back by -Rotation and adds origin.
    /// </summary>
    private Vector2 ButtonPositionToLocal(Vector2 buttonPosition)
    {
        return (buttonPosition * Scale).GetRotatedVector(Rotation * -1f) + this.origin;
    }

    /// <summary>
    /// Puts the play panel in the bottom-right corner, inset by MARGIN and the east safe-area
    /// offset, then divides by AspectScale to get local units. For example, halfWidth 480, panel
    /// width 200, AspectScale 1 and MARGIN 10 give x = 370.
    /// </summary>
    private void RepositionPanels()
    {
        Vector2 playPosition = (new Vector2(
            (Futile.screen.halfWidth - (this.playPanel.Dimensions.width * 0.5f * Main.Instance.AspectScale)) - UI.Screen.MARGIN,
            ((-Futile.screen.halfHeight) + (this.playPanel.Dimensions.height * 0.5f * Main.Instance.AspectScale)) + UI.Screen.MARGIN)
            + Platform.Instance.GetSafeAreaOffset(CardinalDirection.EAST))
            / Main.Instance.AspectScale;

        this.playPanel.SetPosition(playPosition);
    }

    public override void HandleThemeChanged(Theme theme)
    {
        base.HandleThemeChanged(theme);

        this.highlightRectangle.color = UI.Constants.LIGHT_BEIGE.GetColor(this.theme);
        this.deviceLabel.HandleThemeChanged(theme);
        this.dateLabel.HandleThemeChanged(theme);
        if (this.deleteButton != null)
        {
            this.deleteButton.HandleThemeChanged(theme);
            this.deleteButton.Color = UI.Constants.BLACK.GetColor(this.theme);
        }
        this.deleteConfirmationPopup.HandleThemeChanged(theme);
    }

    /// <summary>
    /// Builds the given panel and adds it at a fixed local offset.
    /// </summary>
    protected void AddCityDetailsPanel(UI.Panel cityDetailsPanel)
    {
        cityDetailsPanel.Build(0f, 0f);
        this.LocalFrame.AddPanel(cityDetailsPanel, new Vector2(-40, -45));
    }

    /// <summary>
    /// The device name comes from the save's device model and uses the fallback locale. The date
    /// and time are the save's UTC timestamp converted to local time and formatted by the current
    /// locale. The font is set before the date and time are placed, because their offsets depend on
    /// it.
    /// </summary>
    private void UpdateMetadataLabels()
    {
        if (this.selection != null)
        {
            GameArchive archive = this.selection.GameArchive;

            Locale currentLocale = LocaleDatabase.Instance.CurrentLocale;

            this.deviceLabel.isVisible = true;
            this.deviceLabel.SetText(new LocalizedString(LocaleDatabase.Instance.FallbackLocale, DeviceNameLookup.GetDeviceNameFromModel(archive.DeviceModel)));

            this.dateLabel.isVisible = true;
            this.dateLabel.SetText(new LocalizedString(currentLocale, currentLocale.FormatDate(archive.UtcTimestamp.ToLocalTime())));

            this.timeLabel.isVisible = true;
            this.timeLabel.SetText(new LocalizedString(currentLocale, currentLocale.FormatTime(archive.UtcTimestamp.ToLocalTime())));

            bool leftToRight = currentLocale.TextDirection == TextDirection.LEFT_TO_RIGHT;
            if (leftToRight)
            {
                this.deviceLabel.SetPosition(MetadataLabelPosition);
            }
            else
            {
                this.deviceLabel.SetPosition(MetadataLabelRightPosition);
            }

            FLabelAlignment alignment = leftToRight ? FLabelAlignment.Left : FLabelAlignment.Right;
            this.deviceLabel.alignment = alignment;
            this.deviceLabel.Font = this.metadataFont;

            this.dateLabel.alignment = alignment;
            this.dateLabel.SetPosition(this.DateLabelPosition);

            this.timeLabel.alignment = alignment;
            this.timeLabel.SetPosition(this.TimeLabelPosition);
        }
        else
        {
            this.deviceLabel.isVisible = false;
            this.dateLabel.isVisible = false;
            this.timeLabel.isVisible = false;
        }
    }

    /// <summary>
    /// Moves the focus flag from the old selection to the button and enables resume. Returns true
    /// only when the selection changed.
    /// </summary>
    private bool FocusCity(UI.CityButton button, bool tween = true)
    {
        if (this.selection != button)
        {
            if (this.selection != null)
            {
                this.selection.IsFocus = false;
            }

            button.IsFocus = true;
            this.selection = button;
            this.resumeButton.IsEnabled = true;

            return true;
        }
        return false;
    }

    /// <summary>
    /// An unknown button falls back to index 0. With snap points, the scroll panel animates and
    /// UpdatePosition focuses the button through its signals, and input is ignored for this frame.
    /// Before snap points exist, as in Update's first pick after HandleTransitionIn, it jumps there
    /// directly: it focuses and docks the button at once and resets the other buttons.
    /// </summary>
    private void SelectCity(UI.CityButton button, bool tween = true)
    {
        int index = 0;
        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            if (this.resumeGameButtons[i] == button)
            {
                index = i;
                break;
            }
        }

        if (tween && this.scrollPanel.GetNumSnapPoints() > 0)
        {
            this.scrollPanel.ScrollToSnapPoint(index);
            this.scrollPanel.IgnoreInputOnFrame = Time.frameCount;
        }
        else
        {
            List<Vector2> cities = this.Menu.City.GetCityButtonLocations();
            Vector2 top = this.GetLocalPosition(cities[index], stationOffset);
            this.UpdatePosition(top, 0, true);

            this.UpdateMetadataLabels();

            for (int i = 0; i < this.resumeGameButtons.Count; i++)
            {
                if (i != index)
                {
                    this.resumeGameButtons[i].FocalDistance = 1000;
                    this.resumeGameButtons[i].DockProgress = 0;
                }
                else
                {
                    this.resumeGameButtons[i].FocalDistance = 0;
                    this.resumeGameButtons[i].Dock(false);
                }
            }
        }
    }

    /// <summary>
    /// Ignored while the menu is tweening. The scroll panel ignores input this frame, so the tap
    /// does not also move the row.
    /// </summary>
    private void OnPlay(UI.Button button, FTouch touch)
    {
        if (this.Menu.IsTweening)
            return;

        this.scrollPanel.IgnoreInputOnFrame = Time.frameCount;

        if (this.selection != null)
        {
            this.Play(this.selection.GameArchive);
        }
    }

    /// <summary>
    /// Clears focus memory and disables every button before the game starts. The start sound is
    /// scheduled at the current DSP time.
    /// </summary>
    private void Play(GameArchive archive)
    {
        for (int i = 0; i < this.resumeGameButtons.Count; i++)
        {
            this.resumeGameButtons[i].WasFocus = false;
            this.resumeGameButtons[i].IsEnabled = false;
        }

        //Start the game
        this.Menu.StartGame(new Game(archive));

        AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateEvent(
            dspTime: AudioSystem.Instance.DspTime,
            type: AudioEventType.StartGame,
            clock: this.Menu.City.City.Clock,
            duration: 0.5f,
            gain: 1f));
    }

    /// <summary>
    /// A tap on the button that is already selected and docked resumes that save. Any other tap
    /// selects the button with a scroll and a sound.
    /// </summary>
    private void OnCity(UI.Button button, FTouch touch)
    {
        UI.CityButton cityButton = button as UI.CityButton;
        if (cityButton == null)
        {
            return; //Safety check, this should never happen
        }

        if (cityButton == this.selection && cityButton.IsDocked)
        {
            this.OnPlay(button, touch);
        }
        else
        {
            this.SelectCity(cityButton, tween: true);
            AudioSystem.Instance.ScheduleEvent(AudioEvent.CreateUIEvent(UIEventType.CitySelected, button));
        }
    }

    /// <summary>
    /// While the pointer is over a button, the scroll panel takes no input.
    /// </summary>
    private void OnButtonOver(UI.Button button, FTouch touch)
    {
        this.scrollPanel.InputBlocked = true;
    }

    private void OnButtonOut(UI.Button button, FTouch touch)
    {
        this.scrollPanel.InputBlocked = false;
    }

    /// <summary>
    /// Does nothing without a selection. Otherwise it locks the delete button and sets the flag
    /// that also delays any archive rebuild.
    /// </summary>
    private void OnDelete(UI.Button button, FTouch touch)
    {
        if (this.selection != null)
        {
            this.isConfirmingDelete = true;
            this.deleteButton.IsLocked = true;
            this.deleteConfirmationPopup.Show();
        }
    }

    /// <summary>
    /// Deletes the selected archive from the profile. This screen's buttons are rebuilt only when
    /// HandleGameArchivesChanged sets hotloadArchives.
    /// </summary>
    private void OnDeleteConfirmed()
    {
        this.isConfirmingDelete = false;
        this.deleteConfirmationPopup.Hide();
        this.deleteButton.IsLocked = false;
        if (this.selection != null)
        {
            Profile.Instance.DeleteArchivedGame(this.selection.GameArchive);
        }
    }

    /// <summary>
    /// Closes the popup and unlocks the delete button without deleting anything.
    /// </summary>
    private void OnDeleteCanceled()
    {
        this.isConfirmingDelete = false;
        this.deleteConfirmationPopup.Hide();
        this.deleteButton.IsLocked = false;
    }

}
