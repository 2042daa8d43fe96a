namespace ZendaRa
{
    /// <summary>
    /// Particle effects named in the data (ZendaRaData.particleObjectArray, CharacterData.DeathAction,
    /// ProjectileData.launchEffectId). None plays nothing.
    /// </summary>
    public enum ParticleType
    {
        None,
        Blood,
        Death,
        Explosion,
        Launch
    }
}
