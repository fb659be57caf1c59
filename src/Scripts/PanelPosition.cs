/// <summary>
/// Mutable pair of float X and Y coordinates in public fields.
/// </summary>
public class PanelPosition
{
    public float X;
    public float Y;
}
