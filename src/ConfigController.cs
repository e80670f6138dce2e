/// <summary>
/// Holds the one shared Config, built with its default values on first use.
/// </summary>
public class ConfigController
{
    public static Config Config = new Config();
}
