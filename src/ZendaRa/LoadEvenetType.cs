/*
 * Load outcomes: success, hot update, or reload success.
 */
namespace ZendaRa
{
    public enum LoadEvenetType
    {
        SUCCESS,
        HotUpdate,
        RELOAD_SUCCESS
    }
}
