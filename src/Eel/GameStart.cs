using UnityEngine;

namespace Eel
{
    /// <summary>
    /// The boot scene's start: once every object of the scene is awake, the game enters Login.
    /// </summary>
    public class GameStart : MonoBehaviour
    {
        private void Start()
        {
            SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.ChangeState(GameStateDef.Login);
        }
    }
}
