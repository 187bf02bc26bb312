// Stand-in for the ScoreFlash kit's ScoreMessage (NarayanaGames.ScoreFlashComponent): one
// message on screen. ScoreFlash changes its colour and position as it ages; a renderer shows it.
using UnityEngine;
using NarayanaGames.Common.UI;

namespace NarayanaGames.ScoreFlashComponent
{
	public class ScoreMessage
	{
		// Width given to the renderer's label, as there is no text measuring to size it.
		public const float DefaultMaxWidth = 300f;

		public string Text;
		public float MaxWidth = DefaultMaxWidth;
		public NGAlignment.ScreenAlign InnerAnchor = NGAlignment.ScreenAlign.MiddleCenter;
		public bool IsVisible = true;
		public Color CurrentTextColor = Color.white;
		// Screen position, y growing downwards like dfControl.RelativePosition.
		public Vector2 Position;
		// 1 keeps the renderer's original scale.
		public float Scale = 1f;
		// Degrees.
		public float Rotation;

		public ScoreMessage(string text, Vector2 position, Color colour)
		{
			Text = text;
			Position = position;
			CurrentTextColor = colour;
		}
	}
}
