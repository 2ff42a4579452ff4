/*
 * Adds GameObject load helpers to AssetMgr. Each helper forwards to the generic Load or LoadAsync.
 * In its callback, it hands the loaded object and path to AutoUnloadAssetBundle.Get, then calls
 * the caller's callback. The variants argument passes through unchanged.
 */
using System;
using UnityEngine;

namespace Eel.AssetBundles
{
    public static class AssetMgrExtensions
    {
        public static void LoadOfGameObject(this AssetMgr obj, string assetPath, Action<string, GameObject> cb, string variants = "")
        {
            obj.Load<GameObject>(assetPath, (path, go) =>
            {
                AutoUnloadAssetBundle.Get(go, path, false);
                cb(path, go);
            }, variants);
        }

        public static void LoadAsyncOfGameObject(this AssetMgr obj, string assetPath, Action<string, GameObject> cb, string variants = "")
        {
            obj.LoadAsync<GameObject>(assetPath, (path, go) =>
            {
                AutoUnloadAssetBundle.Get(go, path, false);
                cb(path, go);
            }, variants);
        }
    }
}
