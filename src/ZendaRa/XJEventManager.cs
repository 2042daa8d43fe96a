using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Event bus: one list of EventHandlers per event type. Removal matches by delegate equality,
    /// so a new EventHandler over the same method removes the earlier one.
    /// </summary>
    public class XJEventManager : Singleton<XJEventManager>
    {
        private Dictionary<XJEventType, List<EventHandler>> listeners = new Dictionary<XJEventType, List<EventHandler>>();

        public void AddListener(XJEventType type, EventHandler handler)
        {
            List<EventHandler> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<EventHandler>();
                listeners.Add(type, list);
            }
            list.Add(handler);
        }

        public void RemoveListener(XJEventType type, EventHandler handler)
        {
            List<EventHandler> list;
            if (listeners.TryGetValue(type, out list))
            {
                list.Remove(handler);
            }
        }

        /// <summary>
        /// Calls a copy of the listener list, so handlers may add or remove listeners meanwhile.
        /// </summary>
        public void PostNotification(XJEventType type, object sender, EventArgs e)
        {
            List<EventHandler> list;
            if (!listeners.TryGetValue(type, out list))
            {
                return;
            }
            foreach (EventHandler handler in list.ToArray())
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Posts after delay seconds of game time, on a coroutine of host; it is dropped if host is
        /// disabled or destroyed first.
        /// </summary>
        public void PostNotificationDelay(XJEventType type, object sender, EventArgs e, MonoBehaviour host, float delay)
        {
            host.StartCoroutine(DelayPost(type, sender, e, delay));
        }

        private IEnumerator DelayPost(XJEventType type, object sender, EventArgs e, float delay)
        {
            yield return Yielders.GetWaitForSeconds(delay);
            PostNotification(type, sender, e);
        }
    }
}
