/// <summary>
/// Debug output that files alias as Debug.
/// </summary>
public static class Debuger
{
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }
}
