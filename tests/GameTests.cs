using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Eel;
using Eel.LocalData;
using Eel.UGUI;
using UnityEngine;
using UnityStandIn;
using WebServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 14 and 19: quitting with the lesson's report, and GameMgr's media.</summary>
    public class GameTests : SceneTest
    {
        /// <summary>
        /// Builds the boot scene and runs three frames so the scene's objects can start before the
        /// GameMgr singleton is read.
        /// </summary>
        private static GameMgr Boot()
        {
            PlayerLoop.BuildScene(Host.BootScene.Build);
            PlayerLoop.Frames(3);
            return SingletonMonoBehaviour<GameMgr>.Instance;
        }

        /// <summary>
        /// Returns a minimal PNG header whose width and height fields are filled in, which is
        /// enough for the decoders under test to read a size. On a little-endian host, Reverse puts
        /// BitConverter's bytes most significant first, so Png(32, 16) writes 00 00 00 20 at offset
        /// 16 and 00 00 00 10 at offset 20.
        /// </summary>
        private static byte[] Png(int width, int height)
        {
            byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
            BitConverter.GetBytes(width).Reverse().ToArray().CopyTo(png, 16);
            BitConverter.GetBytes(height).Reverse().ToArray().CopyTo(png, 20);
            return png;
        }

        [Fact]
        public void QuittingAsksThenPostsTheSignedLessonReportAndQuits()
        {
            using var setting = new WebSetting();
            using var server = new CourseServer(setting.Port);
            Boot();
            SingletonSpawningMonoBehaviour<PvZInitData>.Instance.StudentData = new StudentData { LessonsId = "L7" };

            // Quit must not go through yet. The game shows the confirmation box instead, and only
            // the sure button lets the quit continue.
            Application.Quit();
            Assert.False(PlayerLoop.QuitRequested);
            Assert.Contains("\"确定要退出游戏吗？\"", TextScreen.Show());
            TextScreen.Click("MessageBox(Clone)/btn_sure");
            // The quit is waited for up to 10 seconds because the report post has to go out first.
            Assert.True(PlayerLoop.RunUntil(() => PlayerLoop.QuitRequested, 10f));

            // Exactly one report must reach the server. Its key must decode to 128 bytes and its
            // sign must be 32 uppercase hex digits.
            var form = server.Reports.Single();
            Assert.Equal("course", (string)form["m"]);
            Assert.Equal("postUserGameDataEnd", (string)form["a"]);
            Assert.Equal("L7", (string)form["classLessonId"]);
            Assert.Equal(128, Convert.FromBase64String((string)form["encryptionKey"]).Length);
            Assert.Matches(new Regex("^[0-9A-F]{32}$"), (string)form["sign"]);
        }

        [Fact]
        public void QuittingWithoutLessonDataQuitsAtOnce()
        {
            GameMgr game = Boot();
            game.QuitGame();
            Assert.True(PlayerLoop.QuitRequested);
        }

        [Fact]
        public void PlayMp3PlaysTheWordFiveTimesAtWordVolume()
        {
            GameMgr game = Boot();
            // wordSound works as a percentage: 40 is expected to come out as a volume of 0.4.
            game.wordSound = 40;
            AudioSource source = game.audioSource;
            game.StartCoroutine(game.PlayMp3("file://" + Application.dataPath + "/Res/Voice/apple.mp3"));
            int plays = 0;
            float last = -1f;
            bool playing = false;
            // Counts starts of playback. A rising edge of isPlaying counts as a new play, and so
            // does time going backwards while still playing. The loop ends once five plays have
            // happened and the source has stopped, or after 10 seconds.
            PlayerLoop.RunUntil(() =>
            {
                if (source.isPlaying && (!playing || source.time < last)) plays++;
                playing = source.isPlaying;
                last = source.time;
                return plays >= 5 && !playing;
            }, 10f);
            // A short run afterwards checks that the source stays silent rather than starting a
            // sixth play.
            PlayerLoop.RunFor(0.3f);
            Assert.Equal(5, plays);
            Assert.False(source.isPlaying);
            Assert.Equal(0.4f, source.volume, 3);
        }

        [Fact]
        public void LoadImgCachesTheSpriteByUrl()
        {
            GameMgr game = Boot();
            string file = System.IO.Path.Combine(Directory.CreateTempSubdirectory().FullName, "avatar.png");
            File.WriteAllBytes(file, Png(32, 16));
            Sprite first = null, second = null;
            // The first load completes asynchronously: the callback has not fired when LoadImg
            // returns, so it is waited for in the loop.
            game.LoadImg(file, s => first = s);
            Assert.Null(first);
            Assert.True(PlayerLoop.RunUntil(() => first != null, 10f));
            Assert.Equal(32, first.texture.width);
            // A second load of the same path must hand back the very same Sprite object, and must
            // do so at once.
            game.LoadImg(file, s => second = s);
            Assert.Same(first, second);
        }

        [Fact]
        public void Base64DecodersMakeSpritesAndTellBadInput()
        {
            GameMgr game = Boot();
            string base64 = Convert.ToBase64String(Png(20, 10));
            // Base64StringToTexture accepts a data URL prefix and returns null for empty or
            // non-base64 text. ConvertBase64ToImage takes bare base64 and centres the pivot, so
            // 20x10 gives (10, 5); on bad input it lets the FormatException through.
            Sprite avatar = game.Base64StringToTexture("data:image/png;base64," + base64);
            Assert.Equal(new Rect(0, 0, 20, 10).size, avatar.rect.size);
            Assert.Null(game.Base64StringToTexture(""));
            Assert.Null(game.Base64StringToTexture("not base64!"));
            Assert.Equal(new Vector2(10, 5), game.ConvertBase64ToImage(base64).pivot);
            Assert.Throws<FormatException>(() => game.ConvertBase64ToImage("not base64!"));
        }
    }
}
