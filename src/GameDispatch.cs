/*
 * HTTP dispatcher that registers a packet factory and handler pair for each of the sync-time,
 * rank-get and score-send actions; the data error, disconnect and timeout callbacks do nothing.
 */
using Eel;

public class GameDispatch : HttpDispatch
{
    public GameDispatch() : base()
    {
        RegisterFactory(new SyncTimePktFactory());
        RegisterHandle(new SyncTimeHandle());

		RegisterFactory(new GetRankInfoPktFactory());
        RegisterHandle(new GetRankInfoHandle());

		RegisterFactory(new SendScorePktFactory());
        RegisterHandle(new SendScoreHandle());
    }

    public override void OnDataError()
    {
    }

    public override void OnDisconnect()
    {
    }

    public override void OnTimeout()
    {
    }
}
