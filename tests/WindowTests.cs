using System.Collections.Generic;
using Eel;
using Eel.UGUI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 3, 4, 5, 13 and the windows of 14 and 16: the UGUI windows by state.</summary>
    public class WindowTests : SceneTest
    {
        public WindowTests()
        {
            BootScene.Build();
        }

        [Fact]
        public void MessageBoxShowsATipsRowAndItsOkRunsTheHandlerThenCloses()
        {
            WindowManager.Instance.Register(new WindowData("MessageBox", WindowDef.NGuiAnchorType.AnchorCenter, false, false));
            List<object> got = null;
            bool cancelled = false;
            SingletonWindow<MessageBox>.Instance.Open(3007, args => got = args, new List<object> { "quit" }, () => cancelled = true);

            string screen = TextScreen.Show();
            Assert.Contains("DialogLayer/MessageBox(Clone)/lab_title: \"退出游戏\"", screen);
            Assert.Contains("MessageBox(Clone)/lab_text: \"确定要退出游戏吗？\"", screen);
            // The row's two labels ask a question: sure and cancel show, the lone sure2 does not.
            Assert.Contains("MessageBox(Clone)/btn_sure/text: \"确定\"", screen);
            Assert.Contains("MessageBox(Clone)/btn_cancel/text: \"取消\"", screen);
            Assert.DoesNotContain("MessageBox(Clone)/btn_sure2", screen);

            TextScreen.Execute("click MessageBox(Clone)/btn_sure");
            Assert.Equal(new List<object> { "quit" }, got);
            Assert.False(cancelled);
            Assert.False(SingletonWindow<MessageBox>.Instance.IsOpened);
        }
    }
}
