using com.lormenia.game.protobuf.data;

namespace Eel
{
    /// <summary>
    /// GM commands and the server's own notices.
    /// </summary>
    public class SystemModule : ModuleBase
    {
        /// <summary>
        /// The local player's display name, sent with the fight info.
        /// </summary>
        public string nickName;

        public void GMSend(pbIdString data)
        {
            Framework.Instance.GetService().Send(CmdCode.GM, data);
        }

        public void GMHandle(pbId32 data)
        {
            Logger.Debug("GM answered {0}", data.id);
        }

        /// <summary>
        /// ids holds the title, then the message.
        /// </summary>
        public void ServerMessageBoxHandle(pbIdStringR data)
        {
            Logger.Debug("Server message box: {0}", string.Join(" ", data.ids));
        }

        public void ServerTinyTipHandle(pbIdString data)
        {
            Logger.Debug("Server tip: {0}", data.id);
        }

        /// <summary>
        /// Another client logged in as this player: stop, rather than reconnect and take the
        /// place back.
        /// </summary>
        public void ReLoginElseWhereHandle()
        {
            Framework.Instance.GetService().Close();
        }

        public override void Clear()
        {
        }
    }
}
