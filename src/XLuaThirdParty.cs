/*
 * xLua configuration lists read through their attributes: LuaCallCSharp names the C# types Lua
 * scripts may use, CSharpCallLua names the delegate types a Lua function may be turned into on the
 * C# side, and BlackList names a member kept from Lua. The type list mixes UI widgets, NGUI and
 * UGUI windows, asset and state managers, config tables and data classes.
 */
using System;
using System.Collections.Generic;
using Eel.AssetBundles;
using UnityEngine;
using UnityEngine.UI;
using Eel;
using Eel.UGUI;
using XLua;

public static class XLuaThirdParty
{
    /// <summary>
    /// Types missing from this list are not given Lua bindings by this configuration; NGUI and UGUI
    /// versions of a type must each be listed on their own.
    /// </summary>
    [LuaCallCSharp(XLua.GenFlag.No)]
    public static List<Type> LuaCallCSharp = new List<Type>()
    {
        typeof(UILabel),
        typeof(UITexture),
        typeof(UISprite),
        typeof(UIEventListener),
        typeof(UIInput),
        typeof(AssetMgr),
        typeof(XLuaBehaviour),
        typeof(Eel.NGUI.BusyWindow),
        typeof(Eel.NGUI.TestWindow),
        typeof(Eel.NGUI.MainWindow),
        typeof(Eel.NGUI.MainFrameTopWindow),
        typeof(Eel.NGUI.LoginWindow),
        typeof(Eel.NGUI.LoadingWindow),
        typeof(Eel.NGUI.MessageBox),
        typeof(Eel.NGUI.RewardWindow),
        typeof(Eel.NGUI.MatchWindow),
        typeof(GameStateMgr),
        typeof(GameStateDef),
        typeof(AssetMgrExtensions),
        typeof(UIUtils),
        typeof(AutoUnloadAssetBundle),
        typeof(Framework),
        typeof(Service),
        typeof(XLuaManager),
        typeof(ConfigTable.ConstantRefMgr),
        typeof(ConfigTable.TipsRefMgr),
        typeof(ConfigTable.SoundRefMgr),
        typeof(ConfigTable.ConstantRef.RewardItem),
        typeof(Logger),
        typeof(AudioManager),
        typeof(Eel.NGUI.FPS),
        typeof(Eel.UGUI.FPS),
        typeof(CacheData),
        typeof(UserModule),
        typeof(com.lormenia.game.protobuf.data.pbRewardItemList),
        typeof(UnityEngine.Event),
        typeof(GaussianBlurTexture),
        typeof(UnityEngine.UI.RawImage),
        typeof(Eel.LocalData.LocalDataHelper),
        typeof(Eel.UGUI.PreMatchWindow),

    };

    /// <summary>
    /// A Lua callback passed where C# expects one of these delegates needs its exact delegate type
    /// here, e.g. Action&lt;int&gt; does not cover Action&lt;bool&gt;.
    /// </summary>
    [CSharpCallLua]
    public static List<Type> CSharpCallLua = new List<Type>()
    {
        typeof(Action<GameObject>),
        typeof(Action<int>),
        typeof(Action<bool>),
        typeof(Action<string, GameObject>),
        typeof(Action<List<object>>),
        typeof(Action<com.lormenia.game.protobuf.data.pbLoginRespond>),
        typeof(Action<Texture>),
    };

    /// <summary>
    /// Each entry gives the type name, the member name and then its parameter types, here
    /// UIInput.ProcessEvent taking a UnityEngine.Event.
    /// </summary>
    [BlackList]
    public static List<List<string>> BlackList = new List<List<string>>()
    {
        new List<string>(){ "UIInput", "ProcessEvent", "UnityEngine.Event" },

    };
}
