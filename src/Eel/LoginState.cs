/*
 * Game state for the login scene. Name and IsState both compare against GameStateDef.Login, and
 * XLua returns false. Entering the state loads Scene/Login.unity asynchronously; once loading
 * finishes, it closes the loading window and opens PreMatchWindow bound to the frame-sync fight
 * handler. The remaining overrides only forward to the base class.
 */
using Eel;
using Eel.AssetBundles;
using Eel.UGUI;
using Eel.LocalData;
using Eel.FrameExtension;
using UnityEngine;
using DG.Tweening;

namespace Eel
{
    public class LoginState : GameState
    {
        public override string Name()
        {
            return GameStateDef.Login;
        }

        public override bool IsState(string stateName)
        {
            return GameStateDef.Login == stateName;
        }

        public override bool XLua()
        {
            return false;
        }

        public override void OnEnter()
        {
            // Closing LoadingWindow and opening PreMatchWindow happen inside the load callback, so
            // the loading window stays up until the scene load reports done.
            AssetMgr.Instance.LoadLevelAsync("Scene/Login.unity", false, () =>
            {
                SingletonMonoBehaviour<LoadingWindow>.Instance.Close();
                ExtendFightModule.Open<PreMatchWindow>(SingletonWindow<PreMatchWindow>.Instance, FightMgr.Instance.RtsFrameSyncFightHandler);
            });
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
            
        }

        public override void Exit()
        {
            base.Exit();
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void AddWindowList()
        {
            base.AddWindowList();
        }
    }
}
