/// <summary>
/// Content languages, with Default listed ahead of seven named ones.
/// </summary>
public enum ContentLanguage
{
 Default,English,Portuguese,Spanish,Italian,French,German,Russian
}
