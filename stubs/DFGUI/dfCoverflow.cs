// Stand-in for the DF-GUI kit's dfCoverflow: a carousel of child controls. Only the index of
// the selected item is kept; nothing scrolls.
public class dfCoverflow : dfControl
{
	public int selectedIndex;
}
