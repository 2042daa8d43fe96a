/*
 * Idle movement with no behavior of its own: each override forwards straight to IdleMovement, so
 * the base class decides the animation, the control hand-offs and the per-frame movement.
 */
using ZendaRa.StrategyGameKit;

public class IdleMovement_Common : IdleMovement
{
    public override AnimationState AnimationState
    {
        get
        {
            return base.AnimationState;
        }
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override Movement Init(Character character)
    {
        return base.Init(character);
    }

    public override void GainingControl()
    {
        base.GainingControl();
    }

    public override bool LosingControl()
    {
        return base.LosingControl();
    }

    public override bool DoMove()
    {
        return base.DoMove();
    }
}
