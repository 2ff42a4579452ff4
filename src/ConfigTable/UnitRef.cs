//此文件由工具生成,请勿手动修改!
using System.Collections.Generic;
using System;

namespace ConfigTable
{
    /// <summary>
    /// One row of the unit table with eight cells: name, desc and icon are copied as text, and
    /// every other column is parsed as a JSON integer.
    /// </summary>
    [Serializable]
    public class UnitRef
    {
        //英雄ID
        public int id { get; private set; }
        //英文名
        public string name { get; private set; }
        //风格ID
        public int style { get; private set; }
        //描述
        public string desc { get; private set; }
        //头像
        public string icon { get; private set; }
        //满级等级
        public int maxLevel { get; private set; }
        //解锁VIP等级
        public int unlockVipLv { get; private set; }
        //买入需要积分
        public int needScore { get; private set; }

        /// <summary>
        /// A row with fewer than eight cells throws from the list indexer. Cell order must match
        /// the property order below, since each is read by a fixed index.
        /// </summary>
        public UnitRef(List<string> strs)
        {
            this.id = fastJSON.JSON.ToObject<int>(strs[0]);
            this.name = strs[1];
            this.style = fastJSON.JSON.ToObject<int>(strs[2]);
            this.desc = strs[3];
            this.icon = strs[4];
            this.maxLevel = fastJSON.JSON.ToObject<int>(strs[5]);
            this.unlockVipLv = fastJSON.JSON.ToObject<int>(strs[6]);
            this.needScore = fastJSON.JSON.ToObject<int>(strs[7]);
        }

        public override string ToString()
        {
            return "id: " + this.id.ToString() + "\n" + "name: " + name.ToString() + "\n" + "style: " + this.style.ToString() + "\n" + "desc: " + desc.ToString() + "\n" + "icon: " + icon.ToString() + "\n" + "maxLevel: " + this.maxLevel.ToString() + "\n" + "unlockVipLv: " + this.unlockVipLv.ToString() + "\n" + "needScore: " + this.needScore.ToString() + "\n";
        }

    }
}
