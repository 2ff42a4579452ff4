using System;

namespace Eel
{
    /// <summary>
    /// An outgoing message code: the module method that sends it and the payload type it carries
    /// (null for none).
    /// </summary>
    public class MessageSend
    {
        public readonly ModuleBase module;
        public readonly string methodName;
        public readonly Type type;

        public MessageSend(ModuleBase module, string methodName) : this(module, methodName, null)
        {
        }

        public MessageSend(ModuleBase module, string methodName, Type type)
        {
            this.module = module;
            this.methodName = methodName;
            this.type = type;
        }
    }
}
