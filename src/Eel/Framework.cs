/*
 * Holds one framework object reachable through a static field and owns one Service. Its per-frame
 * Update drives, in a fixed order, the HTTP session, actions queued from other threads, the
 * service, the windows and the game states. Other threads pass work to the main thread through
 * AddTsCall, and Update drains that queue. The service is only processed after Initialize has
 * created it, and Dispose closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Eel
{
    public class Framework
    {


        public static Framework Instance;
        private Service m_service;

        public Service GetService()
        {
            return m_service;
        }

        public Framework()
        {
            // Each new instance replaces the earlier one in the static field.
            Instance = this;
        }

        public void Initialize()
        {

            m_service = new Service();
        }

        private Queue<Action> m_handlesTs = new Queue<Action>();

        public void AddTsCall(Action handle)
        {
            lock (m_handlesTs)
            {
                m_handlesTs.Enqueue(handle);
            }
        }

        private void CheckTsHandles()
        {
            try
            {
                // The lock is held while the actions run, so AddTsCall on another thread waits
                // until the queue is empty. If an action throws, the actions still queued run on
                // the next frame.
                lock (m_handlesTs)
                {
                    while (m_handlesTs.Count > 0)
                    {
                        var action = m_handlesTs.Dequeue();
                        if (action != null)
                        {
                            action();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("CheckHandles exception: {0}", e.Message);
            }
        }

        public void Update()
        {
            HttpSession.Instance.Update();

            //Ts
            CheckTsHandles();


            if (m_service != null)
            {
                m_service.Process();
            }

            WindowManager.Instance.Update();

            GameStateMgr.Instance.Update();
        }

        public void Dispose()
        {
            if (m_service != null)
            {

                m_service.Close();
                m_service = null;
            }
        }
    }
}
