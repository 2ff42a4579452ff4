/*
 * Lists custom macro switches, each tagged with MacrosDesc carrying a Chinese description and a
 * boolean flag. The descriptions group several entries: download method, local debug resources and
 * protocol coder. Each group is marked as a pick-one choice, or for local resources as one or
 * neither.
 */
using UnityEngine;

namespace Eel.Macro
{
    /// <summary>
    /// 自定义宏
    /// </summary>
    public enum CustomMacros
    {
        [MacrosDesc("打包后是否从服务器下载资源", true)]
        DOWNLOADFROMSERVER,
        /// <summary>
        /// Among DOWNLOAD_WITH_WWW, DOWNLOAD_WITH_SINGLE_THREAD and DOWNLOAD_WITH_MULTI_THREAD,
        /// only the WWW entry's flag is true.
        /// </summary>
        [MacrosDesc("[更新下载AssetBundle包](三选一):使用WWW", true)]
        DOWNLOAD_WITH_WWW,
        [MacrosDesc("[更新下载AssetBundle包](三选一):使用单线程", false)]
        DOWNLOAD_WITH_SINGLE_THREAD,
        [MacrosDesc("[更新下载AssetBundle包](三选一):使用多线程", false)]
        DOWNLOAD_WITH_MULTI_THREAD,
        /// <summary>
        /// USE_LOCAL_RESOURCE and USE_LOCAL_ASSETBUNDLE form one group; their flags are true and
        /// false.
        /// </summary>
        [MacrosDesc("[本地调试资源](二选一或两都不选):是否使用本地资源，方便调试资源，打手机包不必去掉，打手机包后自动使用服务器包", true)]
        USE_LOCAL_RESOURCE,
        [MacrosDesc("[本地调试资源](二选一或两都不选):是否使用本地包，打手机包不必去掉，打手机包后自动使用服务器包", false)]
        USE_LOCAL_ASSETBUNDLE,
        [MacrosDesc("是否打印AssetBundle加载的Log", false)]
        ABLOG,
        /// <summary>
        /// Among the three CODER_ entries, only CODER_FORM_LOW_TO_HIGH has its flag set to true.
        /// </summary>
        [MacrosDesc("[协议正反序列化使用编码方式](三选一):从低到高", true)]
        CODER_FORM_LOW_TO_HIGH,
        [MacrosDesc("[协议正反序列化使用编码方式](三选一):从高到低", false)]
        CODER_FORM_HIGH_TO_LOW,
        [MacrosDesc("[协议正反序列化使用编码方式](三选一):游爱", false)]
        CODER_ONLYLOVE,
        [MacrosDesc("是否使用NGUI,否则使用UGUI", false)]
        USE_NGUI,
        [MacrosDesc("是否XLua调试", false)]
        XLUA_DEBUG,
        [MacrosDesc("真机是否打印Log", false)]
        PRINT_LOG,
        [MacrosDesc("菁服", false)]
        JING_SERVER,
        [MacrosDesc("Release", false)]
        RELEASE,
        [MacrosDesc("Reporter", false)]
        REPORTER,
        [MacrosDesc("HOTFIX_ENABLE", false)]
        HOTFIX_ENABLE,
    }
}
