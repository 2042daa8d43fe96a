using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BossAI : AI
    {
        /// <summary>
        /// Start and Update are empty, though Unity still calls them while this component is
        /// enabled.
        /// </summary>
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
