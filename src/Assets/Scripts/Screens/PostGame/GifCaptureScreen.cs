/*
 * Lets the player preview and save an animated GIF in one of two modes: a short loop of the city's
 * trains drawn in a separate render city, or a timelapse taken from the session's recorded movie.
 * The constructor builds the sidebar toggles, an optional save button, a shared playback panel
 * with scrubber and VCR buttons, and one movie panel per mode. HandleTransitionIn must run before
 * playback: it builds the train loop capturer, attaches both render cities to their containers,
 * sizes backgrounds and picks a mode. Scrubber position selects the frame the active capturer
 * shows. While a save runs, Update advances it each frame and shows progress on the scrubber.
 */
using System.Collections.Generic;
using UnityEngine;

public class GifCaptureScreen : PostGameScreen {

	/// <summary>
	/// Layout values here are divided by Main.AspectRatioDelta where used, which cancels the
	/// Main.AspectRatioDelta scale applied to the panels that hold them.
	/// </summary>
	private const float ScrubberY = -256f;
	private const float ScrubberSize = 520f;
	private const float VCRButtonSize = 1.9f;
	private const float VCRButtonSpacing = 95f;
	private const float MovieY = 19.2f;
	private const float MovieScale = 0.6f;
	/// <summary>
	/// Timelapse mode is offered only when the recorded movie has at least this many frames.
	/// </summary>
	private const int MinTimelapseFrames = 5;

	private enum Mode {
		TrainLoop,
		Timelapse
	}

	/// <summary>
	/// Fixed slots: 0 skips to start, 1 pauses, 2 plays, 3 skips to end. Pause and play share the
	/// centre position, and only one of them is visible at a time.
	/// </summary>
	private VCRButton[] vcrButtons = new VCRButton[4];

	private Mode currentMode;
	private TrainLoopGif trainLoop;
	private TimelapseGif timelapse;
	/// <summary>
	/// Last frame index sent to the active capturer by OnScrub, so the same frame is not set twice.
	/// It is reset to 0 on every mode change.
	/// </summary>
	private int currentFrame = 0;

	// Left Sidebar
	private static UI.Icon.Type ShareIcon = UI.Icon.Type.DOWNLOAD_GIF;
	private UI.PhotoSidebarButton trainLoopButton;
	private UI.PhotoSidebarButton timelapseButton;
	/// <summary>
	/// True only when both modes are available. Update uses it to decide whether the sidebar panel
	/// is detached and reattached around a save step.
	/// </summary>
	private bool isLeftSidebarVisible = false;

	// Playback Panel
	private UI.Panel playbackPanel;
	private UI.ButtonContext vcrButtonContext;
	private UI.Scrubber scrubber;
	private UI.IconCircleButton shareButton;

	// Train Loop Panel
	private UI.Panel trainLoopPanel;
	private FContainer trainLoopContainer;
	private FGeoSprite trainLoopBackgroundSprite;

	// Timelapse Panel
	private UI.Panel timelapsePanel;
	private FContainer timelapseContainer;
	private FGeoSprite timelapseBackgroundSprite;

	// Shared Behavior
	private bool isFadingTransition;

	/// <summary>
	/// Resolves the capturer for the current mode. trainLoop is null before the first transition in
	/// and after the fade-out completes, which is why callers test for null.
	/// </summary>
	private GifCapturer currentCapturer {
		get {
			switch (currentMode) {
					case Mode.TrainLoop:
						return trainLoop;
					case Mode.Timelapse:
						return timelapse;
					default:
						throw new System.ArgumentException(string.Format("Unexpected value for currentMode in GifCaptureScreen: {0}", currentMode));
			}
		}
	}

