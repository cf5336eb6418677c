/// <summary>
/// Languages of the game's text and sprites. English is 0 and Korean the last; the settings menu
/// wraps between them.
/// </summary>
public enum LanguageID {
	English,
	Japanese,
	Chinese,
	Korean
}
