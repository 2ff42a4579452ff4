namespace Eel
{
    /// <summary>
    /// The bridge to the app that hosts the game.
    /// </summary>
    public static class AndroidMsg
    {
        /// <summary>
        /// Leaves the game: the end of the lesson is reported, then the application quits.
        /// </summary>
        public static void QuitGame()
        {
            SingletonMonoBehaviour<GameMgr>.Instance.QuitGame();
        }
    }
}
