// Stand-in for the ScoreFlash kit's ScoreFlash component: shows short messages that rise and
// fade out over about one second. Each message gets its own copy of the customRenderer template.
// There is no camera here, so the world position is used directly as the screen position.
using System.Collections.Generic;
using UnityEngine;
using NarayanaGames.ScoreFlashComponent;

public class ScoreFlash : MonoBehaviour
{
	// Seconds a message stays before it is hidden and destroyed.
	private const float messageLifetime = 1f;
	// Screen units per second. Position.y falls, so the message moves up the screen.
	private const float riseSpeed = 50f;

	// Set by Awake.
	public static ScoreFlash Instance;

	// Template renderer; PushWorld makes one copy of it per message.
	public ScoreFlashRendererBase customRenderer;

	private class LiveMessage
	{
		public ScoreMessage message;
		public ScoreFlashRendererBase instance;
		public Color startColor;
		public Vector2 startPosition;
		public float age;
	}

	private List<LiveMessage> liveMessages = new List<LiveMessage>();

	public void Awake()
	{
		Instance = this;
	}

	public void PushWorld(Vector3 worldPosition, Vector2 offset, string text, Color colour)
	{
		if (customRenderer == null)
		{
			Debug.Log("ScoreFlash: no customRenderer set, message dropped: " + text);
			return;
		}

		Vector2 position = new Vector2(worldPosition.x + offset.x, worldPosition.y + offset.y);
		ScoreMessage msg = new ScoreMessage(text, position, colour);

		ScoreFlashRendererBase instance = customRenderer.CreateInstance(transform);
		// The size is not needed for placement here, but the call lets the renderer measure.
		instance.GetSize(msg);
		instance.Initialize(msg);
		instance.UpdateMessage(msg);

		LiveMessage live = new LiveMessage();
		live.message = msg;
		live.instance = instance;
		live.startColor = colour;
		live.startPosition = position;
		live.age = 0f;
		liveMessages.Add(live);
	}

	public void Update()
	{
		// Backwards so finished messages can be removed while looping.
		for (int i = liveMessages.Count - 1; i >= 0; i--)
		{
			LiveMessage live = liveMessages[i];
			ScoreMessage msg = live.message;
			live.age += Time.deltaTime;

			if (live.age >= messageLifetime)
			{
				msg.IsVisible = false;
				live.instance.UpdateMessage(msg);
				Object.Destroy(live.instance.gameObject);
				liveMessages.RemoveAt(i);
				continue;
			}

			// Alpha falls linearly from the pushed colour's alpha to 0 over the lifetime.
			float remaining = 1f - live.age / messageLifetime;
			Color start = live.startColor;
			msg.CurrentTextColor = new Color(start.r, start.g, start.b, start.a * remaining);
			msg.Position = new Vector2(live.startPosition.x, live.startPosition.y - riseSpeed * live.age);
			live.instance.UpdateMessage(msg);
		}
	}
}
