/*
 * Spawns particle effects at random points inside a rectangle local to parent. There are amount
 * independent emitters, and each fires after its own random delay between minInterval and
 * maxInterval. Init must run before Update, because Update indexes the timer array that Init
 * allocates. amount must not grow after Init.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class RandomParticleObject
    {
        private float[] currentTimeArray;

        public Transform parent;
        public ParticleType effectType;
        public Vector3 minPosition;
        public Vector3 maxPosition;
        public float minInterval;
        public float maxInterval;
        public int amount;

        public void Init()
        {
            currentTimeArray = new float[amount];

            for (int i = 0; i < amount; i++)
            {
                currentTimeArray[i] = UnityEngine.Random.Range(minInterval, maxInterval);
            }
        }

        public void Update()
        {
            for (int i = 0; i < amount; i++)
            {
                currentTimeArray[i] -= Time.deltaTime;
                // A timer fires at most once per frame, even when deltaTime is longer than the
                // interval. The fresh random delay replaces the overshoot instead of subtracting
                // it.
                if (currentTimeArray[i] <= 0)
                {
                    currentTimeArray[i] = UnityEngine.Random.Range(minInterval, maxInterval);
                    // X and y are drawn between the two corners while z stays at minPosition.z.
                    // The point is then converted from parent's local space to world space.
                    Vector3 localPoint = new Vector3(UnityEngine.Random.Range(minPosition.x, maxPosition.x), UnityEngine.Random.Range(minPosition.y, maxPosition.y), minPosition.z);
                    ParticleManager.Instance.PlayEffect(effectType, parent.TransformPoint(localPoint), parent, 1);
                }
            }
        }
    }
}
