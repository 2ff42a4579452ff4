using ConfigTable.ConstantRef;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Eel.UIUtils;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Eel.NGUI
{
    public class RewardWindow
    {
        public List<com.lormenia.game.protobuf.data.pbRewardItem> pbRewardList;
        public List<RewardItem> rewardList;
        public string tip;

        public void AddCloseHandle(VoidHandle handle)
        {
            // GameObject.Find matches only active objects, so the button must be active at this
            // path when this runs, or btn is null.
            GameObject btn = GameObject.Find("UIPanel/Root/X");
            UIUtils.AddListen(btn, handle);
        }

        public void Close()
        {
            Debug.Log("Close");
        }

        public void Open(List<com.lormenia.game.protobuf.data.pbRewardItem> pbRewardList, string tip = "")
        {
            Debug.Log("pb");
        }

        public void Open(List<RewardItem> rewardList, string tip = "")
        {
            Debug.Log("cs");
        }
    }

    public class TestWindow
    {

    }
}
