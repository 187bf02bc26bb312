// Stand-in for the DF-GUI kit's dfLabel: a text control. It keeps the text and its alignment.
// Nothing is measured, so setting Text does not change Size.
using UnityEngine;

public class dfLabel : dfControl
{
	public string Text = "";
	public TextAlignment TextAlignment;
	public dfVerticalAlignment VerticalAlignment;
}
