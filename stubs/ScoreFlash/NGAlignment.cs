// Stand-in for the ScoreFlash kit's NGAlignment (NarayanaGames.Common.UI): converts a 3x3 screen
// anchor into the column, row and pivot values a UI renderer needs.
using UnityEngine;

namespace NarayanaGames.Common.UI
{
	public class NGAlignment
	{
		// Listed row by row like dfPivotPoint, so the value is row*3 + column.
		// Example: BottomCenter is 2*3 + 1 = 7.
		public enum ScreenAlign
		{
			TopLeft,
			TopCenter,
			TopRight,
			MiddleLeft,
			MiddleCenter,
			MiddleRight,
			BottomLeft,
			BottomCenter,
			BottomRight
		}

		public enum AlignmentType
		{
			// The full anchor as a dfPivotPoint value.
			Horizontal,
			// The anchor's column as a UnityEngine.TextAlignment value.
			Text
		}

		public enum VerticalAlign
		{
			Top,
			Middle,
			Bottom
		}

		// Horizontal: the same index, read as a dfPivotPoint (MiddleRight gives 5).
		// Text: the column as TextAlignment (MiddleRight gives TextAlignment.Right).
		public static int ConvertAlignment(ScreenAlign align, AlignmentType type)
		{
			if (type == AlignmentType.Text)
			{
				int column = Column(align);
				if (column == 0)
				{
					return (int)TextAlignment.Left;
				}
				if (column == 1)
				{
					return (int)TextAlignment.Center;
				}
				return (int)TextAlignment.Right;
			}
			return (int)align;
		}

		// The anchor's row: BottomLeft gives Bottom.
		public static VerticalAlign Vertical(ScreenAlign align)
		{
			int row = Row(align);
			if (row == 0)
			{
				return VerticalAlign.Top;
			}
			if (row == 1)
			{
				return VerticalAlign.Middle;
			}
			return VerticalAlign.Bottom;
		}

		// Always Vector2.zero. The only caller (ScoreFlashRendererDFGUI.UpdateMessage) adds this to
		// the message position and has already set the label's pivot from the same anchor. Shifting
		// a centre or right/bottom anchor would need the label's size, and neither argument gives
		// it, so no anchor gets a shift and position is not read.
		public static Vector2 GetAlignBasedOffset(ScreenAlign align, Vector2 position)
		{
			return Vector2.zero;
		}

		private static int Column(ScreenAlign align)
		{
			return (int)align % 3;
		}

		private static int Row(ScreenAlign align)
		{
			return (int)align / 3;
		}
	}
}
