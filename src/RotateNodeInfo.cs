/// <summary>
/// One hint step: the wheel to turn and how many turns it still needs.
/// </summary>
public struct RotateNodeInfo
{
    public RotateNode rotateNode;
    public int needRotateCount;
}
