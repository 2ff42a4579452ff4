using System;
using System.Reflection;

namespace Eel
{
    /// <summary>
    /// An incoming message code: the module method that handles it and the payload type the
    /// method takes (null for a method without parameters).
    /// </summary>
    public class MessageDispatch
    {
        public readonly ModuleBase module;
        public readonly MethodInfo method;
        public readonly Type type;

        public MessageDispatch(ModuleBase module, string methodName) : this(module, methodName, null)
        {
        }

        public MessageDispatch(ModuleBase module, string methodName, Type type)
        {
            this.module = module;
            this.type = type;
            method = module.GetType().GetMethod(methodName, type == null ? Type.EmptyTypes : new Type[] { type });
        }
    }
}
