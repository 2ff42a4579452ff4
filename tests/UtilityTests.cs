/*
 * Exercises helpers that compute on their own: a seeded random source, formatting of numbers,
 * angles and times, flattening of jagged arrays into int lists, a base-type deep copy, and
 * components driven by frames. PlayerLoop steps frames with fixed time deltas, so angles, frame
 * indices and distances can be checked as exact values.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Eel;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 23: the small parts that compute on their own.</summary>
    public class UtilityTests : SceneTest
    {
        [Fact]
        public void RandomManagerRepeatsItsSequenceForASeed()
        {
            RandomManager.Seed(1);
            Assert.Equal(192616 / 2147483647.0, RandomManager.Rand(), 6);
            RandomManager.Seed(12345);
            int[] first = Enumerable.Range(0, 20).Select(_ => RandomManager.Range(3, 7)).ToArray();
            RandomManager.Seed(12345);
            int[] again = Enumerable.Range(0, 20).Select(_ => RandomManager.Range(3, 7)).ToArray();
            Assert.Equal(first, again);
            Assert.All(first, v => Assert.InRange(v, 3, 6));
        }

        [Fact]
        public void GameUtilsFormatsNumbersAnglesTimesAndPackedArrays()
        {
            Assert.Equal("1,005", GameUtils.NumToString(1005));
            Assert.Equal("12,345,678", GameUtils.NumToString(12345678));
            Assert.Equal("0", GameUtils.NumToString(-3));
            Assert.Equal(1f, GameUtils.sin(90));
            Assert.Equal(-1f, GameUtils.cos(180));
            // 3725 seconds is 1 hour, 2 minutes and 5 seconds, and each part is padded to two
            // digits.
            Assert.Equal(new[] { "01", "02", "05" }, GameUtils.SecondToTime(3725));
            // Bit positions count from 1: 0b100 is 4, whose set bit is the third.
            Assert.True(GameUtils.isBit(0b100, 3));

            int[][] rows = { new[] { 1, 2 }, new[] { 3 } };
            List<int> packed = GameUtils.arr2List(rows);
            // The flat form starts with the row count, then gives each row's length followed by
            // its values: 2, then 2,1,2, then 1,3.
            Assert.Equal(new[] { 2, 2, 1, 2, 1, 3 }, packed);
            Assert.Equal(rows, GameUtils.list2Arr(ref packed));
            // list2Arr takes the list by ref and leaves it null once it has rebuilt the array.
            Assert.Null(packed);
        }

        [Fact]
        public void GameUtilsPacksEmptyAndNullEntriesOfAThreeDimensionalArray()
        {
            int[][][] cubes = { new[] { new[] { 1, 2 } }, new int[0][], null, new[] { new[] { 7 } } };
            int[][][] back = GameUtils.listToArr3(GameUtils.arr3ToList(cubes));
            // The null entry comes back as an empty array, so a round trip is exact only for
            // arrays without nulls.
            Assert.Equal(new[] { new[] { new[] { 1, 2 } }, new int[0][], new int[0][], new[] { new[] { 7 } } }, back);
        }

        public class Shape { public int Id { get; set; } public string Name; }
        public class Square : Shape { public int Side { get; set; } public int Corners; }

        [Fact]
        public void DeepCloneCopiesTheBaseTypesMembersOfADerivedObject()
        {
            // Only Shape's members are copied, both the property and the field, and the result is
            // a plain Shape, not a Square.
            Shape copy = GameUtils.DeepClone<Shape>(new Square { Id = 3, Name = "a", Side = 4, Corners = 4 });
            Assert.Equal(typeof(Shape), copy.GetType());
            Assert.Equal(3, copy.Id);
            Assert.Equal("a", copy.Name);
        }

        [Fact]
        public void RotationSelfTurnsFourHundredDegreesASecondAboutZ()
        {
            var go = new GameObject("spinner");
            go.AddComponent<RotationSelf>();
            PlayerLoop.Frames(10, 0.01f);
            // 10 frames of 0.01 s make 0.1 s, and 400 degrees a second over 0.1 s gives 40
            // degrees.
            Assert.Equal(40f, go.transform.localEulerAngles.z, 2);
        }

        [Fact]
        public void AnimationPlayerStepsFramesAndReportsEachLoop()
        {
            var go = new GameObject("anim");
            // The object stays inactive while it is set up, so the player's startup runs only on
            // activation, after its frames and speed are in place.
            go.SetActive(false);
            var player = go.AddComponent<AnimationPlayer>();
            Sprite[] frames = Enumerable.Range(0, 3).Select(_ => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
            player.anims = new[] { new AnimConfig { type = EAnimType.Idle, frames = frames, repeat = true } };
            player.anim_speed = 10;
            var ends = new List<EAnimType>();
            player.onPlayEnd = t => ends.Add(t);
            go.SetActive(true);

            PlayerLoop.Step(0.1f);
            Assert.Equal(1, player.frame_index);
            Assert.Same(frames[1], go.GetComponent<SpriteRenderer>().sprite);
            // At 10 frames a second, two more 0.1 s steps reach index 3, which wraps to 0 because
            // the clip repeats, and the end of the loop is reported once.
            PlayerLoop.Frames(2, 0.1f);
            Assert.Equal(0, player.frame_index);
            Assert.Equal(new[] { EAnimType.Idle }, ends);
        }

        [Fact]
        public void GaussianBlurHandsItsCallbackAQuarterSizeTexture()
        {
            var cam = new GameObject("Camera", typeof(Camera));
            var blur = cam.AddComponent<GaussianBlurTexture>();
            blur.gaussianBlur = new Material(Shader.Find("Custom/GaussianBlur"));
            PlayerLoop.Step();
            Texture got = null;
            // The request is answered on a later frame, so the callback stays unset until the next
            // step.
            GaussianBlurTexture.GetGaussianBlur(t => got = t);
            Assert.Null(got);
            PlayerLoop.Step();
            Assert.NotNull(got);
            // The texture is a quarter of the screen in each direction: a 1920 by 1080 screen
            // gives 480 by 270.
            Assert.Equal(Screen.width >> 2, got.width);
            Assert.Equal(Screen.height >> 2, got.height);
            GaussianBlurTexture.Clear();
        }
    

        [Fact]
        public void DOSpiralTurnsATransformAwayFromItsStartAndStopsAtItsDuration()
        {
            var go = new GameObject("spiral");
            go.transform.localPosition = new Vector3(1, 2, 3);
            Vector3 start = go.transform.localPosition;
            int completed = 0;
            Tweener tween = go.transform.DOSpiral(1f, speed: 2, frequency: 4);
            tween.onComplete = () => completed++;

            PlayerLoop.Frames(15, 0.02f);
            float early = Vector3.Distance(start, go.transform.localPosition);
            PlayerLoop.Frames(15, 0.02f);
            float later = Vector3.Distance(start, go.transform.localPosition);
            Assert.InRange(early, 0.01f, later);
            Assert.Equal(0, completed);

            // Two turns a second for one second, the radius growing a quarter unit a turn.
            PlayerLoop.Frames(30, 0.02f);
            // 60 frames of 0.02 s make 1.2 s, past the 1 s duration, so the tween has completed
            // once.
            Assert.Equal(1, completed);
            Vector3 end = go.transform.localPosition;
            // Two turns at a quarter unit each leave the end half a unit from the start, with z
            // unchanged.
            Assert.Equal(0.5f, Vector3.Distance(start, end), 3);
            Assert.Equal(start.z, end.z, 3);
            PlayerLoop.Frames(10, 0.02f);
            Assert.Equal(end, go.transform.localPosition);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void ShadersPropertiesListsAShadersTextureProperties()
        {
            var shaders = new GameObject("shaders").AddComponent<ShadersProperties>();
            var props = new ShadersProperties.PropertiesDict();
            props["_MainTex"] = ShadersProperties.ShaderPropertyType.TexEnv;
            props["_Color"] = ShadersProperties.ShaderPropertyType.Color;
            props["_Mask"] = ShadersProperties.ShaderPropertyType.TexEnv;
            shaders.shaderDatas["Custom/Unit"] = props;
            // Only the TexEnv entries come back, in the order they were added, and Instance
            // reaches the component created above.
            Assert.Equal(new[] { "_MainTex", "_Mask" }, SingletonMonoBehaviour<ShadersProperties>.Instance.GetAllTextureProperties("Custom/Unit"));
            Assert.Empty(shaders.GetAllTextureProperties("Custom/None"));
        }
    }
}
