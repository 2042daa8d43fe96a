/*
 * Pooled wrapper for a particle system that is positioned and played, then stops itself and goes
 * back to ResourceManager's pool. InitOnce caches the system and reads its main duration and loop
 * flag. Each Play overload starts End, which waits duration seconds, stops emission, waits another
 * 0.1 seconds and then returns the object to the pool.
 */
using System.Collections;
using UnityEngine;

namespace ZendaRa
{
    public class ParticlePoolObject : PoolObject
    {
        private ParticleSystem particle;
        private float duration;
        private bool notDestroy;
        public override void InitOnce()
        {
            base.InitOnce();
            particle = gameObject.GetComponent<ParticleSystem>();
            duration = particle.main.duration;
            notDestroy = particle.main.loop;
        }
        public void Play(Vector3 position, Transform parent = null) {
            transform.SetParent(parent, true);
            transform.localScale = Vector3.one;
            transform.position = position;
            particle.Play();
            StartCoroutine(End());
        }
        /// <summary>
        /// C# picks this overload for three-argument calls, since it needs no default value; for
        /// looping systems this overload never starts End.
        /// </summary>
        public void Play(Vector3 position, Quaternion rotation, Transform parent = null)
        {
            gameObject.SetActive(true);
            transform.SetParent(parent, true);
            transform.localScale = Vector3.one;
            transform.position = position;
            transform.rotation = rotation;
            particle.Play();
            if (!notDestroy)
            {
                StartCoroutine(End());
            }
            
            
        }


        public void Play(Vector3 position, Quaternion rotation, Transform parent = null, float duration = -1)
        {
            gameObject.SetActive(true);
            transform.SetParent(parent, true);
            transform.localScale = Vector3.one;
            transform.position = position;
            transform.rotation = rotation;
            particle.Play();
            if(duration>=0)
            {
                // The override is stored in the field, so a call with 3 followed by a call with -1
                // still waits 3 seconds.
                this.duration = duration;
            }
            StartCoroutine(End());
        }

        public IEnumerator End() {
            yield return Yielders.GetWaitForSeconds(duration);
            particle.Stop();
            yield return Yielders.GetWaitForSeconds(0.1f);
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }
    }
}
