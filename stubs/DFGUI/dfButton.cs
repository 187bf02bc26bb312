// Stand-in for the DF-GUI kit's dfButton: a clickable control. Nothing beyond dfControl is used.
public class dfButton : dfControl
{
}
