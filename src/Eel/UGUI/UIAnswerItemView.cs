using System;
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    /// <summary>
    /// One answer of the question panel: its text, an icon, and a click.
    /// </summary>
    public class UIAnswerItemView : UIViewBase
    {
        #region 成员变量

        [SerializeField]
        public Image icon_image;

        [SerializeField]
        public Text text_text;

        /// <summary>
        /// Called with this item's object when it is clicked.
        /// </summary>
        public Action<GameObject> ClickedCallback;

        #endregion

        #region 初始化

        private void Awake()
        {
            InitUI();

            AddEvent();
        }

        private void InitUI()
        {
            if (icon_image == null)
            {
                icon_image = transform.Find<Image>("Icon");
            }

            if (text_text == null)
            {
                text_text = transform.Find<Text>("Text");
            }
        }

        #endregion

        #region 功能函数

        private void AddEvent()
        {
            UIInterfaceScript.AddClickEventTrigger(gameObject, OnClicked);
        }

        private void OnClicked(GameObject go)
        {
            ClickedCallback?.Invoke(go);
        }

        #endregion
    }
}
