/*
 * Game state for the main scene, keyed by GameStateDef.Main, with XLua returning false. Entering
 * the state loads Scene/Main.unity asynchronously; after loading it closes the loading window and
 * opens MatchWindow with the frame-sync fight handler.
 */
using Eel;
using Eel.AssetBundles;
using Eel.FrameExtension;
using Eel.UGUI;

namespace Eel
{
    public class MainState : GameState
    {
        public override string Name()
        {
            return GameStateDef.Main;
        }

        public override bool IsState(string stateName)
        {
            return GameStateDef.Main == stateName;
        }

        public override bool XLua()
        {
            return false;
        }

        public override void OnEnter()
        {
            AssetMgr.Instance.LoadLevelAsync("Scene/Main.unity", false, () =>
            {
                SingletonMonoBehaviour<LoadingWindow>.Instance.Close();

                // The same handler object that LoginState passes to PreMatchWindow is passed here
                // to MatchWindow.
                ExtendFightModule.Open<MatchWindow>(SingletonWindow<MatchWindow>.Instance, FightMgr.Instance.RtsFrameSyncFightHandler);
            });
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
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
