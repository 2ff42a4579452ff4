namespace Eel.FrameExtension
{
    /// <summary>
    /// Opens a window that works on a fight handler.
    /// </summary>
    public static class ExtendFightModule
    {
        /// <summary>
        /// The handler is set first, because the window reads it when it activates.
        /// </summary>
        public static void Open<T>(T window, FightHandlerBase fightHandler) where T : IFightHandlerBase
        {
            window.fightHandler = fightHandler;
            window.Open();
        }
    }
}
