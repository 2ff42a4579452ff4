using Eel.RtsFrameSync;

namespace Eel
{
    /// <summary>
    /// Holds the fight handler, and runs the fight's loading coroutines.
    /// </summary>
    public class FightMgr : SingletonSpawningMonoBehaviour<FightMgr>
    {
        public FightHandler RtsFrameSyncFightHandler = new PVSZFightHandler();
    }
}
