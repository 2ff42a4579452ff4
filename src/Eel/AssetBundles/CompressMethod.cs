/*
 * AssetBundle compression choice held in Config.CompressMtd; LZMA is 0, the field's starting
 * value.
 */
namespace Eel.AssetBundles
{
    public enum CompressMethod
    {
        LZMA,
        LZ4,
        NONE,
    }
}
