// Stand-in for the ScoreFlash kit's ScoreFlashRendererBase (NarayanaGames.ScoreFlashComponent):
// the base of a renderer that shows ScoreMessages. ScoreFlash keeps one renderer as a template
// and makes one copy of it for each message.
using UnityEngine;

namespace NarayanaGames.ScoreFlashComponent
{
	public abstract class ScoreFlashRendererBase : MonoBehaviour
	{
		public abstract bool UsesGUISkin { get; }

		public abstract bool RequiresCustomParent { get; }

		// Makes a copy of this template under parent and returns the copy's renderer.
		public abstract ScoreFlashRendererBase CreateInstance(Transform parent);

		// Called once on a new copy before its first UpdateMessage.
		public abstract void Initialize(ScoreMessage msg);

		public abstract Vector2 GetSize(ScoreMessage msg);

		// Shows the message's current text, colour, position, scale, rotation and visibility.
		public abstract void UpdateMessage(ScoreMessage msg);
	}
}
