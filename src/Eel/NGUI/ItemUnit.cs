/*
 * Item cell that caches its num label, Icon sprite and Mask child in Awake and hides the mask at
 * once.
 */
using Eel.NGUI;
using UnityEngine;

namespace Eel.NGUI {
    public class ItemUnit : MonoBehaviour {
        private UILabel lbNum;
        private GameObject mask;
        private UISprite spIcon;

        private void Awake() {
            lbNum = UIUtils.Find<UILabel>(gameObject, "num");
            spIcon = UIUtils.Find<UISprite>(gameObject, "Icon");
            mask = UIUtils.Find(gameObject, "Mask");
            mask.SetActive(false);
        }

        public void Reflesh(int itemId, int num) {
        }

        /// <summary>
        /// Relies on Awake having already cached mask.
        /// </summary>
        public void MaskActive(bool active) {
            mask.SetActive(active);
        }
    }
}
