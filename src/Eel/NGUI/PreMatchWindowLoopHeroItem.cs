/*
 * Scroll-list item for one hero that keeps the HeroItemData it is given and forwards its clicks to
 * that data's callback, passing the hero id and itself.
 */
using UnityEngine;

namespace Eel.NGUI
{
	public class PreMatchWindowLoopHeroItem : LoopBaseItem
	{
		private UIPreMatchWindowHeroView view;

		private HeroItemData data;

		protected override void OnAwake()
		{
			view = base.gameObject.GetComponent<UIPreMatchWindowHeroView>();
			view.ClickedCallback = OnClickSelect;
		}

		public override void UpdateData(object updateData)
		{
			if (updateData is HeroItemData)
			{
				data = (updateData as HeroItemData);
			}
		}

		public void UpdateData()
		{
		}

		private void OnClickSelect(GameObject go)
		{
			data.cb(data.heroId, this);
		}
	}
}
