/// <summary>
/// The languages the game is translated into. The order matters: text tables are indexed by the
/// value cast to int (AutotextSwitcherLanguage, AutotextDialog).
/// </summary>
public enum LanguageOption
{
	English,
	Thai,
	Japanese
}
