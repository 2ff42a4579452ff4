using System.Collections.Generic;

namespace Eel.Kcp_V3
{
    /// <summary>
    /// Two queues: producers Push into one from any thread, the consumer Switches them and Pops
    /// the other without a lock.
    /// </summary>
    public class SwitchQueue<T>
    {
        private Queue<T> m_produce;
        private Queue<T> m_consume;

        public SwitchQueue(int capacity)
        {
            m_produce = new Queue<T>(capacity);
            m_consume = new Queue<T>(capacity);
        }

        public void Push(T item)
        {
            lock (this)
            {
                m_produce.Enqueue(item);
            }
        }

        /// <summary>
        /// Hands what was pushed so far to the consumer; call it once the consumer side is empty.
        /// </summary>
        public void Switch()
        {
            lock (this)
            {
                Queue<T> queue = m_consume;
                m_consume = m_produce;
                m_produce = queue;
            }
        }

        public bool Empty()
        {
            return m_consume.Count == 0;
        }

        public T Pop()
        {
            return m_consume.Dequeue();
        }

        public void Clear()
        {
            lock (this)
            {
                m_produce.Clear();
                m_consume.Clear();
            }
        }
    }
}
