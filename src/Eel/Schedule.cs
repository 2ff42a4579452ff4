using System;
using System.Collections.Generic;

namespace Eel
{
    /// <summary>
    /// Delayed calls on the fight's own clock: update advances them by the lock-step time, so they
    /// fire on the same turn on every client, in the order they were begun.
    /// </summary>
    public class Schedule : SingletonMonoBehaviour<Schedule>
    {
        private class Item
        {
            public Action<object[]> callback;
            public object[] args;
            public float remaining;
        }

        private readonly List<Item> m_items = new List<Item>();

        public void Begin(Action<object[]> callback, object[] args, float delaySec)
        {
            m_items.Add(new Item { callback = callback, args = args, remaining = delaySec });
        }

        public void update(float dt)
        {
            foreach (Item item in m_items.ToArray())
            {
                item.remaining -= dt;
                if (item.remaining <= 0f)
                {
                    m_items.Remove(item);
                    item.callback(item.args);
                }
            }
        }
    }

    public static class TimeManager
    {
        /// <summary>
        /// Milliseconds since 1970; no clock sync with the server is made, so this is the local
        /// clock.
        /// </summary>
        public static long serverTime
        {
            get { return DateTimeOffset.Now.ToUnixTimeMilliseconds(); }
        }
    }
}
