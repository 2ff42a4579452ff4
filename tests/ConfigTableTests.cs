/*
 * Checks the config tables the scene fixture has loaded: lookups by key, null for unknown keys,
 * filtered key lists and language text. The save test points PlayerLoop.ProjectPath at a temporary
 * project and restores it in finally.
 */
using System.IO;
using System.Text;
using ConfigTable;
using Eel.AssetBundles;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 2: config tables load from Assets/Res through AssetMgr and TableAsset.</summary>
    public class ConfigTableTests : SceneTest
    {
        [Fact]
        public void TablesAnswerByKeyAndNullForAnUnknownOne()
        {
            Assert.Equal("Dialog", UIRefMgr.Get("MessageBox").layerType);
            // An unknown key gives null rather than an exception.
            Assert.Null(UIRefMgr.Get("NoSuchWindow"));
            Assert.Contains("PreMatchWindow", GameStateRefMgr.Get("Eel.LoginState").uis);
            Assert.Equal(new[] { "确定", "取消" }, TipsRefMgr.Get(3007).button);
            Assert.Contains(3003, TipsRefMgr.GetKeys(id => id > 3000));
        }

        [Fact]
        public void GetLanguageAnswersInTheConstantTablesLanguage()
        {
            Assert.Equal("simplifiedChinese", ConstantRefMgr.Get().language);
            Assert.Equal("确定", LanguageRefMgr.GetLanguage("ok"));
            // A missing language key gives an empty string, not null or the key itself.
            Assert.Equal("", LanguageRefMgr.GetLanguage("no-such-key"));
        }

        [Fact]
        public void ConfigSavesItselfToStreamingAssetsNotAsPlainText()
        {
            string project = PlayerLoop.ProjectPath;
            string temp = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(temp, "Assets", "StreamingAssets"));
            PlayerLoop.ProjectPath = temp;
            try
            {
                // The test reads the configure file on the next line, so this setter alone must
                // have written it by then.
                Utility.config.IsLoadAllTableAtFirst = !Utility.config.IsLoadAllTableAtFirst;
                byte[] saved = File.ReadAllBytes(Path.Combine(temp, "Assets", "StreamingAssets", "configure"));
                string json = JsonUtility.ToJson(Utility.config);
                // The saved file must be exactly the JSON's UTF-16 length, yet it must not contain
                // a field name as readable text.
                Assert.Equal(Encoding.Unicode.GetByteCount(json), saved.Length);
                Assert.DoesNotContain("csvOutputPath", Encoding.Unicode.GetString(saved));
                // Flipping the flag back restores the setting, which is saved again into the
                // temporary folder before that folder is deleted.
                Utility.config.IsLoadAllTableAtFirst = !Utility.config.IsLoadAllTableAtFirst;
            }
            finally
            {
                PlayerLoop.ProjectPath = project;
                Directory.Delete(temp, true);
            }
        }
    }
}
