using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// The tiles transition. With JustTransitionIn it only plays in and loads no scene.
    /// </summary>
    public class SMTilesTransition : SMTransition
    {
        public Vector2 preferredTileSize;

        public Material holdMaterial;

        public bool JustTransitionIn;

        protected override void Start()
        {
            if (JustTransitionIn)
            {
                Destroy(gameObject);
                return;
            }
            base.Start();
        }
    }
}
