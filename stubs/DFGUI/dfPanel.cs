// Stand-in for the DF-GUI kit's dfPanel: a container control. Nothing beyond dfControl is used.
public class dfPanel : dfControl
{
}
