// Stand-in for the DF-GUI kit's dfSprite: an image control. Nothing beyond dfControl is used.
public class dfSprite : dfControl
{
}
