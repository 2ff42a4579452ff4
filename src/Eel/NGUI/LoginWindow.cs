/*
 * Login window whose start step fetches the UIInput under AnchorCenter/Account; its activation and
 * update hooks are empty.
 */
using UnityEngine;

namespace Eel.NGUI
{
	public class LoginWindow : SingletonWindow<LoginWindow>
	{
		protected override void OnStart()
		{
			Find("AnchorCenter/Account").GetComponent<UIInput>();
		}

		protected override void OnActive(bool active)
		{
		}

		protected override void OnUpdate()
		{
		}
	}
}