	/// <summary>
	/// Capturers are not attached here but in HandleTransitionIn, so the setup methods only create
	/// containers, sprites and buttons.
	/// </summary>
	public GifCaptureScreen(Game game) : base(game) {
		vcrButtonContext = new UI.ButtonContext();

		float buttonSize = (float) SidebarPanelButtonSize / Main.AspectRatioDelta;
		trainLoopButton = new UI.PhotoSidebarButton(theme, UI.Icon.Type.CLOCK_SHORT, buttonSize, true);
		trainLoopButton.SignalRelease += OnTrainLoopPressed;

		timelapseButton = new UI.PhotoSidebarButton(theme, UI.Icon.Type.CLOCK_LONG, buttonSize, true);
		timelapseButton.SignalRelease += OnTimelapsePressed;

		BuildLeftSidebar(
			new List<UI.IconCircleButton> { trainLoopButton, timelapseButton }
		);

		// The save button stays null on expo or retail demo builds, or after a memory warning, so
		// every later use checks it for null.
		if (!(Main.IsExpo || Main.IsRetailDemo || Main.Instance.HasReceievedMemoryWarning)) {
			shareButton = new UI.IconCircleButton(theme, ShareIcon, UI.Constants.WHITE, null, true, 1, buttonSize, 2.2f);
			shareButton.AudioProfile = UIAudioProfile.Save;
			shareButton.SignalRelease += OnShare;
			SetRightButton(shareButton);
		}

		// All three panels are added to the frame here. SetMode later removes whichever movie
		// panel is not in use.
		SetupSharedPanel();
		SetupTrainLoopPanel();
		SetupTimelapsePanel();

		AddBackgroundSprite();
		// Runs last because it recolours every button, panel and sprite built above; both
		// capturers are still null and are skipped.
		HandleThemeChanged(theme);
	}

	/// <summary>
	/// True as soon as one line is not mothballed and has a train. A city with no lines gives
	/// false.
	/// </summary>
	private bool IsTrainLoopAvailable {
		get {
			for (int i = 0; i < subject.City.LineCount; i++) {
				Line line = subject.City.GetLine(i);
				if (!line.IsMothballed && line.TrainCount > 0) {
					return true;
				}
			}
			return false;
		}
	}

	private bool IsTimelapseAvailable {
		get {
			return subject.Movie.FrameCount >= MinTimelapseFrames;
		}
	}

	public bool IsAvailable {
		get {
			// When both are false, HandleTransitionIn still falls back to timelapse mode.
			return IsTrainLoopAvailable || IsTimelapseAvailable;
		}
	}

	private void SetupSharedPanel() {
		float bottomOffset = GetBottomSafeAreaOffset();

		playbackPanel = new UI.Panel(theme);
		playbackPanel.scale = Main.AspectRatioDelta;

		scrubber = new UI.Scrubber(theme, ScrubberSize / Main.AspectRatioDelta);
		scrubber.SignalPosition += OnScrub;
		scrubber.SignalStop += OnScrubberPause;
		scrubber.SignalPause += OnScrubberPause;
		// The scrubber sits below the movie and is raised by the bottom safe-area inset.
		playbackPanel.AddElement(scrubber, new Vector2(0f, ScrubberY / Main.AspectRatioDelta + bottomOffset));

		float buttonSize = VCRButtonSize / Main.AspectRatioDelta;
		float buttonSpacing = VCRButtonSpacing / Main.AspectRatioDelta;
		UI.Panel buttonPanel = new UI.Panel(theme);

		vcrButtonContext = new UI.ButtonContext();

		vcrButtons[0] = new VCRButton(VCRButtonType.SKIP_PREVIOUS, theme, vcrButtonContext, buttonSize);
		vcrButtons[0].AudioProfile = UIAudioProfile.MovieControl;
		vcrButtons[0].SignalRelease += OnGoToStart;
		buttonPanel.AddElement(vcrButtons[0], new Vector2(-buttonSpacing, 0f));

		// Pause starts hidden at the centre, under play, because playback starts paused.
		vcrButtons[1] = new VCRButton(VCRButtonType.PAUSE, theme, vcrButtonContext, buttonSize);
		vcrButtons[1].SignalRelease += OnPause;
		vcrButtons[1].isVisible = false;
		vcrButtons[1].AudioProfile = UIAudioProfile.MovieControl;
		buttonPanel.AddElement(vcrButtons[1], new Vector2(0f, 0f));

		vcrButtons[2] = new VCRButton(VCRButtonType.PLAY, theme, vcrButtonContext, buttonSize);
		vcrButtons[2].SignalRelease += OnPlay;
		vcrButtons[2].AudioProfile = UIAudioProfile.MovieControl;
		buttonPanel.AddElement(vcrButtons[2], new Vector2(0f, 0f));

		vcrButtons[3] = new VCRButton(VCRButtonType.SKIP_NEXT, theme, vcrButtonContext, buttonSize);
		vcrButtons[3].AudioProfile = UIAudioProfile.MovieControl;
		vcrButtons[3].SignalRelease += OnGoToEnd;
		buttonPanel.AddElement(vcrButtons[3], new Vector2(buttonSpacing, 0f));

		// The button row sits below the scrubber and is also raised by the safe-area inset.
		buttonPanel.y = -322f / Main.AspectRatioDelta + bottomOffset;

		playbackPanel.AddChild(buttonPanel);
		playbackPanel.Build();
		Frame.AddPanel(playbackPanel);
	}

