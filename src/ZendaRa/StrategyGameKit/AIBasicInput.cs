/*
 * An input component that inherits BaseInput unchanged, with an empty constructor.
 */
namespace ZendaRa.StrategyGameKit
{
    using UnityEngine;

    public class AIBasicInput : BaseInput
    {
        public AIBasicInput()
        {
        }
    }
}
