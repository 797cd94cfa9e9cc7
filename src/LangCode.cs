/// <summary>
/// Supported languages: English, German, French and Italian.
/// </summary>
public enum LangCode
{
    EN,
    DE,
    FR,
    IT
}
