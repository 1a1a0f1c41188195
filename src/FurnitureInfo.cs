/// <summary>
/// Pairs a maximum count with a count in use; it has no behaviour of its own.
/// </summary>
public class FurnitureInfo
{
    public int maxNumber;
    public int useNumber;
}
