/*
 * Holds the AssetBundle build settings: output and source directories, passwords, Lua confusion
 * and encryption switches, packing and compression methods, and path lists. Every property setter
 * compares the new value with its backing field and only on a difference assigns it and calls
 * Save, so each real change rewrites the whole settings file at once. Save serializes all
 * [SerializeField] fields to JSON with JsonUtility, encodes the text as UTF-16, passes the bytes
 * to AssetMgr.Encryption with Utility.configFilePsw, and writes them to Utility.configFileName
 * under the streaming assets folder.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Eel.AssetBundles
{
    /// <summary>
    /// AssetBundle配置类
    /// </summary>
    [System.Serializable]
    public class Config
    {
        [SerializeField]
        private string assetBundlesOutputPath = "AssetBundles";
        /// <summary>
        /// AssetBundle打包输出路径
        /// </summary>
        public string AssetBundlesOutputPath
        {
            get { return assetBundlesOutputPath; }
            // String.Equals(string) is ordinal and case-sensitive, so setting identical text
            // writes nothing, while "assetbundles" counts as a change; a null value is stored and
            // saved, after which the next set throws NullReferenceException because Equals is then
            // called on the stored null.
            set
            {
                if (!assetBundlesOutputPath.Equals(value)) {
                    assetBundlesOutputPath = value;
                    // Save runs after the assignment so the file captures the new value; if
                    // writing fails, the in-memory value stays changed while the file keeps the
                    // old one.
                    Save();
                }
            }
        }

        [SerializeField]
        private string assetBundlesBytesPath = "BytesAssetBundles";
        /// <summary>
        /// AssetBundle字节文件输出目录
        /// </summary>
        public string AssetBundlesBytesPath
        {
            get { return assetBundlesBytesPath; }
            set
            {
                if (!assetBundlesBytesPath.Equals(value)) {
                    assetBundlesBytesPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string assetBundlesEncrypPath = "EncrypAssetBundles";
        /// <summary>
        /// AssetBundle加密输出目录
        /// </summary>
        public string AssetBundlesEncrypPath
        {
            get { return assetBundlesEncrypPath; }
            set
            {
                if (!assetBundlesEncrypPath.Equals(value)) {
                    assetBundlesEncrypPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string assetBundlesServerOutputPath = "ServerAssetBundles";
        /// <summary>
        /// AssetBundle打包拷贝到服务器目录
        /// </summary>
        public string AssetBundlesServerOutputPath
        {
            get { return assetBundlesServerOutputPath; }
            set
            {
                if (!assetBundlesServerOutputPath.Equals(value)) {
                    assetBundlesServerOutputPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string encrypSuffix = "e";

        public string EncrypSuffix
        {
            get { return encrypSuffix; }
            set
            {
                if (!encrypSuffix.Equals(value)) {
                    encrypSuffix = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Serialized like every other field, so this value is part of the JSON that Save hands to
        /// AssetMgr.Encryption.
        /// </summary>
        [SerializeField]
        private string password = "<ASSETBUNDLE_PASSWORD>";
        /// <summary>
        /// 加密密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set
            {
                if (!password.Equals(value)) {
                    password = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// The default keeps a trailing slash, while the output directory defaults such as
        /// AssetBundles have none.
        /// </summary>
        [SerializeField]
        private string resPath = "Assets/Res/";
        /// <summary>
        /// 所有资源路径
        /// </summary>
        public string ResPath
        {
            get { return resPath; }
            set
            {
                if (!resPath.Equals(value)) {
                    resPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string serverUrl = "http://127.0.0.1:80";
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string ServerUrl
        {
            get { return serverUrl; }
            set
            {
                if (!serverUrl.Equals(value)) {
                    serverUrl = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// The default is relative and climbs two directory levels with ../../.
        /// </summary>
        [SerializeField]
        private string csvInputPath = "../../Common/Table/Csv";
        /// <summary>
        /// CSV文件输入目录 
        /// </summary>
		public string CsvInputPath
        {
            get { return csvInputPath; }
            set
            {
                if (!csvInputPath.Equals(value)) {
                    csvInputPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string csvOutputPath = "Table";
        /// <summary>
        /// CSV文件输出目录
        /// </summary>
		public string CsvOutputPath
        {
            get { return csvOutputPath; }
            set
            {
                if (!csvOutputPath.Equals(value)) {
                    csvOutputPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string xLuaInputPath = "Assets/Script/Gamelogic/xLua/";
        /// <summary>
        /// Lua源文件输入目录
        /// </summary>
        public string XLuaInputPath
        {
            get { return xLuaInputPath; }
            set
            {
                if (!xLuaInputPath.Equals(value)) {
                    xLuaInputPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string xLuaOutputPath = "xLua";
        /// <summary>
        /// Lua文件输出目录
        /// </summary>
        public string XLuaOutputPath
        {
            get { return xLuaOutputPath; }
            set
            {
                if (!xLuaOutputPath.Equals(value)) {
                    xLuaOutputPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string xLuaPassword = "<XLUA_PASSWORD>";
        /// <summary>
        /// Lua密码
        /// </summary>
		public string XLuaPassword
        {
            get { return xLuaPassword; }
            set
            {
                if (!xLuaPassword.Equals(value)) {
                    xLuaPassword = value;
                    Save();
                }
            }
        }
        
        [SerializeField]
        private bool confusion = true;
        /// <summary>
        /// 是否混淆Lua文件
        /// </summary>
        public bool Confusion
        {
            get { return confusion; }
            // The bool, enum and array setters keep the same rule as the strings: Save is called
            // only when the value actually differs.
            set
            {
                if (!confusion.Equals(value)) {
                    confusion = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private bool encryption = true;
        /// <summary>
        /// 是否加密Lua文件
        /// </summary>
        public bool Encryption
        {
            get { return encryption; }
            set
            {
                if (!encryption.Equals(value)) {
                    encryption = value;
                    Save();
                }
            }
        }


        /// <summary>
        /// No initializer, so a new Config starts at LEAST, the enum's zero value.
        /// </summary>
        [SerializeField]
        private PackingMethod packingMtd;
        public PackingMethod PackingMtd
        {
            get { return packingMtd; }
            set
            {
                if (!packingMtd.Equals(value)) {
                    packingMtd = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// Entries are relative folder names without a leading slash; the setter compares them
        /// case-sensitively.
        /// </summary>
        [SerializeField]
        private string[] mustPackPath =
        {
            "Ui",
            "Table",
            "Sound",
            "xLua",
            "UI/NGUI/Texture",
            "UI/NGUI/Atlas",
            "UI/UGUI/Texture",
            "UI/UGUI/Atlas",
        };
        public string[] MustPackPath
        {
            // Returns the stored array itself, so editing its elements in place changes the config
            // without Save being called.
            get { return mustPackPath; }
            set
            {
                // A different length is a change at once; otherwise each index is compared.
                // Example: stored {"Ui","Table"} against {"Ui","Sound"} has equal length and
                // differs at index 1, so change becomes true and Save runs. An equal-content new
                // array leaves change false, and the field keeps the old array.
                bool change = false;
                // A null value throws NullReferenceException here, and a null element in the
                // stored array throws at Equals.
                if (mustPackPath.Length != value.Length) {
                    change = true;
                } else {
                    // The loop scans every index even after a difference is found; change simply
                    // stays true.
                    for (int i = 0; i < mustPackPath.Length; i++) {
                        if (!mustPackPath[i].Equals(value[i])) {
                            change = true;
                        }
                    }
                }
                if (change) {
                    // Stores the caller's array reference, not a copy, so later edits the caller
                    // makes to that array reach the config without a save.
                    mustPackPath = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private string[] tablePathList = { };
        public string[] TablePathList
        {
            get { return tablePathList; }
            set
            {
                bool change = false;
                if (tablePathList.Length != value.Length) {
                    change = true;
                } else {
                    for (int i = 0; i < tablePathList.Length; i++) {
                        if (!tablePathList[i].Equals(value[i])) {
                            change = true;
                        }
                    }
                }
                if (change) {
                    tablePathList = value;
                    Save();
                }
            }
        }

        /// <summary>
        /// No initializer, so a new Config starts at LZMA, the enum's zero value.
        /// </summary>
        [SerializeField]
        private CompressMethod compressMtd;
        public CompressMethod CompressMtd
        {
            get { return compressMtd; }
            set
            {
                if (!compressMtd.Equals(value)) {
                    compressMtd = value;
                    Save();
                }
            }
        }

        [SerializeField]
        private bool isLoadAllTableAtFirst = true;
        public bool IsLoadAllTableAtFirst
        {
            get { return isLoadAllTableAtFirst; }
            set
            {
                if (!isLoadAllTableAtFirst.Equals(value)) {
                    isLoadAllTableAtFirst = value;
                    Save();
                }
            }
        }

        public Config(bool autoLoad)
        {

        }

        private void Load()
        {

        }

        /// <summary>
        /// Writes the whole object rather than the changed field, so each setter change costs one
        /// full serialize, encrypt and write.
        /// </summary>
        private void Save()
        {
            // JsonUtility includes private fields marked [SerializeField], so every backing field
            // above appears in the JSON.
            string json = JsonUtility.ToJson(this);
            AssetMgr.ABLog("save config");
            // GetBytes adds no byte order mark and uses two bytes per ASCII character, so a
            // 50-character JSON becomes 100 bytes; a reader must decode with the same UTF-16
            // encoding.
            byte[] bytes = Encoding.Unicode.GetBytes(json);
            // The same array is written afterwards, and its full length is passed as the count to
            // process.
            AssetMgr.Encryption(bytes, bytes.Length, Utility.configFilePsw);
            try
            {
                // OpenOrCreate with Write access writes from the start of an existing file but
                // does not truncate it.
                using (Stream stream = new FileStream(string.Format("{0}/{1}", Application.streamingAssetsPath, Utility.configFileName), FileMode.OpenOrCreate, FileAccess.Write))
                {
                    stream.Write(bytes, 0, bytes.Length);
                    // Cuts off leftovers of a longer earlier file: if the old file held 120 bytes
                    // and the new data is 100, the last 20 old bytes would otherwise remain after
                    // the new content.
                    stream.SetLength(bytes.Length);
                    stream.Flush();
                    stream.Close();
                }
            }
            catch (Exception e)
            {
                // Only the message is logged and the exception is swallowed, so a setter's caller
                // never learns the write failed.
                Debug.LogError(e.Message);
            }
        }
    }
}
