/*
 * Message types for the "currentTime" action: the request adds nothing beyond the base query, the
 * factory maps the reply JSON onto a SyncTimePktAck and logs its time, and the handler logs a
 * fixed line and returns true.
 */
using CodeTitans.JSon;
using Eel;
using Eel.LocalData;
using UnityEngine;

public class SyncTimeHandle : HttpHandleBase
{
    public override bool Excute(HttpPacketBase packet)
    {
        // Logs a literal string, not the packet's content.
        Debug.Log("SyncTimePktAck ack = packet as SyncTimePktAck");
        return true;
    }

    public override string GetAction()
    {
        return "currentTime";
    }
}
/// <summary>
/// With AllowAllFields off, only members marked JSonMember are filled from JSON, here just time.
/// </summary>
[JSonSerializable(AllowAllFields = false, IgnoreStatic = false)]
public class SyncTimePktAck : HttpPacketBase
{
    [JSonMember]
    public long time;
    public SyncTimePktAck()
    {
        action_ = "currentTime";
    }
}

public class SyncTimePktFactory : HttpPacketFactory
{
    public override HttpPacketBase Create(IJSonObject json)
    {
        // Builds the ack straight from the JSON object, so a reply without "time" leaves it at 0.
        SyncTimePktAck info = json.ToObjectValue<SyncTimePktAck>();
        Debug.Log(info.time);
        return info;
    }

    public override string GetPacketAction()
    {
        return "currentTime";
    }
}

public class SyncTimePktReq : HttpPacketBase
{
    public SyncTimePktReq()
    {
        action_ = "currentTime";
    }

    public override string GetRequire()
    {
        // Adds nothing beyond the base query.
        return base.GetRequire();
    }
}
