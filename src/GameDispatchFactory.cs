using Eel;

/// <summary>
/// Gives the HttpSession the game's dispatch.
/// </summary>
public class GameDispatchFactory : IHttpDispatchFactory
{
    public HttpDispatch Create(HttpSession session)
    {
        return new GameDispatch();
    }
}
