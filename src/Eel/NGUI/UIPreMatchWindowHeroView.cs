/*
 * Binds a pre-match hero entry. On Awake it fills null references to its own sprite, UIButtonColor
 * and collider, plus the "icon", "name" and "level" children, then forwards clicks on the
 * UIButtonColor's GameObject to ClickedCallback.
 */
using UnityEngine;
using System;
using DG.Tweening;
namespace Eel.NGUI
{
    public class UIPreMatchWindowHeroView : UIViewBase
    {
        [SerializeField]
        public UISprite uisprite;
        [SerializeField]
        public UIButtonColor uibuttoncolor;
        [SerializeField]
        public BoxCollider boxcollider;
        [SerializeField]
        public UISprite icon_uisprite;
        [SerializeField]
        public UILabel name_uilabel;
        [SerializeField]
        public UILabel level_uilabel;
        /// <summary>
        /// Single listener slot: while it is null, clicks are ignored, and assigning with =
        /// replaces any earlier listener.
        /// </summary>
        public Action<GameObject> ClickedCallback;
        /// <summary>
        /// InitUI runs first so that AddEvent can read a uibuttoncolor taken from this object when
        /// the Inspector left it unset.
        /// </summary>
        private void Awake()
        {
            InitUI();
            AddEvent();
        }
        private void InitUI()
        {
            if(this.uisprite == null)
            {
                this.uisprite = transform.GetComponent<UISprite>();
            }
            if(this.uibuttoncolor == null)
            {
                this.uibuttoncolor = transform.GetComponent<UIButtonColor>();
            }
            if(this.boxcollider == null)
            {
                this.boxcollider = transform.GetComponent<BoxCollider>();
            }
            if(this.icon_uisprite == null)
            {
                this.icon_uisprite = UIUtils.Find<UISprite>(transform, "icon");
            }
            if(this.name_uilabel == null)
            {
                this.name_uilabel = UIUtils.Find<UILabel>(transform, "name");
            }
            if(this.level_uilabel == null)
            {
                this.level_uilabel = UIUtils.Find<UILabel>(transform, "level");
            }
        }
        private void AddEvent()
        {
            // Needs uibuttoncolor from the Inspector or from this object; if neither supplies one,
            // reading gameObject throws and no click is hooked.
            UIInterfaceScript.AddClickEventTrigger(this.uibuttoncolor.gameObject, OnClicked);
        }
        private void OnClicked(GameObject go)
        {
            if (this.ClickedCallback != null)
            {
                this.ClickedCallback(go);
            }
        }
    }
}
