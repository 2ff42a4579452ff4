/*
 * Constants for locating UI windows: a class-name prefix, depth and layer bases, a layer enum with
 * each layer's node path, an anchor enum, a dictionary from layer to path, and format strings for
 * window prefabs, class names and Lua scripts.
 */
using System.Collections.Generic;

public static class WindowDef
{
    public const string UIClassNamePrefix = "UGUI";

    public const int DepthOffset = 100; //UI深度基数

    public const int LayerOffset = -100; //UI层级基数，越大层级越高，说明越靠近相机

    public enum LayerType
    {
        UI3D,
        UI3D2,
        UI3D3,
        UI3D4,
        UI3D5,
        UIScene,
        Transition,
        UIBase,
        UIBase2,
        UIBase3,
        UIBase4,
        UIBase5,
        UIPop,
        Reward,
        Story,
        Tips,
        Dialog,
        Guide,
        FloatAlert,
        Loading
    }
    /// <summary>
    /// Layer nodes: the five UI3D layers sit under "3D/AnchorCenter" and all other layers under
    /// "2D/AnchorCenter".
    /// </summary>
    public const string LayerUI3D = "3D/AnchorCenter/UI3DLayer";
    public const string LayerUI3D2 = "3D/AnchorCenter/UI3D2Layer";
    public const string LayerUI3D3 = "3D/AnchorCenter/UI3D3Layer";
    public const string LayerUI3D4 = "3D/AnchorCenter/UI3D4Layer";
    public const string LayerUI3D5 = "3D/AnchorCenter/UI3D5Layer";
    public const string LayerUIScene = "2D/AnchorCenter/UISceneLayer";
    public const string LayerTransition = "2D/AnchorCenter/TransitionLayer";
    public const string LayerUIBase = "2D/AnchorCenter/UIBaseLayer";
    public const string LayerUIBase2 = "2D/AnchorCenter/UIBase2Layer";
    public const string LayerUIBase3 = "2D/AnchorCenter/UIBase3Layer";
    public const string LayerUIBase4 = "2D/AnchorCenter/UIBase4Layer";
    public const string LayerUIBase5 = "2D/AnchorCenter/UIBase5Layer";
    public const string LayerUIPop = "2D/AnchorCenter/UIPopLayer";
    public const string LayerReward = "2D/AnchorCenter/RewardLayer";
    public const string LayerStory = "2D/AnchorCenter/StoryLayer";
    public const string LayerTips = "2D/AnchorCenter/TipsLayer";
    public const string LayerDialog = "2D/AnchorCenter/DialogLayer";
    public const string LayerGuide = "2D/AnchorCenter/GuideLayer";
    public const string LayerFloatAlert = "2D/AnchorCenter/FloatAlertLayer";
    public const string LayerLoading = "2D/AnchorCenter/LoadingLayer";

    /// <summary>
    /// Anchor names; only AnchorCenter appears in the layer paths above.
    /// </summary>
    public enum NGuiAnchorType
    {
        AnchorCenter,
        AnchorTop,
        AnchorBottom,
        AnchorLeft,
        AnchorRight,
        AnchorLeftTop,
        AnchorLeftBottom,
        AnchorRightBottom,
        AnchorRightTop
    }
    /// <summary>
    /// Filled by the static constructor with one path for each of the 20 LayerType values.
    /// </summary>
    public static Dictionary<LayerType, string> uGuiLayerPathDict;

    /// <summary>
    /// Reading the const strings does not run this constructor, because constants are inlined at
    /// compile time; the first read of uGuiLayerPathDict does. Each Add must use a new key, since a
    /// duplicate throws ArgumentException during type initialization and leaves WindowDef unusable.
    /// </summary>
    static WindowDef()
    {
        var layerDict = new Dictionary<LayerType, string>();
        layerDict.Add(LayerType.UI3D, LayerUI3D);
        layerDict.Add(LayerType.UI3D2, LayerUI3D2);
        layerDict.Add(LayerType.UI3D3, LayerUI3D3);
        layerDict.Add(LayerType.UI3D4, LayerUI3D4);
        layerDict.Add(LayerType.UI3D5, LayerUI3D5);
        layerDict.Add(LayerType.UIScene, LayerUIScene);
        layerDict.Add(LayerType.Transition, LayerTransition);
        layerDict.Add(LayerType.UIBase, LayerUIBase);
        layerDict.Add(LayerType.UIBase2, LayerUIBase2);
        layerDict.Add(LayerType.UIBase3, LayerUIBase3);
        layerDict.Add(LayerType.UIBase4, LayerUIBase4);
        layerDict.Add(LayerType.UIBase5, LayerUIBase5);
        layerDict.Add(LayerType.UIPop, LayerUIPop);
        layerDict.Add(LayerType.Reward, LayerReward);
        layerDict.Add(LayerType.Story, LayerStory);
        layerDict.Add(LayerType.Tips, LayerTips);
        layerDict.Add(LayerType.Dialog, LayerDialog);
        layerDict.Add(LayerType.Guide, LayerGuide);
        layerDict.Add(LayerType.FloatAlert, LayerFloatAlert);
        layerDict.Add(LayerType.Loading, LayerLoading);
        // Assigned only after every entry is added, so readers never see a half-filled map.
        uGuiLayerPathDict = layerDict;
    }

    /// <summary>
    /// Always false, so callers follow their UGUI path.
    /// </summary>
    public static bool IsUseNGUI()
    {
        return false;
    }
    /// <summary>
    /// Formatted with "UGUI" and "MainWindow" this gives "UI/UGUI/Windows/MainWindow.prefab".
    /// </summary>
    public const string WindowPath = "UI/{0}/Windows/{1}.prefab";
    /// <summary>
    /// Formatted with "UGUI" and "MainWindow" this gives "Eel.UGUI.MainWindow".
    /// </summary>
    public const string UIClassName = "Eel.{0}.{1}";
    /// <summary>
    /// Formatted with "UGUI" and "MainWindow" this gives "Windows/UGUI/MainWindow".
    /// </summary>
    public const string XLuaPath = "Windows/{0}/{1}";
}
