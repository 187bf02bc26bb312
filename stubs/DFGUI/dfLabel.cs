// Stand-in for the DF-GUI kit's dfLabel: a text control. It stores the text and its alignment.
// Nothing is measured, so setting Text does not change Size.
using UnityEngine;

public class dfLabel : dfControl
{
	[SerializeField]
	private string text = "";
	[SerializeField]
	private TextAlignment textAlignment = TextAlignment.Left;
	[SerializeField]
	private dfVerticalAlignment verticalAlignment = dfVerticalAlignment.Top;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public TextAlignment TextAlignment
	{
		get { return textAlignment; }
		set { textAlignment = value; }
	}

	public dfVerticalAlignment VerticalAlignment
	{
		get { return verticalAlignment; }
		set { verticalAlignment = value; }
	}
}
