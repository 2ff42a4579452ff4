/*
 * Holds the state-name strings used for game states, each one the full type name of its state
 * class.
 */
using UnityEngine;
using Eel;
using Eel.AssetBundles;
using Eel.UGUI;

namespace Eel
{
    public class GameStateDef
    {
        public static string Login = typeof(LoginState).ToString();
        public static string Main = typeof(MainState).ToString();
        public static string RtsFrameSyncFight = typeof(RtsFrameSync.FightState).ToString();
    }
}
