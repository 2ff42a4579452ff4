using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Eel.AssetBundles
{
    /// <summary>
    /// Loads assets by their path under Config.ResPath. This build runs in local-resource mode
    /// (USE_LOCAL_RESOURCE, on by default): assets are read from the project's Assets folder as the
    /// editor does, so there is nothing to download and no bundle to open.
    /// </summary>
    public class AssetMgr : SingletonSpawningMonoBehaviour<AssetMgr>
    {
        private Action<int, int> m_loadAssetProgress;
        private Action<float> m_loadAsyncProgress;

        /// <summary>
        /// Local resources need no version check or update, so both stages complete at once.
        /// </summary>
        public void Init(Action preloaded_completed, Action allLoaded_completed = null, Action allLoaded_error = null,
            Action<string> allLoaded_progress = null, Action<int, int> allLoaded_files = null, Action<string> regularModify_progress = null,
            Action<long> forceModify_progress = null, Action<int, int> loadAsset_progress = null, Action<float> loadAsync_progress = null,
            Action<string, string, string> updateEnd_completed = null)
        {
            m_loadAssetProgress = loadAsset_progress;
            m_loadAsyncProgress = loadAsync_progress;
            preloaded_completed?.Invoke();
            allLoaded_completed?.Invoke();
        }

        /// <summary>
        /// The global config is Utility.config, built from its defaults.
        /// </summary>
        public void LoadGlobalConfig(Action completed)
        {
            ABLog("global config: " + Utility.config.ResPath);
            completed?.Invoke();
        }

        /// <summary>
        /// Loads every table of Config.TablePathList ahead of first use.
        /// </summary>
        public void LoadTableData(Action completed, Action<string> progress, Action<int, int> loadAsset_progress)
        {
            string[] tables = Utility.config.TablePathList ?? new string[0];
            for (int i = 0; i < tables.Length; i++)
            {
                Load<ConfigTable.TableAsset>(tables[i], null, "");
                progress?.Invoke(tables[i]);
                loadAsset_progress?.Invoke(i + 1, tables.Length);
            }
            completed?.Invoke();
        }

        /// <summary>
        /// The Lua source of a chunk, from Config.XLuaInputPath; null when there is none.
        /// </summary>
        public byte[] LoadXLua(string name)
        {
            string path = System.IO.Path.Combine(Application.dataPath, "..", Utility.config.XLuaInputPath, name + ".lua");
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>
        /// cb runs before Load returns: the config tables read their data right after the call.
        /// </summary>
        public void Load<T>(string assetPath, Action<string, T> cb, string variants = "") where T : UnityEngine.Object
        {
            T asset = UnityEditor.AssetDatabase.LoadAssetAtPath<T>(Utility.config.ResPath + assetPath);
            if (asset == null)
            {
                Debug.LogError("AssetMgr.Load - no asset at " + Utility.config.ResPath + assetPath);
            }
            m_loadAssetProgress?.Invoke(1, 1);
            cb?.Invoke(assetPath, asset);
        }

        public void LoadAsync<T>(string assetPath, Action<string, T> cb, string variants = "") where T : UnityEngine.Object
        {
            StartCoroutine(LoadAsyncRoutine(assetPath, cb, variants));
        }

        private IEnumerator LoadAsyncRoutine<T>(string assetPath, Action<string, T> cb, string variants) where T : UnityEngine.Object
        {
            yield return null;
            m_loadAsyncProgress?.Invoke(1f);
            Load(assetPath, cb, variants);
        }

        public void LoadLevel(string name, bool unloadAllLoadedObjects, Action completed, string levelName = null)
        {
            SceneManager.LoadScene(levelName ?? name);
            completed?.Invoke();
        }

        public void LoadLevelAsync(string name, bool unloadAllLoadedObjects, Action completed)
        {
            StartCoroutine(LoadLevelRoutine(name, completed));
        }

        private IEnumerator LoadLevelRoutine(string name, Action completed)
        {
            AsyncOperation op = SceneManager.LoadSceneAsync(name);
            while (!op.isDone)
            {
                m_loadAsyncProgress?.Invoke(op.progress);
                yield return null;
            }
            completed?.Invoke();
        }

        /// <summary>
        /// Local resources open no bundles.
        /// </summary>
        public AssetBundle GetAssetBundle(string name)
        {
            return null;
        }

        /// <summary>
        /// Local resources have no manifest to load.
        /// </summary>
        public void LoadManifest(string key)
        {
            ABLog("no manifest in local-resource mode: " + key);
        }

        public static AssetBundleManifest GetLocalManifest(string key, bool bundle)
        {
            return null;
        }

        /// <summary>
        /// Bundles are not read in local-resource mode: ab is handed on as it is.
        /// </summary>
        public IEnumerator GetDecryptAssetBundleAsync(AssetBundle ab, Action<AssetBundle> completed)
        {
            completed?.Invoke(ab);
            yield break;
        }

        /// <summary>
        /// Nothing hidden is decoded in this build: the bytes are left as they are.
        /// </summary>
        public static void Decryption(byte[] asset, int length, string password)
        {
        }

        /// <summary>
        /// Transforms the first length bytes of asset in place with password.
        /// </summary>
        public static void Encryption(byte[] asset, int length, string password)
        {
            byte[] key = Encoding.UTF8.GetBytes(password);
            for (int i = 0; i < length && key.Length > 0; i++)
            {
                asset[i] = (byte)(asset[i] + key[i % key.Length] + i);
            }
        }

        /// <summary>
        /// No bundle is open in local-resource mode, so there is none to unload.
        /// </summary>
        public void Unload(string assetbundleName, bool unloadAllLoadedObjects = false)
        {
        }

        public void UnloadUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
        }

        public void Release()
        {
        }

        public static string GetAssetBundleOutPutPath()
        {
            return string.Format("{0}/{1}", Utility.config.AssetBundlesOutputPath, Utility.GetPlatformName());
        }

        public static string FormatPath(string path)
        {
            return path.Replace('\\', '/').ToLower();
        }

        public static string GetAssetBundlePathAccordingToTheEncryption(string assetbundleName, bool isEncryption)
        {
            if (isEncryption)
            {
                return string.Format("{0}/{1}/{2}{3}", Utility.config.AssetBundlesEncrypPath, Utility.GetPlatformName(), assetbundleName, Utility.config.EncrypSuffix);
            }
            return string.Format("{0}/{1}", GetAssetBundleOutPutPath(), assetbundleName);
        }

        public static string GetRealAssetPath(string abName, bool isEncryption)
        {
            return string.Format("{0}/{1}", Application.streamingAssetsPath, GetAssetBundlePathAccordingToTheEncryption(abName, isEncryption));
        }

        public static string GetManifestFileName()
        {
            return Utility.GetPlatformName();
        }

        /// <summary>
        /// Asset log; callable from the download threads.
        /// </summary>
        public static void ABLog(string msg)
        {
            Debug.Log("[AB] " + msg);
        }
    }

    /// <summary>
    /// Ties the bundle of an asset to an object's life: destroying the object unloads the bundle.
    /// </summary>
    public class AutoUnloadAssetBundle : MonoBehaviour
    {
        public string assetPath;
        public bool unloadAllLoadedObjects;

        public static AutoUnloadAssetBundle Get(GameObject go, string assetPath, bool unloadAllLoadedObjects)
        {
            AutoUnloadAssetBundle auto = go.GetComponent<AutoUnloadAssetBundle>();
            if (auto == null)
            {
                auto = go.AddComponent<AutoUnloadAssetBundle>();
            }
            auto.assetPath = assetPath;
            auto.unloadAllLoadedObjects = unloadAllLoadedObjects;
            return auto;
        }

        private void OnDestroy()
        {
            AssetMgr.Instance.Unload(AssetMgr.FormatPath(assetPath), unloadAllLoadedObjects);
        }
    }
}
