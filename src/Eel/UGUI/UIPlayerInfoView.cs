/*
 * Binds the UI of a player info panel. Awake takes the root Image, then the Text and the Shadow
 * from the child named Name, keeps any reference already set in the inspector, and then calls
 * AddEvent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    public class UIPlayerInfoView : UIViewBase
    {
        #region 成员变量

        [SerializeField]
        public Image image;

        [SerializeField]
        public Text name_text;

        [SerializeField]
        public Shadow name_shadow;

        #endregion

        #region 初始化

        private void Awake()
        {
            InitUI();

            AddEvent();
        }

        /// <summary>
        /// A lookup runs only for a null field, so inspector assignments are never overwritten.
        /// </summary>
        private void InitUI()
        {
            if (image == null)
            {
                image = transform.GetComponent<Image>();
            }

            if (name_text == null)
            {
                name_text = transform.Find<Text>("Name");
            }

            if (name_shadow == null)
            {
                name_shadow = transform.Find<Shadow>("Name");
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
