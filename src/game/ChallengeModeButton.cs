using UnityEngine;

namespace UI
{
	/// <summary>
	/// The HUD button beside the back button that opens the achievement screen while the player is playing
	/// for an achievement (a challenge mode). Its disc shows how the attempt stands: green on course (or
	/// done), yellow while a rule is breached and the game waits, grey once the attempt is abandoned.
	/// </summary>
	public class ChallengeModeButton : CircleButton
	{
		private FInstancedGeoSprite icon;
		private AchievementHelperSystem.BreachState breachState = AchievementHelperSystem.BreachState.None;

		public ChallengeModeButton(Theme theme, ButtonContext context)
			: base(theme, context, 1, -1, Main.IsMobile, Main.AspectRatioDelta, true)
		{
			AudioProfile = UIAudioProfile.Button;
			InactiveRadius = 0;

			// The circle container is scaled by the radius: the icon is drawn for a unit circle.
			icon = GeoFactory.Instance.GetAchievement(1.4f, Constants.PERSISTENT_WHITE, 1);
			circleContainer.AddChild(icon);

			// Below the back button, whose size the HUD takes from the bold 45 font.
			float backButtonSize = FontDatabase.Helvetica45Bold.GetFFont(LocaleDatabase.Instance.FallbackLocale).lineHeight * Main.AspectRatioDelta;
			SetPosition(new Vector2(backButtonSize * 0.5f, -(backButtonSize * 0.5f + ActiveRadius + Constants.HITBOX_PADDING)));

			UpdateRadius();
			HandleThemeChanged(theme);
		}

		public override void HandleThemeChanged(Theme theme)
		{
			base.HandleThemeChanged(theme);
			SetColor(StateColor.GetColor(theme), false);
		}

		/// <summary>
		/// Shows the state of the attempt; the button pulses when a rule comes to be breached.
		/// </summary>
		public void UpdateAchievementState(AchievementHelperSystem.BreachState state)
		{
			if (breachState == state)
			{
				return;
			}

			breachState = state;
			Color = StateColor.GetColor(theme);

			if (breachState == AchievementHelperSystem.BreachState.PausedInBreach && IsActive)
			{
				Pulse();
			}
		}

		private CircadianColor StateColor
		{
			get
			{
				bool colorblind = Profile.Instance.IsColorblindModeOn;
				switch (breachState)
				{
					case AchievementHelperSystem.BreachState.PausedInBreach:
						return colorblind ? Constants.ACHIEVEMENT_COLORBLIND_YELLOW : Constants.ACHIEVEMENT_YELLOW;
					case AchievementHelperSystem.BreachState.Abandoned:
						return theme.UiGreyColor;
					default:
						return colorblind ? Constants.ACHIEVEMENT_COLORBLIND_GREEN : Constants.ACHIEVEMENT_GREEN;
				}
			}
		}
	}
}
