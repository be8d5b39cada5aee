/// <summary>
/// Holds a single compile-time version string, readable without an instance.
/// </summary>
public class AMMSettings
{
    public const string VERSION_NUMBER = "1.4";
}
