using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short notices over everything else (a saved screenshot, a new version, a form's error): each shows as a
/// line of text at the top centre or the bottom left of the screen for a few seconds, newest nearest the
/// edge, on a stage of its own above the game's. Screen captures hide them (IsVisible).
/// </summary>
public class NotificationSystem
{
	public enum Position
	{
		TOP_CENTRE,
		BOTTOM_LEFT
	}

	private class Notification
	{
		public FLabel label;
		public Position position;
		public float timeLeft;
		public System.Action onDismiss;
	}

	private const float Duration = 4.0f;
	private const float Margin = 20.0f;

	private static NotificationSystem instance;

	private FStage stage;
	private List<Notification> notifications = new List<Notification>();

	private NotificationSystem()
	{
		stage = new FStage("Notifications");
		Futile.AddStage(stage);
	}

	public static NotificationSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NotificationSystem();
			}
			return instance;
		}
	}

	public bool IsVisible
	{
		get { return stage.isVisible; }
		set { stage.isVisible = value; }
	}

	/// Shows a notice; onDismiss runs when it goes.
	public void AddNotification(LocalizedString message, Position position = Position.TOP_CENTRE, System.Action onDismiss = null)
	{
		Metro.Debug.Log("NotificationSystem: {0}", message.localString);

		Notification notification = new Notification();
		notification.label = new FLabel(FontDatabase.Helvetica24.GetFFont(message.locale), message.localString, message.locale.TextDirection);
		notification.label.color = Color.black;
		notification.position = position;
		notification.timeLeft = Duration;
		notification.onDismiss = onDismiss;

		notifications.Add(notification);
		stage.AddChild(notification.label);
		Layout();
	}

	public void DismissNotifications()
	{
		while (notifications.Count > 0)
		{
			Remove(notifications[0]);
		}
	}

	public void Update(float deltaTime)
	{
		for (int i = notifications.Count - 1; i >= 0; i--)
		{
			notifications[i].timeLeft -= deltaTime;
			if (notifications[i].timeLeft <= 0)
			{
				Remove(notifications[i]);
			}
		}
	}

	private void Remove(Notification notification)
	{
		notifications.Remove(notification);
		stage.RemoveChild(notification.label);
		Layout();

		if (notification.onDismiss != null)
		{
			notification.onDismiss();
		}
	}

	// Newest nearest the screen's edge, older ones stacked inwards.
	private void Layout()
	{
		float topY = Futile.screen.halfHeight - Margin;
		float bottomY = -Futile.screen.halfHeight + Margin;
		for (int i = notifications.Count - 1; i >= 0; i--)
		{
			FLabel label = notifications[i].label;
			if (notifications[i].position == Position.TOP_CENTRE)
			{
				label.anchorX = 0.5f;
				label.anchorY = 1.0f;
				label.SetPosition(0, topY);
				topY -= label.textRect.height;
			}
			else
			{
				label.anchorX = 0.0f;
				label.anchorY = 0.0f;
				label.SetPosition(-Futile.screen.halfWidth + Margin, bottomY);
				bottomY += label.textRect.height;
			}
		}
	}
}
