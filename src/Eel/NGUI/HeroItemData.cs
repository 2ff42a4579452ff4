/*
 * Holds one hero id and the callback a hero list item calls when clicked.
 */
using System;
using UnityEngine;

namespace Eel.NGUI
{
	public class HeroItemData
	{
		public int heroId;

		public Action<int, PreMatchWindowLoopHeroItem> cb;

		public PreMatchWindow preMatchWindow;
	}
}
