/*
 * Runs queued events strictly one after another. Each callback receives its arguments and a
 * continuation, and the next event starts only when that continuation is called. Events may be
 * inserted at the head, the tail or any index, including while a chain is running. Run does
 * nothing while a chain is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Eel
{
    public class RoundGameEventManger
    {
        // 事件队列
        private bool running;
        private bool Running { get { return running; } }


        private List<RoundGameEvent> eventLists = new List<RoundGameEvent>();


        public void InsertRoundGameEvent(int index, RoundGameEvent evt)
        {
            eventLists.Insert(index, evt);
        }

        public void AddRoundGameEventAtHead(RoundGameEvent evt)
        {
            InsertRoundGameEvent(0, evt);
        }

        public void AddRoundGameEventAtTail(RoundGameEvent evt)
        {
            eventLists.Add(evt);
        }


        public void Run()
        {
            if (running)
            {
                return;
            }

            running = true;
            run();
        }

        private void run()
        {
            if (eventLists.Count == 0)
            {
                running = false;
                return;
            }

            RoundGameEvent levt = eventLists[0];
            eventLists.RemoveAt(0);
            // The event is removed before its callback runs, so inserts made inside the callback
            // target the remaining queue. If the continuation is never called, running stays true
            // and later Run calls return at once.
            levt.cb(levt.objs, () => { run(); });
        }


        public delegate void CallBackDelegate(object[] objs, Action cb);
        /// <summary>
        /// 事件结构体
        /// </summary>
        public class RoundGameEvent
        {
            // 播放回调
            public CallBackDelegate cb;
            // 传入参数
            public object[] objs;

            public RoundGameEvent(CallBackDelegate cb, object[] objs)
            {
                this.cb = cb;
                this.objs = objs;
            }
        }
    }
}
