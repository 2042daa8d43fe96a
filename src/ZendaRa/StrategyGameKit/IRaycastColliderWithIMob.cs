/*
 * A collider that can be tied to an IMob, read and set through Mob.
 */
namespace ZendaRa.StrategyGameKit
{
    public interface IRaycastColliderWithIMob
    {
        IMob Mob { get; set; }
    }
}
