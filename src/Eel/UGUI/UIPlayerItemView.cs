/*
 * Binds the UI of a player list entry. Awake fills each unset field with the root's Image, Mask or
 * UIPlayerItemView, or with the children named Icon, Name, VIP and Score, then calls AddEvent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    public class UIPlayerItemView : UIViewBase
    {
        #region 成员变量

        [SerializeField]
        public Image image;

        [SerializeField]
        public Mask mask;

        [SerializeField]
        public UIPlayerItemView uiplayeritemview;

        [SerializeField]
        public Image icon_image;

        [SerializeField]
        public Text name_text;

        [SerializeField]
        public Text vip_text;

        [SerializeField]
        public Text score_text;

        #endregion

        #region 初始化

        private void Awake()
        {
            // InitUI comes before AddEvent so that the fields are set by the time AddEvent runs.
            InitUI();

            AddEvent();
        }

        private void InitUI()
        {
            if (image == null)
            {
                image = transform.GetComponent<Image>();
            }

            // The Mask sits on the root beside the Image, so it clips children such as Icon to the
            // shape of that Image.
            if (mask == null)
            {
                mask = transform.GetComponent<Mask>();
            }

            if (uiplayeritemview == null)
            {
                // When only one UIPlayerItemView is on the object, this lookup yields the
                // component itself.
                uiplayeritemview = transform.GetComponent<UIPlayerItemView>();
            }

            if (icon_image == null)
            {
                icon_image = transform.Find<Image>("Icon");
            }

            if (name_text == null)
            {
                name_text = transform.Find<Text>("Name");
            }

            if (vip_text == null)
            {
                vip_text = transform.Find<Text>("VIP");
            }

            if (score_text == null)
            {
                score_text = transform.Find<Text>("Score");
            }
        }

        #endregion

        #region 功能函数

        private void AddEvent()
        {
        }

        #endregion
    }
}
