/*
 * Sends the login request through the framework's service under the LOGINMESSAGE code, and logs
 * that service's player id when the reply is handled.
 */
using com.lormenia.game.protobuf.data;

namespace Eel
{
    public class UserModule : ModuleBase
    {
        public void LoginMessageSend(pbLoginRequest data)
        {
            Framework.Instance.GetService().Send(CmdCode.LOGINMESSAGE, data);
        }

        public void LoginMessageHandle(pbLoginRespond data)
        {
            Logger.Debug("Logged in as player {0}", Framework.Instance.GetService().playerId);
        }

        public override void Clear()
        {
        }
    }
}
