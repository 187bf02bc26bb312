// Stand-in for the DF-GUI kit's dfControl: the base of every UI control. It only keeps the values
// the game sets and raises IsVisibleChanged. Nothing is drawn and there is no layout engine, so Size
// stays whatever was last assigned.
using UnityEngine;

public class dfControl : MonoBehaviour
{
	public event PropertyChangedEventHandler<bool> IsVisibleChanged;

	public Vector2 Size;
	public Color Color = Color.white;
	// Position relative to the parent control's top-left corner, y growing downwards.
	public Vector3 RelativePosition;
	public dfPivotPoint Pivot;

	[SerializeField]
	private bool isVisible = true;

	// Raises IsVisibleChanged only when the value changes.
	public bool IsVisible
	{
		get { return isVisible; }
		set
		{
			if (value == isVisible)
			{
				return;
			}
			isVisible = value;
			if (IsVisibleChanged != null)
			{
				IsVisibleChanged(this, value);
			}
		}
	}

	// Does nothing: there is no layout engine here.
	public void PerformLayout()
	{
	}
}
