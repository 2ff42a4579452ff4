using com.lormenia.game.protobuf.data;
using Eel.UGUI;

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
            SingletonWindow<MessageBox>.Instance.Open(data.ids[0], data.ids[1], MessageBox.Mode.Ok, "确定", "确定");
        }

        public void ServerTinyTipHandle(pbIdString data)
        {
            SingletonWindow<TinyTip>.Instance.Open(data.id);
        }

        /// <summary>
        /// Another client logged in as this player: stop, rather than reconnect and take the
        /// place back.
        /// </summary>
        public void ReLoginElseWhereHandle()
        {
            Framework.Instance.GetService().stopped = true;
            Framework.Instance.GetService().Close();
            SingletonWindow<MessageBox>.Instance.Open("下线通知", "您的账号在其他地方登录。", MessageBox.Mode.Ok, "确定", "确定");
        }

        public override void Clear()
        {
        }
    }
}
