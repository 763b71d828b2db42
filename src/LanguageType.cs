/// <summary>
/// The two language choices: English or Taglish, in that order.
/// </summary>
public enum LanguageType
{
	English,
	Taglish
}
