/*
 * Packing strategy held in Config.PackingMtd; LEAST is 0, the field's starting value.
 */
namespace Eel.AssetBundles
{
    public enum PackingMethod
    {
        LEAST,
        MOST,
    }
}
