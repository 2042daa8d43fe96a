/*
 * Languages that LTLocalization parses by name, so each name must match the JSON.
 */
namespace ZendaRa
{
    public enum LanguageType
    {
        CN,
        EN
    }
}
