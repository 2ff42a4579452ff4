/*
 * Singleton window for the main frame's top bar; its start, activation and update hooks do
 * nothing.
 */
using com.lormenia.game.protobuf.data;

namespace Eel.NGUI
{
	public class MainFrameTopWindow : SingletonWindow<MainFrameTopWindow>
	{
		protected override void OnActive(bool active)
		{
		}

		protected override void OnStart()
		{
		}

		protected override void OnUpdate()
		{
		}
	}
}
