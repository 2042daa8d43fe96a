using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// CHARACTER_DEAD payload: the dead character's team (the sender is the character).
    /// </summary>
    public class DeathEventArgs : EventArgs
    {
        public TeamType TeamType { get; private set; }

        public DeathEventArgs(TeamType teamType)
        {
            TeamType = teamType;
        }
    }
}
