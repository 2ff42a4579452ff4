/*
 * Provides the base for network commands carried in pbFightCmd messages, plus a static registry
 * from NetActionType to a concrete subclass. Create returns a fresh instance for a command type;
 * GetFrom fills it from a received message, and SaveTo writes the user and command type into an
 * outgoing one. RegistType fills the registry, and Create first runs NetActionDef's static
 * constructor so any registrations made there exist before lookup. Both ExecAction overloads do
 * nothing here and are meant to be overridden.
 */
using System;
using System.Collections.Generic;
using com.lormenia.game.protobuf.data;

namespace Eel
{
    /// <summary>
    /// 网络命令类
    /// </summary>
    public abstract class NetAction : IAction
    {
        /// <summary>
        /// Filled by RegistType; a later registration for the same type replaces the earlier one.
        /// </summary>
        private static Dictionary<NetActionType, Type> actionTypes = new Dictionary<NetActionType, Type>();
        /// <summary>
        /// 操作类型
        /// </summary>
        public abstract NetActionType NetActionType { get; }
        /// <summary>
        /// 发起命令用户身份id
        /// </summary>
        private int m_userId = -1;

        /// <summary>
        /// 帧id
        /// </summary>
        private int m_frameId = -1;

        public NetAction()
        {
            // Each new instance, including those from Create, starts with the local player's id;
            // GetFrom overwrites it for received commands.
            m_userId = Framework.Instance.GetService().playerId;
        }

        public int userId
        {
            set
            {
                m_userId = value;
            }
            get
            {
                return m_userId;
            }
        }

        /// <summary>
        /// 帧ID
        /// </summary>
        public int frameId
        {
            set
            {
                m_frameId = value;
            }
            get { return m_frameId; }
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="actor"></param>
        public virtual void ExecAction(FightActorBase actor)
        {

        }

        /// <summary>
        /// 执行命令
        /// </summary>
        public virtual void ExecAction()
        {

        }


        /// <summary>
        /// 发送数据保存
        /// </summary>
        /// <param name="cmd"></param>
        public virtual void SaveTo(pbFightCmd cmd)
        {
            cmd.user_id = userId;
            // frameId is not written here; GetFrom reads it from the message's frame field.
            cmd.cmd_id = (int)NetActionType;
        }
 
        /// <summary>
        /// 接受数据读取
        /// </summary>
        /// <param name="cmd"></param>
        public virtual void GetFrom(pbFightCmd cmd)
        {
            userId = cmd.user_id;
            frameId = cmd.frame;
        }

        /// <summary>
        /// 根据类型获取指令对象
        /// </summary>
        /// <param name="netActionType"></param>
        /// <returns></returns>
        public static NetAction Create(NetActionType netActionType)
        {
            // Forces NetActionDef's static constructor to run, at most once, so registrations it
            // makes are in place before the lookup.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NetActionDef).TypeHandle);
            if(actionTypes.ContainsKey(netActionType))
            {
                // The registered type needs a public parameterless constructor; an unregistered
                // type returns null.
                return Activator.CreateInstance(actionTypes[netActionType]) as NetAction;
            }

            return null;
        }

        /// <summary>
        /// 注册命令类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="netActionType"></param>
        public static void RegistType<T>(NetActionType netActionType) where T : NetAction
        {
            actionTypes[netActionType] = typeof(T);
        }

    }
}
