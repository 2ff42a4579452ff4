/// <summary>
/// Factory contract producing an HttpDispatch for a given HttpSession.
/// </summary>
public interface IHttpDispatchFactory
{
    HttpDispatch Create(HttpSession session);
}
