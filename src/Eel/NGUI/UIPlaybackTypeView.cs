/*
 * Binds a clickable playback-type entry: on Awake it fills any null references from its own
 * GameObject and its "label" child, then routes clicks on its UIButtonColor's GameObject to
 * ClickedCallback.
 */
using UnityEngine;
using System;
using DG.Tweening;
namespace Eel.NGUI
{
    public class UIPlaybackTypeView : UIViewBase
    {
        [SerializeField]
        public UISprite uisprite;
        [SerializeField]
        public UIButtonColor uibuttoncolor;
        [SerializeField]
        public BoxCollider boxcollider;
        [SerializeField]
        public UIPlaybackTypeView uiplaybacktypeview;
        [SerializeField]
        public UILabel label_uilabel;
        /// <summary>
        /// While this is null, clicks are ignored; the owner sets it to receive the clicked
        /// GameObject.
        /// </summary>
        public Action<GameObject> ClickedCallback;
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
            if(this.uiplaybacktypeview == null)
            {
                this.uiplaybacktypeview = transform.GetComponent<UIPlaybackTypeView>();
            }
            if(this.label_uilabel == null)
            {
                this.label_uilabel = UIUtils.Find<UILabel>(transform, "label");
            }
        }
        /// <summary>
        /// Registers on the GameObject that holds uibuttoncolor, which InitUI takes from this
        /// object when the Inspector leaves it unset, so this call must follow InitUI.
        /// </summary>
        private void AddEvent()
        {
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
