/*
 * Sends and logs the six template messages. Each Send method passes its payload and its CmdCode to
 * the shared service, which serializes it and connects first when not connected. Each Handle
 * method only logs the payload it is given, so none changes any state.
 */
using com.lormenia.game.protobuf.data;

namespace Eel
{
    /// <summary>
    /// The template messages: samples of each payload kind, sent as given and logged when they
    /// come in.
    /// </summary>
    public class TemplateModule : ModuleBase
    {
        /// <summary>
        /// Service.Send drops the message while the service is stopped, and logs and drops it when
        /// the data's type is not the one registered for the code.
        /// </summary>
        private static void Send(int code, object data)
        {
            Framework.Instance.GetService().Send(code, data);
        }

        public void TemplateMessage1Send(pbId32 data) { Send(CmdCode.TEMPLATEMESSAGE1, data); }
        public void TemplateMessage2Send(pbId32 data) { Send(CmdCode.TEMPLATEMESSAGE2, data); }
        public void TemplateMessage3Send(pbId32 data) { Send(CmdCode.TEMPLATEMESSAGE3, data); }
        public void TemplateMessage4Send(pbId32 data) { Send(CmdCode.TEMPLATEMESSAGE4, data); }
        public void TemplateMessage5Send(pbId32 data) { Send(CmdCode.TEMPLATEMESSAGE5, data); }
        /// <summary>
        /// Message 6 is the only send whose payload is a string, not a number.
        /// </summary>
        public void TemplateMessage6Send(pbIdString data) { Send(CmdCode.TEMPLATEMESSAGE6, data); }

        /// <summary>
        /// The handled payload types do not all match the sent ones: message 1 comes in as a date,
        /// and messages 3 and 5 as lists.
        /// </summary>
        public void TemplateMessage1Handle(pbDateInfo data)
        {
            Logger.Debug("TemplateMessage1 time {0}", data.time);
        }

        public void TemplateMessage2Handle(pbId32 data)
        {
            Logger.Debug("TemplateMessage2 id {0}", data.id);
        }

        public void TemplateMessage3Handle(pbId32R data)
        {
            // For ids 1, 2 and 3 this logs "TemplateMessage3 ids 1,2,3".
            Logger.Debug("TemplateMessage3 ids {0}", string.Join(",", data.ids));
        }

        public void TemplateMessage4Handle(pbId64 data)
        {
            Logger.Debug("TemplateMessage4 id {0}", data.id);
        }

        public void TemplateMessage5Handle(pbId64R data)
        {
            Logger.Debug("TemplateMessage5 ids {0}", string.Join(",", data.ids));
        }

        public void TemplateMessage6Handle(pbIdString data)
        {
            Logger.Debug("TemplateMessage6 id {0}", data.id);
        }

        public override void Clear()
        {
        }
    }
}
