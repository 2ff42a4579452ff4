/*
 * Binds the UI pieces of a plant item entry to fields. Awake fills any reference left unset in the
 * inspector with the root's own Image, UIPlantItemView and BasicUnityStrategy components and with
 * the children named Icon, Text, Lock and Cost, then calls AddEvent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    public class UIPlantItemView : UIViewBase
    {
        #region 成员变量

        [SerializeField]
        public Image image;

        [SerializeField]
        public UIPlantItemView uiplantitemview;

        [SerializeField]
        public BasicUnityStrategy basicunitystrategy;

        [SerializeField]
        public Image icon_image;

        [SerializeField]
        public Text text_text;

        [SerializeField]
        public Shadow text_shadow;

        [SerializeField]
        public Image lock_image;

        [SerializeField]
        public Text cost_text;

        [SerializeField]
        public Shadow cost_shadow;

        #endregion

        #region 初始化

        private void Awake()
        {
            // InitUI runs first so that AddEvent can rely on the references being set.
            InitUI();

            AddEvent();
        }

        private void InitUI()
        {
            // Each lookup runs only when the field is null, so references wired in the inspector
            // take priority over the lookups by component or by child name.
            if (image == null)
            {
                image = transform.GetComponent<Image>();
            }

            if (uiplantitemview == null)
            {
                // When only one UIPlantItemView sits on the object, GetComponent returns this very
                // component.
                uiplantitemview = transform.GetComponent<UIPlantItemView>();
            }

            if (basicunitystrategy == null)
            {
                basicunitystrategy = transform.GetComponent<BasicUnityStrategy>();
            }

            if (icon_image == null)
            {
                icon_image = transform.Find<Image>("Icon");
            }

            if (text_text == null)
            {
                text_text = transform.Find<Text>("Text");
            }

            if (text_shadow == null)
            {
                // The Text and the Shadow both come from the child named Text, so that one child
                // must carry both components; Cost follows the same pattern.
                text_shadow = transform.Find<Shadow>("Text");
            }

            if (lock_image == null)
            {
                lock_image = transform.Find<Image>("Lock");
            }

            if (cost_text == null)
            {
                cost_text = transform.Find<Text>("Cost");
            }

            if (cost_shadow == null)
            {
                cost_shadow = transform.Find<Shadow>("Cost");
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
