/*
 * Caches one WaitForSeconds per duration, so coroutines such as XJEventManager's delayed posts
 * reuse it instead of allocating; entries are never removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Shared WaitForSeconds objects, one per duration.
    /// </summary>
    public static class Yielders
    {
        private static Dictionary<float, WaitForSeconds> waitForSecondsDictionary = new Dictionary<float, WaitForSeconds>();

        public static WaitForSeconds GetWaitForSeconds(float seconds)
        {
            WaitForSeconds wait;
            // Keys compare as exact floats, so 1f and 1.0001f get separate objects.
            if (!waitForSecondsDictionary.TryGetValue(seconds, out wait))
            {
                wait = new WaitForSeconds(seconds);
                waitForSecondsDictionary.Add(seconds, wait);
            }
            return wait;
        }
    }
}
