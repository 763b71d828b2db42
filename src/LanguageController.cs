/// <summary>
/// The language chosen in the settings; QUAVITIAPref saves and loads it with the user settings.
/// </summary>
public static class LanguageController
{
	public static LanguageType CurrentLanguage { get; set; }
}
