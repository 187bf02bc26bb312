// Stand-in for the DF-GUI kit's dfControl: the base of every UI control. It only stores the
// values the game sets and raises IsVisibleChanged. Nothing is drawn and there is no layout
// engine, so Size stays whatever was last assigned. The values are SerializeField, so
// Object.Instantiate copies them, as it does in Unity.
using UnityEngine;

public class dfControl : MonoBehaviour
{
	// Raised only when IsVisible actually changes value.
	public event PropertyChangedEventHandler<bool> IsVisibleChanged;

	[SerializeField]
	private bool isVisible = true;
	[SerializeField]
	private Vector2 size;
	[SerializeField]
	private Color color = Color.white;
	[SerializeField]
	private Vector3 relativePosition;
	[SerializeField]
	private dfPivotPoint pivot = dfPivotPoint.TopLeft;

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

	public Vector2 Size
	{
		get { return size; }
		set { size = value; }
	}

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	// Position relative to the parent control's top-left corner, y growing downwards.
	public Vector3 RelativePosition
	{
		get { return relativePosition; }
		set { relativePosition = value; }
	}

	public dfPivotPoint Pivot
	{
		get { return pivot; }
		set { pivot = value; }
	}

	// Does nothing: there is no layout engine here.
	public void PerformLayout()
	{
	}
}
