/*
 * Supplies sprite atlases that Unity requests at runtime: while the component is enabled it
 * answers atlasRequested by loading the atlas named by the tag through AssetMgr and handing the
 * result to Unity's callback.
 */
using Eel;
using Eel.AssetBundles;
using UnityEngine;
using UnityEngine.U2D;

public class AtlasLoader : MonoBehaviour
{
    /// <summary>
    /// A tag such as "Common" becomes "UI/UGUI/Atlas/Common.spriteatlas".
    /// </summary>
    public const string AtlasPath = "UI/UGUI/Atlas/{0}.spriteatlas";
    private void OnEnable()
    {
        SpriteAtlasManager.atlasRequested += RequestAtlas;
    }

    private void OnDisable()
    {
        SpriteAtlasManager.atlasRequested -= RequestAtlas;
    }

    void RequestAtlas(string tag, System.Action<SpriteAtlas> callback)
    {
        AssetMgr.Instance.Load<SpriteAtlas>(string.Format(AtlasPath, tag), (path, spriteAtlas) =>
        {
            callback(spriteAtlas);
        });
    }
}
