/*
 * The two scenes: home and fight.
 */
namespace ZendaRa
{
    public enum SceneType
    {
        HOMESCENE,
        FIGHTSCENE
    }
}
