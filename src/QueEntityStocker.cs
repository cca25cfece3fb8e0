/// <summary>
/// Holds a float time paired with an IQueEntity queue entry.
/// </summary>
public class QueEntityStocker
{
    public QueEntityStocker()
    {
    }
    public float time { get; set; }
    public IQueEntity que { get; set; }
}
