/*
 * Message types for the "rank/send?" action: the request carries an id, score, name and three
 * player ids as a query string, the factory reads "rank" from the reply into the ack, and the
 * handler accepts it as is.
 */
using CodeTitans.JSon;
using Eel;
using Eel.LocalData;

public class SendScoreHandle : HttpHandleBase
{
    public override bool Excute(HttpPacketBase packet)
    {
        return true;
    }

    public override string GetAction()
    {
        // Must match the action string in the ack, factory and request.
        return "rank/send?";
    }
}

public class SendScorePktAck : HttpPacketBase
{
    public int player_rank;
    public SendScorePktAck()
    {
        action_ = "rank/send?";
    }
}

public class SendScorePktFactory : HttpPacketFactory
{
    public override HttpPacketBase Create(IJSonObject json)
    {
        SendScorePktAck info = new SendScorePktAck();

        // "data" is read first, then "rank".
        IJSonObject obj = json["data"];
        info.player_rank = json["rank"].Int32Value;

        // Walks each "data" item without storing anything.
        for (int index = 0; index < obj.Count; ++index)
        {
            IJSonObject item = obj[index];
        }
        return info;
    }

    public override string GetPacketAction()
    {
        return "rank/send?";
    }
}

public class SendScorePktReq : HttpPacketBase
{
    public string id;
    public int score;
    public string name;
    public int player_id_1;
    public int player_id_2;
    public int player_id_3;
    public SendScorePktReq()
    {
        action_ = "rank/send?";
    }

    public override string GetRequire()
    {
        // With id "a1", score 120, name "Team Red" and player ids 1, 2, 3 this gives
        // "id=a1&score=120&name=Team+Red&player_id_1=1&player_id_2=2&player_id_3=3"; only name is
        // URL-encoded, with spaces turned into "+".
        return "id=" + id +
               "&score=" + score +
               "&name=" + System.Net.WebUtility.UrlEncode(name) +
               "&player_id_1=" + player_id_1 +
               "&player_id_2=" + player_id_2 +
               "&player_id_3=" + player_id_3;
    }
}
