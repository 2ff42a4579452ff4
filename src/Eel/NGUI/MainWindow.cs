/*
 * Main singleton window; its hooks are empty and OnDestroy only defers to the base class.
 */
using UnityEngine;

namespace Eel.NGUI
{
	public class MainWindow : SingletonWindow<MainWindow>
	{
		protected override void OnStart()
		{
		}

		protected override void OnActive(bool active)
		{
		}

		protected override void OnUpdate()
		{
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}
}
