/*
 * Scene transition styles; tiles is the only one.
 */
namespace ZendaRa
{
    public enum SceneTransitionType
    {
        TILES
    }
}
