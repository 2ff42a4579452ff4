/*
 * Delegate signatures declared for xLua bridging. Every one takes an object p0 first. Every later
 * parameter is either declared object or has a struct or enum type such as int, float, bool,
 * Vector3, Vector2Int, EAnimType or BUffID. Return types stay concrete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace XLua
{
    public delegate int __XLua_Gen_Delegate0(object p0);
    public delegate void __XLua_Gen_Delegate1(object p0, int value);
    public delegate bool __XLua_Gen_Delegate2(object p0);
    public delegate void __XLua_Gen_Delegate3(object p0);
    public delegate void __XLua_Gen_Delegate4(object p0, float time);
    public delegate void __XLua_Gen_Delegate5(object p0, bool correct, bool haveFlag);
    public delegate void __XLua_Gen_Delegate6(object p0, Vector3 value);
    public delegate Vector3 __XLua_Gen_Delegate7(object p0);
    public delegate float __XLua_Gen_Delegate8(object p0);
    public delegate void __XLua_Gen_Delegate9(object p0, EAnimType obj);
    public delegate bool __XLua_Gen_Delegate10(object p0, bool correct, bool common);
    public delegate void __XLua_Gen_Delegate11(object p0, object state);
    public delegate void __XLua_Gen_Delegate12(object p0, bool value);
    public delegate ConfigTable.UnitLevelRef __XLua_Gen_Delegate13(object p0);
    public delegate Eel.RtsFrameSync.FightActor __XLua_Gen_Delegate14(object p0);
    /// <summary>
    /// Same return type as Delegate14, with an extra float dist argument.
    /// </summary>
    public delegate Eel.RtsFrameSync.FightActor __XLua_Gen_Delegate15(object p0, float dist);
    /// <summary>
    /// Returns List&lt;Eel.FightActorBase&gt; for a Vector2Int posInt, while Delegate17 returns the
    /// narrower List&lt;Eel.RtsFrameSync.FightActor&gt; and takes no argument.
    /// </summary>
    public delegate List<Eel.FightActorBase> __XLua_Gen_Delegate16(object p0, Vector2Int posInt);
    public delegate List<Eel.RtsFrameSync.FightActor> __XLua_Gen_Delegate17(object p0);
    public delegate Eel.RtsFrameSync.FightZombie __XLua_Gen_Delegate18(object p0);
    public delegate Buff __XLua_Gen_Delegate19(object p0, BUffID Id);
    public delegate Eel.FightHandlerBase __XLua_Gen_Delegate20(object p0);
    public delegate void __XLua_Gen_Delegate21(object p0, object playerItemView, object info);
    /// <summary>
    /// After p0 come eight arguments in a fixed order, all object except mode, so swapping two of
    /// them still compiles and the order must be matched by hand.
    /// </summary>
    public delegate void __XLua_Gen_Delegate22(object p0, object title, object message, Eel.UGUI.MessageBox.Mode mode, object certain, object cancel, object handleOk, object okArgs, object handleCancel);
    /// <summary>
    /// Shares the handleOk, okArgs, handleCancel tail of Delegate22 but takes an int tipId in place
    /// of the text arguments.
    /// </summary>
    public delegate void __XLua_Gen_Delegate23(object p0, int tipId, object handleOk, object okArgs, object handleCancel);
    public delegate string __XLua_Gen_Delegate24(object p0);
    /// <summary>
    /// Delegate25 and Delegate26 return IEnumerator, the shape Unity coroutines use, one without
    /// and one with a path argument.
    /// </summary>
    public delegate IEnumerator __XLua_Gen_Delegate25(object p0);
    public delegate IEnumerator __XLua_Gen_Delegate26(object p0, object path);
    public delegate void __XLua_Gen_Delegate27(object p0, object resultPlayerItemView, object player, int highestScore);
}