	private void SetupTrainLoopPanel() {
		trainLoopPanel = new UI.Panel(theme);

			trainLoopContainer = new FContainer();
			trainLoopContainer.scale = MovieScale / (Main.Instance.AspectScale * Main.AspectRatioDelta);
			trainLoopContainer.y = MovieY / Main.AspectRatioDelta + GetBottomSafeAreaOffset();
			trainLoopPanel.AddChild(trainLoopContainer);

			// A unit square on the mask partition, scaled 10000 times, gives the container one
			// large mask sprite.
			FGeoSprite maskSprite = new FGeoSprite(GeoFactory.Instance.UnitSquare, Main.Instance.Scene.MaskPartitionId, 1, FShader.Mask);
			maskSprite.scale = 10000f;
			trainLoopContainer.AddChild(maskSprite);

			// Its size is set in HandleTransitionIn, because it depends on whether the playable
			// area is limited.
			trainLoopBackgroundSprite = new FGeoSprite(
				GeoFactory.Instance.UnitSquare,
				Main.Instance.Scene.BackgroundPartitionId,
				1,
				FShader.Canvas);
			trainLoopBackgroundSprite.color = subject.City.Definition.Theme.BackgroundColor;
			trainLoopContainer.AddChild(trainLoopBackgroundSprite);

		trainLoopPanel.Build();
		trainLoopPanel.scale = Main.AspectRatioDelta;
		Frame.AddPanel(trainLoopPanel);
	}

	/// <summary>
	/// Same structure as SetupTrainLoopPanel, with the timelapse container and background.
	/// </summary>
	private void SetupTimelapsePanel() {
		timelapsePanel = new UI.Panel(theme);

			timelapseContainer = new FContainer();
			timelapseContainer.scale = MovieScale / (Main.Instance.AspectScale * Main.AspectRatioDelta);
			timelapseContainer.y = MovieY / Main.AspectRatioDelta + GetBottomSafeAreaOffset();
			timelapsePanel.AddChild(timelapseContainer);

			FGeoSprite maskSprite = new FGeoSprite(GeoFactory.Instance.UnitSquare, Main.Instance.Scene.MaskPartitionId, 1, FShader.Mask);
			maskSprite.scale = 10000f;
			timelapseContainer.AddChild(maskSprite);

			timelapseBackgroundSprite = new FGeoSprite(
				GeoFactory.Instance.UnitSquare,
				Main.Instance.Scene.BackgroundPartitionId,
				1,
				FShader.Canvas);
			timelapseBackgroundSprite.color = subject.City.Definition.Theme.BackgroundColor;
			timelapseContainer.AddChild(timelapseBackgroundSprite);

		timelapsePanel.Build();
		timelapsePanel.scale = Main.AspectRatioDelta;
		Frame.AddPanel(timelapsePanel);
	}

