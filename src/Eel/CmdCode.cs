/*
 * Maps numeric network command codes to module methods in both directions. The constructor builds
 * two tables from modules held by CacheData.Instance: one for outgoing requests and one for
 * incoming handlers, each keyed by the constants below. Every entry gives a target module, a
 * method name as a string and, where one applies, a protobuf payload type. CacheData.Instance and
 * its modules must already exist when this object is constructed, because every entry reads them
 * at that moment.
 */
using com.lormenia.game.protobuf.data;
using System.Collections.Generic;

namespace Eel
{
    public class CmdCode : SingletonSpawningMonoBehaviour<CmdCode>
    {
        /// <summary>
        /// Codes are grouped by range: 1xxxx for login, 2xxxx for frame-sync fight rooms, 3xxxx for
        /// system messages and 9xxxx for template messages. Each value must be unique, because both
        /// tables use these values as dictionary keys.
        /// </summary>
        public const int LOGINMESSAGE = 10001;
        public const int RTSFRAMESYNC_ENTERFIGHTROOMMATCH = 20001;
        public const int RTSFRAMESYNC_QUITFIGHTROOMMATCH = 20002;
        public const int RTSFRAMESYNC_FIGHTROOMDATAINIT = 20003;
        public const int RTSFRAMESYNC_FIGHTROOMDATACHANGE = 20004;
        public const int RTSFRAMESYNC_ENFORCESTARTFIGHTROOM = 20005;
        public const int RTSFRAMESYNC_ENTERFIGHTROOMLOADING = 20006;
        public const int RTSFRAMESYNC_PLAYERHASFINISHLOADING = 20007;
        public const int RTSFRAMESYNC_ALLPLAYERSHASFINISHLOADING = 20008;
        public const int RTSFRAMESYNC_STARTSERVERTIMELINE = 20009;
        public const int RTSFRAMESYNC_GETALLFIGHTROUNDLIST = 20010;
        public const int RTSFRAMESYNC_GAMEEND = 20011;
        public const int RTSFRAMESYNC_PLAYERLOGICFRAME = 20021;
        public const int RTSFRAMESYNC_ALLPLAYERLOGICFRAMES = 20022;
        public const int RTSFRAMESYNC_PLAYERHEARTBEAT = 20023;
        public const int RTSFRAMESYNC_PAUSE = 20024;
        public const int GM = 30001;
        public const int SERVERMESSAGEBOX = 30002;
        public const int SERVERTINYTIP = 30003;
        public const int RELOGINELSEWHERE = 30004;
        public const int TEMPLATEMESSAGE1 = 90001;
        public const int TEMPLATEMESSAGE2 = 90002;
        public const int TEMPLATEMESSAGE3 = 90003;
        public const int TEMPLATEMESSAGE4 = 90004;
        public const int TEMPLATEMESSAGE5 = 90005;
        public const int TEMPLATEMESSAGE6 = 90006;
        /// <summary>
        /// Outgoing table: code to the module, send method name and request payload type. Only
        /// codes listed in the constructor have an entry here.
        /// </summary>
        public Dictionary<int, MessageSend> messageSendDict;
        /// <summary>
        /// Incoming table: code to the module, handler method name and response payload type. It
        /// holds more codes than the send table, because some codes are only ever received.
        /// </summary>
        public Dictionary<int, MessageDispatch> messageDispatchDict;
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so adding a code twice to
        /// either table makes construction fail.
        /// </summary>
        public CmdCode()
        {
            // Method names are plain strings, so renaming a module method does not cause a compile
            // error here. The name in the matching entry has to be changed by hand.
            Dictionary<int, MessageSend> dict = new Dictionary<int, MessageSend>();
            dict.Add(LOGINMESSAGE, new MessageSend(CacheData.Instance.userModule, "LoginMessageSend", typeof(pbLoginRequest)));
            dict.Add(RTSFRAMESYNC_ENTERFIGHTROOMMATCH, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "EnterFightRoomMatchSend", typeof(pbFightReady)));
            // Entries without a type argument carry no payload type. Several fight-room commands
            // such as quit, enforce start and heartbeat are sent with no body.
            dict.Add(RTSFRAMESYNC_QUITFIGHTROOMMATCH, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "QuitFightRoomMatchSend"));
            dict.Add(RTSFRAMESYNC_ENFORCESTARTFIGHTROOM, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "EnforceStartFightRoomSend"));
            dict.Add(RTSFRAMESYNC_PLAYERHASFINISHLOADING, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "PlayerHasFinishLoadingSend"));
            dict.Add(RTSFRAMESYNC_STARTSERVERTIMELINE, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "StartServerTimeLineSend"));
            dict.Add(RTSFRAMESYNC_GETALLFIGHTROUNDLIST, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "GetAllFightRoundListSend", typeof(pbId32)));
            dict.Add(RTSFRAMESYNC_GAMEEND, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "GameEndSend", typeof(pbFightOverReq)));
            // PLAYERLOGICFRAME is only in the send table. The client sends its own frame as a
            // pbFightCmd under 20021, and receives every player's frames under 20022
            // (ALLPLAYERLOGICFRAMES) as a pbFightRound.
            dict.Add(RTSFRAMESYNC_PLAYERLOGICFRAME, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "PlayerLogicFrameSend", typeof(pbFightCmd)));
            dict.Add(RTSFRAMESYNC_PLAYERHEARTBEAT, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "PlayerHeartbeatSend"));
            dict.Add(RTSFRAMESYNC_PAUSE, new MessageSend(CacheData.Instance.rtsFrameSyncFightModule, "PauseSend"));
            // Request and response types for the same code can differ. GM sends pbIdString but its
            // handler expects pbId32, and TEMPLATEMESSAGE1 sends pbId32 and receives pbDateInfo.
            dict.Add(GM, new MessageSend(CacheData.Instance.systemModule, "GMSend", typeof(pbIdString)));
            dict.Add(TEMPLATEMESSAGE1, new MessageSend(CacheData.Instance.templateModule, "TemplateMessage1Send", typeof(pbId32)));
            dict.Add(TEMPLATEMESSAGE2, new MessageSend(CacheData.Instance.templateModule, "TemplateMessage2Send", typeof(pbId32)));
            dict.Add(TEMPLATEMESSAGE3, new MessageSend(CacheData.Instance.templateModule, "TemplateMessage3Send", typeof(pbId32)));
            dict.Add(TEMPLATEMESSAGE4, new MessageSend(CacheData.Instance.templateModule, "TemplateMessage4Send", typeof(pbId32)));
            dict.Add(TEMPLATEMESSAGE5, new MessageSend(CacheData.Instance.templateModule, "TemplateMessage5Send", typeof(pbId32)));
            dict.Add(TEMPLATEMESSAGE6, new MessageSend(CacheData.Instance.templateModule, "TemplateMessage6Send", typeof(pbIdString)));
            // The field is assigned only after every entry is added, so it is never seen
            // half-filled.
            messageSendDict = dict;
            // The handler table covers every send code except PLAYERLOGICFRAME, plus the codes
            // that only come from the server.
            Dictionary<int, MessageDispatch> dispatchDict = new Dictionary<int, MessageDispatch>();
            dispatchDict.Add(LOGINMESSAGE, new MessageDispatch(CacheData.Instance.userModule, "LoginMessageHandle", typeof(pbLoginRespond)));
            dispatchDict.Add(RTSFRAMESYNC_ENTERFIGHTROOMMATCH, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "EnterFightRoomMatchHandle", typeof(pbId32)));
            dispatchDict.Add(RTSFRAMESYNC_QUITFIGHTROOMMATCH, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "QuitFightRoomMatchHandle", typeof(pbId32)));
            // FIGHTROOMDATAINIT and FIGHTROOMDATACHANGE both deliver a pbRoomInfoChange but go to
            // different handlers. The first sets up the room and the second applies updates.
            dispatchDict.Add(RTSFRAMESYNC_FIGHTROOMDATAINIT, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "FightRoomDataInitHandle", typeof(pbRoomInfoChange)));
            dispatchDict.Add(RTSFRAMESYNC_FIGHTROOMDATACHANGE, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "FightRoomDataChangeHandle", typeof(pbRoomInfoChange)));
            dispatchDict.Add(RTSFRAMESYNC_ENFORCESTARTFIGHTROOM, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "EnforceStartFightRoomHandle"));
            // ENTERFIGHTROOMLOADING, ALLPLAYERSHASFINISHLOADING, SERVERMESSAGEBOX, SERVERTINYTIP
            // and RELOGINELSEWHERE have no send entry, so the client can receive these codes but
            // cannot send them.
            dispatchDict.Add(RTSFRAMESYNC_ENTERFIGHTROOMLOADING, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "EnterFightRoomLoadingHandle", typeof(pbKcpFightInfo)));
            dispatchDict.Add(RTSFRAMESYNC_PLAYERHASFINISHLOADING, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "PlayerHasFinishLoadingHandle"));
            dispatchDict.Add(RTSFRAMESYNC_ALLPLAYERSHASFINISHLOADING, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "AllPlayersHasFinishLoadingHandle"));
            dispatchDict.Add(RTSFRAMESYNC_STARTSERVERTIMELINE, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "StartServerTimeLineHandle"));
            dispatchDict.Add(RTSFRAMESYNC_GETALLFIGHTROUNDLIST, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "GetAllFightRoundListHandle", typeof(pbFightRoundList)));
            dispatchDict.Add(RTSFRAMESYNC_GAMEEND, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "GameEndHandle", typeof(pbFightOverAck)));
            dispatchDict.Add(RTSFRAMESYNC_ALLPLAYERLOGICFRAMES, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "AllPlayerLogicFramesHandle", typeof(pbFightRound)));
            dispatchDict.Add(RTSFRAMESYNC_PLAYERHEARTBEAT, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "PlayerHeartbeatHandle"));
            dispatchDict.Add(RTSFRAMESYNC_PAUSE, new MessageDispatch(CacheData.Instance.rtsFrameSyncFightModule, "PauseHandle"));
            dispatchDict.Add(GM, new MessageDispatch(CacheData.Instance.systemModule, "GMHandle", typeof(pbId32)));
            dispatchDict.Add(SERVERMESSAGEBOX, new MessageDispatch(CacheData.Instance.systemModule, "ServerMessageBoxHandle", typeof(pbIdStringR)));
            dispatchDict.Add(SERVERTINYTIP, new MessageDispatch(CacheData.Instance.systemModule, "ServerTinyTipHandle", typeof(pbIdString)));
            dispatchDict.Add(RELOGINELSEWHERE, new MessageDispatch(CacheData.Instance.systemModule, "ReLoginElseWhereHandle"));
            dispatchDict.Add(TEMPLATEMESSAGE1, new MessageDispatch(CacheData.Instance.templateModule, "TemplateMessage1Handle", typeof(pbDateInfo)));
            dispatchDict.Add(TEMPLATEMESSAGE2, new MessageDispatch(CacheData.Instance.templateModule, "TemplateMessage2Handle", typeof(pbId32)));
            dispatchDict.Add(TEMPLATEMESSAGE3, new MessageDispatch(CacheData.Instance.templateModule, "TemplateMessage3Handle", typeof(pbId32R)));
            dispatchDict.Add(TEMPLATEMESSAGE4, new MessageDispatch(CacheData.Instance.templateModule, "TemplateMessage4Handle", typeof(pbId64)));
            dispatchDict.Add(TEMPLATEMESSAGE5, new MessageDispatch(CacheData.Instance.templateModule, "TemplateMessage5Handle", typeof(pbId64R)));
            dispatchDict.Add(TEMPLATEMESSAGE6, new MessageDispatch(CacheData.Instance.templateModule, "TemplateMessage6Handle", typeof(pbIdString)));
            // As with the send table, the handler table becomes visible only once it is complete.
            messageDispatchDict = dispatchDict;
        }
    }
}
