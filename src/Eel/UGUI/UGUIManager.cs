using System;
using Eel.AssetBundles;
using UnityEngine;
using UnityEngine.U2D;

namespace Eel.UGUI
{
    /// <summary>
    /// The UGUI root's scene object: the camera the UI is drawn with.
    /// </summary>
    public class UGUIManager : SingletonMonoBehaviour<UGUIManager>
    {
        public Camera uiCamera_2d;
    }

    public static class UGUIUtil
    {
        /// <summary>
        /// cb gets the named sprite of the atlas at UI/UGUI/Atlas/&lt;atlas&gt;.spriteatlas, or null.
        /// </summary>
        public static void LoadSpriteAtlas(string atlas, string sprite, Action<Sprite> cb)
        {
            AssetMgr.Instance.Load<SpriteAtlas>(string.Format("UI/UGUI/Atlas/{0}.spriteatlas", atlas), (path, spriteAtlas) =>
            {
                cb(spriteAtlas != null ? spriteAtlas.GetSprite(sprite) : null);
            }, "");
        }
    }
}