	public override void HandleTransitionIn(UI.Screen previousScreen) {
		isFadingTransition = previousScreen is GameOverScreen;
		base.HandleTransitionIn(previousScreen);

		// A train loop left from an earlier visit is released before a new one is built from the
		// city definition.
		if (trainLoop != null) {
			trainLoop.Release();
		}
		trainLoop = new TrainLoopGif(subject.City.Definition);
		// The timelapse reuses the subject's movie object itself.
		timelapse = subject.Movie;

			// Redirects each render city's layer into its container so the city draws inside that
			// mode's panel.
			trainLoop.RenderCity.CityLayer.container = trainLoopContainer;
			timelapse.RenderCity.CityLayer.container = timelapseContainer;

			// An unlimited area fills the half-screen. A limited area keeps the default aspect
			// ratio. For example, with halfHeight 400, a default ratio of 1.5 and a wider screen,
			// scaleX becomes 600 while scaleY stays 400.
			if (!subject.IsPlayableAreaLimited) {
				trainLoopBackgroundSprite.scaleX = Futile.screen.halfWidth;
				trainLoopBackgroundSprite.scaleY = Futile.screen.halfHeight;
				timelapseBackgroundSprite.scaleX = Futile.screen.halfWidth;
				timelapseBackgroundSprite.scaleY = Futile.screen.halfHeight;
			} else if (Main.Instance.AspectRatio > Main.DefaultAspectRatio) {
				trainLoopBackgroundSprite.scaleX = Futile.screen.halfHeight * Main.DefaultAspectRatio;
				trainLoopBackgroundSprite.scaleY = Futile.screen.halfHeight;
				timelapseBackgroundSprite.scaleX = Futile.screen.halfHeight * Main.DefaultAspectRatio;
				timelapseBackgroundSprite.scaleY = Futile.screen.halfHeight;
			} else {
				trainLoopBackgroundSprite.scaleX = Futile.screen.halfWidth;
				trainLoopBackgroundSprite.scaleY = Futile.screen.halfWidth / Main.DefaultAspectRatio;
				timelapseBackgroundSprite.scaleX = Futile.screen.halfWidth;
				timelapseBackgroundSprite.scaleY = Futile.screen.halfWidth / Main.DefaultAspectRatio;
			}

		// Must follow creation of trainLoop, because it ends by generating that capturer's frames.
		ConfigureTrainLoopCity(subject.City, trainLoop.RenderCity);

		// When arriving from game over without skipping transitions, the containers start fully
		// transparent and SetTweenAlpha fades them in on the 0 to 255 scale.
		if ((previousScreen is GameOverScreen) && !Profile.Instance.IsSkippingTransitions) {
			trainLoopContainer.alpha = 0;
			timelapseContainer.alpha = 0;
		} else {
			trainLoopContainer.alpha = 255;
			timelapseContainer.alpha = 255;
		}

		trainLoopButton.IsEnabled = IsTrainLoopAvailable;
		timelapseButton.IsEnabled = IsTimelapseAvailable;

		// The train loop is preferred. Timelapse is selected otherwise, even when it is
		// unavailable too. force makes the reset and panel swap happen even if currentMode already
		// holds that value.
		if (trainLoopButton.IsEnabled) {
			trainLoopButton.IsSelected = true;
			SetMode(Mode.TrainLoop, true);
		} else {
			timelapseButton.IsSelected = true;
			SetMode(Mode.Timelapse, true);
		}

		// The sidebar is shown only when there is a real choice between two modes.
		isLeftSidebarVisible = trainLoopButton.IsEnabled && timelapseButton.IsEnabled;
		if (isLeftSidebarVisible) {
			Frame.AddPanel(leftSidebarPanel);
		} else {
			Frame.RemovePanel(leftSidebarPanel);
		}

		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.Event("GifCapture", "Enter", "");
		}
	}

	public override void HandleTransitionOut(UI.Screen nextScreen) {
		base.HandleTransitionOut(nextScreen);
		isFadingTransition = nextScreen is GameOverScreen;
	}

	protected override float GetAlphaTweenDurationTo(UI.Screen nextScreen) {
		if (nextScreen is GameOverScreen) {
			// Leaving for game over fades out in half the usual time.
			return TWEEN_DURATION / 2;
		}
		return base.GetAlphaTweenDurationTo(nextScreen);
	}

	/// <summary>
	/// During a game over fade, the background and both movie containers follow the eased screen
	/// alpha.
	/// </summary>
	protected override void SetTweenAlpha(int tweenAlpha, int easedAlpha) {
		base.SetTweenAlpha(tweenAlpha, easedAlpha);
		if (isFadingTransition) {
			backgroundSprite.alpha = easedAlpha;

			trainLoopContainer.alpha = easedAlpha;
			timelapseContainer.alpha = easedAlpha;
		}
	}

	public override void Update(TimeInterval time) {
		base.Update(time);

		if (IsVisible && !isFadingTransition) {
			// Maps blur strength 1 to alpha 0 and strength 3 to 255. For example, strength 2 gives
			// 0.5, which becomes alpha 127; values outside that range are clamped.
			float backgroundBlurPct = (Main.Instance.PostFx.BlurLevelsStrength - 1f) / 2f;
			backgroundSprite.alpha = Mathf.Clamp((int) (backgroundBlurPct * 255), 0, 255);
		}

		// The UI panels are detached while ProcessSave runs and reattached afterwards in the same
		// order.
		if (currentCapturer != null && currentCapturer.IsSaving) {
			Frame.RemovePanel(backPanel);
			Frame.RemovePanel(playbackPanel);
			Frame.RemovePanel(rightButtonPanel);
			if (isLeftSidebarVisible) {
				Frame.RemovePanel(leftSidebarPanel);
			}

			// Fraction of the save done so far. Below 1 it drives the scrubber cursor as a
			// progress bar.
			float completion = currentCapturer.ProcessSave(subject);

			Frame.AddPanel(backPanel);
			Frame.AddPanel(playbackPanel);
			Frame.AddPanel(rightButtonPanel);
			if (isLeftSidebarVisible) {
				Frame.AddPanel(leftSidebarPanel);
			}

			// A finished save undoes everything OnShare locked and rewinds the cursor.
			if (completion >= 1f) {
				Frame.IsLocked = false;
				if (shareButton != null) {
					shareButton.IsEnabled = true;
				}
				SetVcrButtonsEnabled(true);
				scrubber.CursorPosition = 0f;

				LocalizedString saveCompleteMessage = Platform.Instance.GIFMessage;
				// A notification is posted only when the platform supplies a message string.
				if (saveCompleteMessage.localString != null) {
					NotificationSystem.Instance.AddNotification(saveCompleteMessage);
				}
			} else {
				scrubber.CursorPosition = completion;
			}
		}

		vcrButtonContext.Update();
	}

	/// <summary>
	/// A call with the mode already active does nothing unless forced, so pressing the selected
	/// sidebar button does not rewind playback.
	/// </summary>
	private void SetMode(Mode mode, bool force = false) {
		if (mode != currentMode || force) {
			currentMode = mode;

			ResetScrubber();
			switch (currentMode) {
					case Mode.TrainLoop:
						Frame.RemovePanel(timelapsePanel);
						Frame.AddPanel(trainLoopPanel);
						break;
					case Mode.Timelapse:
						Frame.RemovePanel(trainLoopPanel);
						Frame.AddPanel(timelapsePanel);
						break;
			}
		}
	}

	/// <summary>
	/// Both capturers are rewound, not only the active one. This needs trainLoop to be non-null, so
	/// it is valid only after HandleTransitionIn.
	/// </summary>
	private void ResetScrubber() {
		Pause();
		scrubber.CursorPosition = 0f;
		currentFrame = 0;
		trainLoop.SetFrame(subject, 0);
		timelapse.SetFrame(subject, 0);
	}

	private void OnTrainLoopPressed(UI.Button button, FTouch touch) {
		SetMode(Mode.TrainLoop);
	}

	private void OnTimelapsePressed(UI.Button button, FTouch touch) {
		SetMode(Mode.Timelapse);
	}

	private void SetVcrButtonsEnabled(bool enabled) {
		for (int i = 0; i < vcrButtons.Length; i++) {
			if (vcrButtons[i] != null) {
				vcrButtons[i].IsEnabled = enabled;
			}
		}
	}

	/// <summary>
	/// The VCR loop has no null check. It relies on SetupSharedPanel having filled all four slots
	/// before the constructor's call.
	/// </summary>
	public override void HandleThemeChanged(Theme theme) {
		base.HandleThemeChanged(theme);

		trainLoopButton.UpdateColor();
		timelapseButton.UpdateColor();
		if (shareButton != null) {
			shareButton.Color = UI.Constants.BLACK.GetColor(this.theme);
		}

		trainLoopPanel.HandleThemeChanged(theme);
		timelapsePanel.HandleThemeChanged(theme);

		if (trainLoop != null) {
			trainLoop.HandleThemeChanged();
		}

		if (timelapse != null) {
			timelapse.HandleThemeChanged();
		}

		trainLoopBackgroundSprite.color = subject.City.Definition.Theme.BackgroundColor;
		timelapseBackgroundSprite.color = subject.City.Definition.Theme.BackgroundColor;

		for (int i = 0; i < vcrButtons.Length; i++) {
			vcrButtons[i].HandleThemeChanged(theme);
		}
	}

	private void OnShare(UI.Button button, FTouch touch) {
		// Presses are ignored while a save is in progress.
		if (currentCapturer.IsSaving) {
			return;
		}

		// The file name is the city's localized name followed by the score in parentheses, for
		// example "Name (120)". If SaveGIF returns false, nothing is locked.
		if (currentCapturer.SaveGIF(subject, subject.City.Definition.LocalizedName.localString + " (" + subject.Score + ")")) {
			Pause();

			Frame.IsLocked = true;
			if (shareButton != null) {
				shareButton.IsEnabled = false;
			}
			SetVcrButtonsEnabled(false);
		}

		// The event is logged for every press that gets here, whether or not the save started.
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.Event("GifCapture", "Save", "");
		}
	}

	private void OnPlay(UI.Button button, FTouch touch) {
		// The scrubber animates its cursor over the capturer's GIF duration, and OnScrub turns
		// that position into frames.
		scrubber.Play(currentCapturer.GifDuration);
		ShowPauseButton();
	}

	private void Pause() {
		scrubber.Pause();
		ShowPlayButton();
	}

	private void OnPause(UI.Button button, FTouch touch) {
		Pause();
	}

	private void OnGoToStart(UI.Button button, FTouch touch) {
		scrubber.CursorPosition = 0f;
		scrubber.Pause();
		ShowPlayButton();
	}

	private void OnGoToEnd(UI.Button button, FTouch touch) {
		scrubber.CursorPosition = 1f;
		scrubber.Pause();
		ShowPlayButton();
	}

	private void OnScrubberPause(UI.Scrubber scrubber) {
		ShowPlayButton();
	}

	/// <summary>
	/// Because both buttons share a position, hover moves from the hidden pause button to the shown
	/// play button. Play's next event is suppressed only when it was not already hovered.
	/// </summary>
	private void ShowPlayButton() {
		vcrButtons[1].isVisible = false;
		vcrButtons[2].isVisible = true;
		if (vcrButtons[1].IsOver) {
			vcrButtons[2].IsSuppressingNextEvent = !vcrButtons[2].IsOver;
			vcrButtons[2].IsOver = true;
		}
	}

	/// <summary>
	/// Mirror of ShowPlayButton, with the roles of play and pause swapped.
	/// </summary>
	private void ShowPauseButton() {
		vcrButtons[1].isVisible = true;
		vcrButtons[2].isVisible = false;
		if (vcrButtons[2].IsOver) {
			vcrButtons[1].IsSuppressingNextEvent = !vcrButtons[1].IsOver;
			vcrButtons[1].IsOver = true;
		}
	}

	protected override void OnBack(UI.Button button, FTouch touch) {
		base.OnBack(button, touch);
		NotificationSystem.Instance.DismissNotifications();
	}

	/// <summary>
	/// The train loop is released only after the fade-out finishes. HandleTransitionIn then builds
	/// a fresh one on the next visit.
	/// </summary>
	protected override void OnAlphaTweenOutComplete(AbstractGoTween tween) {
		base.OnAlphaTweenOutComplete(tween);
		if (trainLoop != null) {
			trainLoop.Release();
			trainLoop = null;
		}
	}

	/// <summary>
	/// Ignored while saving, because ProcessSave drives the cursor then.
	/// </summary>
	private void OnScrub(UI.Scrubber scrubber, float position) {
		if (currentCapturer != null && !currentCapturer.IsSaving) {
			// Maps the 0 to 1 position to a frame index. For example, with 40 frames, 0.5 gives
			// frame 20, and 1.0 gives 40, which is clamped to 39.
			int frame = Mathf.Clamp(Mathf.FloorToInt(position * currentCapturer.FrameCount), 0, currentCapturer.FrameCount - 1);
			if (currentFrame != frame) {
				currentCapturer.SetFrame(subject, frame);
				currentFrame = frame;
			}
		}
	}

	private float GetBottomSafeAreaOffset() {
		// Converts the platform's bottom inset into container units by dividing out both scale
		// factors.
		return Platform.Instance.GetSafeAreaOffset(CardinalDirection.SOUTH).y / (Main.Instance.AspectScale * Main.AspectRatioDelta);
	}

	/// <summary>
	/// Copies the live city's origin, its zoom at the current clock time, its stations and its
	/// lines into the render city, then generates the loop's frames.
	/// </summary>
	private void ConfigureTrainLoopCity(City city, City renderCity) {
		renderCity.Origin = city.Origin;
		renderCity.Zoom = subject.GetZoomAtTime(city.Clock.Time);

		// Remove all existing lines
		while (renderCity.LineCount > 0) {
			renderCity.RemoveLine(renderCity.GetLine(0));
		}

			// Set the correct type of all stations
			for (int i = 0; i < city.StationCount; i++) {
				Station station = city.GetStation(i);
				StationType type = station.Type;
				// Existing render stations are reused and made visible. Missing ones are added
				// with the live station's id.
				Station renderStation = renderCity.GetStationById(station.Id);
				if (renderStation != null) {
					renderStation.IsVisible = true;
					renderStation.SetType(type, false);
					continue;
				}
				renderCity.AddStation(type, 0, station.Position, false, station.Id);
			}

		// Remove mothballed links and fix link stops that point to removed links
		CityArchive cityArchive = city.CreateArchive();

		// Determine which mothballed lines need to be merged with with duplicate lines
		Dictionary<int, int> lineIndexMergeMap = new Dictionary<int, int>();

		for (int i = 0; i < cityArchive.LineCount; i++) {
			LineArchive lineArchive = cityArchive.GetLine(i);

			Dictionary<int, LinkArchive> idLinkMap = new Dictionary<int, LinkArchive>();
			for (int j = 0; j < lineArchive.LinkCount; j++) {
				LinkArchive linkArchive = lineArchive.GetLink(j);
				idLinkMap[linkArchive.Id] = linkArchive;
			}

			for (int j = 0; j < lineArchive.LinkCount; j++) {
				LinkArchive linkArchive = lineArchive.GetLink(j);
				// A mothballed link is reactivated. At each of its two stops, the neighbouring
				// link's stop at the same station is pointed back to it.
				if (linkArchive.State == LinkState.MOTHBALLED) {
					linkArchive.State = LinkState.ACTIVE;

					for (int k = 0; k < 2; k++) {
						LinkStopArchive stopArchive = linkArchive.GetStop(k);
						int connectedLinkId = stopArchive.ConnectedLinkId;
						if (connectedLinkId != -1) {
							LinkArchive connectedLinkArchive = idLinkMap[connectedLinkId];
						for (int l = 0; l < 2; l++) {
							LinkStopArchive connectedStopArchive = connectedLinkArchive.GetStop(l);
							if (connectedStopArchive.StationId == stopArchive.StationId) {
								connectedStopArchive.ConnectedLinkId = linkArchive.Id;
									}
								}
							}
						}

						// Records the first archive position of each line Index that has a
						// mothballed link.
						if (!lineIndexMergeMap.ContainsKey(lineArchive.Index)) {
							lineIndexMergeMap.Add(lineArchive.Index, i);
						}
					}
				}
			}

		for (int i = 0; i < cityArchive.LineCount; i++) {
			LineArchive lineArchive = cityArchive.GetLine(i);
			// Lines without such a record are added as they are. A recorded Index is added only at
			// its recorded position. For example, if positions 2 and 5 share Index 3 and only
			// position 5 has a mothballed link, the map holds 3 to 5, so position 2 is skipped.
			if (!lineIndexMergeMap.ContainsKey(lineArchive.Index) || lineIndexMergeMap[lineArchive.Index] == i) {
				renderCity.AddLine(lineArchive);
			}
		}

		// Frames are generated only after the stations and lines are in place.
		trainLoop.GenerateFrames();
	}
}
