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
            Assert.Contains("DialogLayer/MessageBox(Clone)/lab_title_text: \"退出游戏\"", screen);
            Assert.Contains("lab_text_text: \"确定要退出游戏吗？\"", screen);
            // The row's two labels ask a question: sure and cancel show, the lone sure2 does not.
            Assert.Contains("btn_sure_text_text: \"确定\"", screen);
            Assert.Contains("btn_cancel_button: [button]", screen);
            Assert.Contains("btn_cancel_text_text: \"取消\"", screen);
            Assert.DoesNotContain("MessageBox(Clone)/btn_sure2_button", screen);

            TextScreen.Execute("click btn_sure_button");
            Assert.Equal(new List<object> { "quit" }, got);
            Assert.False(cancelled);
            Assert.False(SingletonWindow<MessageBox>.Instance.IsOpened);
        }
    }
}
