/// <summary>
/// Holds a single integer seconds count, zero until set.
/// </summary>
public class SystemTime
{
    public int seconds;
}
