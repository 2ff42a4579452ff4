// Game server stand-in: the message codes it speaks, the same numbers as the client's CmdCode.
namespace GameServer
{
    public static class Codes
    {
        public const int LOGINMESSAGE = 10001;
        public const int ENTERFIGHTROOMMATCH = 20001;
        public const int QUITFIGHTROOMMATCH = 20002;
        public const int FIGHTROOMDATAINIT = 20003;
        public const int FIGHTROOMDATACHANGE = 20004;
        public const int ENFORCESTARTFIGHTROOM = 20005;
        public const int ENTERFIGHTROOMLOADING = 20006;
        public const int PLAYERHASFINISHLOADING = 20007;
        public const int ALLPLAYERSHASFINISHLOADING = 20008;
        public const int STARTSERVERTIMELINE = 20009;
        public const int GETALLFIGHTROUNDLIST = 20010;
        public const int GAMEEND = 20011;
        public const int PLAYERLOGICFRAME = 20021;
        public const int ALLPLAYERLOGICFRAMES = 20022;
        public const int PLAYERHEARTBEAT = 20023;
        public const int PAUSE = 20024;
        public const int SERVERMESSAGEBOX = 30002;
        public const int SERVERTINYTIP = 30003;
        public const int RELOGINELSEWHERE = 30004;
    }
}
