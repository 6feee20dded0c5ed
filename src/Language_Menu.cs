/// <summary>
/// Subclass of LanguageManager that only declares an empty Start.
/// </summary>
public class Language_Menu : LanguageManager
{
    void Start()
    {
    }
}
