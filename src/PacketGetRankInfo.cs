/*
 * Message types for the "rank/get?" action: the request sends an id query, the factory builds the
 * ack from the reply JSON, and the handler accepts the ack as is.
 */
using CodeTitans.JSon;
using Eel;
using Eel.LocalData;

public class GetRankInfoHandle : HttpHandleBase
{
    public override bool Excute(HttpPacketBase packet)
    {
        return true;
    }

    public override string GetAction()
    {
        // Same action string as the ack, factory and request.
        return "rank/get?";
    }
}

public class GetRankInfoPktAck : HttpPacketBase
{
    public int player_rank;
    public GetRankInfoPktAck()
    {
        action_ = "rank/get?";
    }
}

public class GetRankInfoPktFactory : HttpPacketFactory
{
    public override HttpPacketBase Create(IJSonObject json)
    {
        GetRankInfoPktAck info = new GetRankInfoPktAck();

        // Reads "rank" before "data", so a reply missing it fails before the data list is touched.
        info.player_rank = json["rank"].Int32Value;

        IJSonObject obj = json["data"];

        // Visits each "data" item without copying anything into the ack.
        for (int index = 0; index < obj.Count; ++index)
        {
            IJSonObject item = obj[index];
        }
        return info;
    }

    public override string GetPacketAction()
    {
        return "rank/get?";
    }
}

public class GetRankInfoPktReq : HttpPacketBase
{
    public string id;
    public GetRankInfoPktReq()
    {
        action_ = "rank/get?";
    }

    public override string GetRequire()
    {
        // The id is appended as given, e.g. id "42" gives "id=42".
        return "id=" + id;
    }
}
