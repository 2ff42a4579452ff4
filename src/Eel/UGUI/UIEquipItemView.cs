/*
 * Binds one equipment-shop item's widgets and forwards its clicks. Awake first fills any icon,
 * name or cost field the prefab left unset, using the children named Icon, Name and Cost. It then
 * passes OnClicked to UIInterfaceScript.AddClickEventTrigger for this object, and OnClicked hands
 * the clicked object on to ClickedCallback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    /// <summary>
    /// One item of the equipment shop: icon, name, cost, and a click.
    /// </summary>
    public class UIEquipItemView : UIViewBase
    {
        #region 成员变量

        [SerializeField]
        public Image icon_image;

        [SerializeField]
        public Text name_text;

        [SerializeField]
        public Text cost_text;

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

        /// <summary>
        /// References set in the prefab are kept; only fields that are still null are looked up by
        /// child name.
        /// </summary>
        private void InitUI()
        {
            if (icon_image == null)
            {
                icon_image = transform.Find<Image>("Icon");
            }

            if (name_text == null)
            {
                name_text = transform.Find<Text>("Name");
            }

            if (cost_text == null)
            {
                cost_text = transform.Find<Text>("Cost");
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
            // A click with no callback assigned does nothing.
            ClickedCallback?.Invoke(go);
        }

        #endregion
    }
}
