/*
 * Looks up the particle system on the same GameObject in Start and allocates a 200-entry
 * ParticleCollisionEvent buffer for this component's collision callback.
 */
using UnityEngine;

namespace ZendaRa
{
    public class BloodParticleManager : MonoBehaviour
    {
        private ParticleSystem part;
        private ParticleCollisionEvent[] collisionEvents;
        public bool isHead=false;

        void Start()
        {
            part = GetComponent<ParticleSystem>();
            collisionEvents = new ParticleCollisionEvent[200];
        }
        void OnParticleCollision(GameObject other)
        {
        }
    }
}
