/// <summary>
/// Notification body naming the interaction, "clean" or "stroking", and the target cat id.
/// </summary>
public class InteractiveItem
{
    public string viewType;

    public int catId;
}
