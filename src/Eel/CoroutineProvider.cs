namespace Eel
{
    /// <summary>
    /// Runs coroutines and delayed calls for code that is not a MonoBehaviour, such as windows.
    /// </summary>
    public class CoroutineProvider : SingletonSpawningMonoBehaviour<CoroutineProvider>
    {
    }
}
