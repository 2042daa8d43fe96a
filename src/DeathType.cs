/// <summary>
/// How a unit dies: particles with animation, animation alone, or ragdoll.
/// </summary>
public enum DeathType
{
    ParticleAndAnimation,
    PureAnimation,
    RagDoll
}
