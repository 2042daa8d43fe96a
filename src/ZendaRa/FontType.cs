/*
 * Font styles for text: none, title or number.
 */
namespace ZendaRa
{
    public enum FontType
    {
        None,
        Title,
        Number
    }
}
