/*
 * Keys of XJEventManager's listener table: posting one of these values calls only the handlers
 * added under that same value.
 */
namespace ZendaRa
{
    public enum XJEventType
    {
        BASE_IS_BEING_ATTACK,
        CAMERA_SHAKE,
        CHANGE_DIAMOND,
        CHANGE_GOLD,
        CHARACTER_BORN,
        CHARACTER_DEAD,
        GAME_FAIL,
        GAME_WIN,
        GUIDE_EVENT_BLOCK,
        GUIDE_EVENT_START,
        IAP_EVENT,
        SKILL_END,
        SKILL_RELEASE,
        SKILL_RELEASE_END,
        WATCHADS_END
    }
}
