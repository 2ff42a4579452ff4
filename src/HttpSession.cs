using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CodeTitans.JSon;
using Eel;

/// <summary>
/// A request to the course web server: its action, and its query parameters.
/// </summary>
public abstract class HttpPacketBase
{
    protected string action_;

    public string GetAction()
    {
        return action_;
    }

    /// <summary>
    /// The query parameters; no parameter is common to every request.
    /// </summary>
    public virtual string GetRequire()
    {
        return "";
    }
}

/// <summary>
/// Builds the reply packet of one action from its JSON.
/// </summary>
public abstract class HttpPacketFactory
{
    public abstract HttpPacketBase Create(IJSonObject json);
    public abstract string GetPacketAction();
}

/// <summary>
/// Acts on the reply packet of one action.
/// </summary>
public abstract class HttpHandleBase
{
    public abstract bool Excute(HttpPacketBase packet);
    public abstract string GetAction();
}

/// <summary>
/// Hands each reply to the factory and then the handle registered for its action.
/// </summary>
public class HttpDispatch
{
    private readonly Dictionary<string, HttpPacketFactory> m_factories = new Dictionary<string, HttpPacketFactory>();
    private readonly Dictionary<string, HttpHandleBase> m_handles = new Dictionary<string, HttpHandleBase>();

    public HttpDispatch()
    {
    }

    public void RegisterFactory(HttpPacketFactory factory)
    {
        m_factories[factory.GetPacketAction()] = factory;
    }

    public void RegisterHandle(HttpHandleBase handle)
    {
        m_handles[handle.GetAction()] = handle;
    }

    /// <summary>
    /// A reply that is not JSON, or has no factory and handle for its action, is a data error.
    /// </summary>
    public void Dispatch(string action, string body)
    {
        HttpPacketFactory factory;
        HttpHandleBase handle;
        if (!m_factories.TryGetValue(action, out factory) || !m_handles.TryGetValue(action, out handle))
        {
            OnDataError();
            return;
        }
        HttpPacketBase packet;
        try
        {
            packet = factory.Create(new JSonReader().ReadAsJSonObject(body));
        }
        catch (Exception e)
        {
            Logger.Error("HttpDispatch - bad reply to {0}: {1}", action, e.Message);
            OnDataError();
            return;
        }
        handle.Excute(packet);
    }

    public virtual void OnDataError()
    {
    }

    public virtual void OnDisconnect()
    {
    }

    public virtual void OnTimeout()
    {
    }
}

/// <summary>
/// Sends requests to the course web server (the Constant table's testUrl) and, on the main
/// thread in Update, hands each reply to the dispatch.
/// </summary>
public class HttpSession
{
    private static HttpSession _instance;
    private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    private readonly HttpDispatch m_dispatch;
    private readonly Queue<HttpPacketBase> m_requests = new Queue<HttpPacketBase>();
    private readonly Queue<Action> m_replies = new Queue<Action>();

    public static HttpSession Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HttpSession(new GameDispatchFactory());
            }
            return _instance;
        }
    }

    public HttpSession(IHttpDispatchFactory factory)
    {
        m_dispatch = factory.Create(this);
    }

    public void Send(HttpPacketBase packet)
    {
        m_requests.Enqueue(packet);
    }

    public void Update()
    {
        while (m_requests.Count > 0)
        {
            HttpPacketBase packet = m_requests.Dequeue();
            string url = ConfigTable.ConstantRefMgr.Get().testUrl + packet.GetAction() + packet.GetRequire();
            Task.Run(() => Request(packet.GetAction(), url));
        }
        while (true)
        {
            Action reply;
            lock (m_replies)
            {
                if (m_replies.Count == 0)
                {
                    break;
                }
                reply = m_replies.Dequeue();
            }
            reply();
        }
    }

    private async Task Request(string action, string url)
    {
        Action reply;
        try
        {
            using (HttpResponseMessage response = await _client.GetAsync(url))
            {
                string body = await response.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    reply = () => m_dispatch.Dispatch(action, body);
                }
                else
                {
                    reply = m_dispatch.OnDataError;
                }
            }
        }
        catch (TaskCanceledException)
        {
            reply = m_dispatch.OnTimeout;
        }
        catch (HttpRequestException)
        {
            reply = m_dispatch.OnDisconnect;
        }
        lock (m_replies)
        {
            m_replies.Enqueue(reply);
        }
    }
}

/// <summary>
/// Requests the game sends to the course web server.
/// </summary>
public static class SendAgent
{
    public static void SendSyncTimeReq()
    {
        HttpSession.Instance.Send(new SyncTimePktReq());
    }
}
