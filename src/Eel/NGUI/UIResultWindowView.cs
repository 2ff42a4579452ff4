/*
 * Binds a result window's background, win and lost labels and return button to fields, and passes
 * return-button clicks to one callback that other code can assign. Awake runs InitUI, which fills
 * each field that is still null by path lookup under this transform. It then runs AddEvent, which
 * needs the return button's UIButtonColor to register the click trigger.
 */
using UnityEngine;
//--------自动化代码开始--------

namespace Eel.NGUI
{ 
    public class UIResultWindowView : UIViewBase
    {
        /// <summary>
        /// Serialized references set in the Inspector stay as they are; InitUI only fills fields
        /// that are still null. Win and Lost are separate labels, and this class never shows or
        /// hides either one, so the caller must do that.
        /// </summary>
        [SerializeField]
        public UIWidget anchorcenter_uiwidget;
        [SerializeField]
        public UISprite anchorcenter_background_uisprite;
        [SerializeField]
        public BoxCollider anchorcenter_background_boxcollider;
        [SerializeField]
        public UILabel anchorcenter_win_uilabel;
        [SerializeField]
        public UILabel anchorcenter_lost_uilabel;
        [SerializeField]
        public UISprite anchorcenter_btn_return_uisprite;
        [SerializeField]
        public UIButtonColor anchorcenter_btn_return_uibuttoncolor;
        [SerializeField]
        public BoxCollider anchorcenter_btn_return_boxcollider;
        [SerializeField]
        public UILabel anchorcenter_btn_return_lb_start_uilabel;

        /// <summary>
        /// Order matters: AddEvent reads anchorcenter_btn_return_uibuttoncolor.gameObject, so
        /// InitUI must resolve that field first.
        /// </summary>
        void Awake()
        {
            InitUI();
				AddEvent();
        }
		
		private void InitUI()
        {
			
		    if (anchorcenter_uiwidget == null)
            {
		        anchorcenter_uiwidget =  UIUtils.Find<UIWidget>(transform, "AnchorCenter");
            }
            if (anchorcenter_background_uisprite == null)
            {
		        anchorcenter_background_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/Background");
            }
            if (anchorcenter_background_boxcollider == null)
            {
		        anchorcenter_background_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/Background");
            }
            if (anchorcenter_win_uilabel == null)
            {
		        anchorcenter_win_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/Win");
            }
            if (anchorcenter_lost_uilabel == null)
            {
		        anchorcenter_lost_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/Lost");
            }
            if (anchorcenter_btn_return_uisprite == null)
            {
		        anchorcenter_btn_return_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/btn_return");
            }
            if (anchorcenter_btn_return_uibuttoncolor == null)
            {
		        anchorcenter_btn_return_uibuttoncolor =  UIUtils.Find<UIButtonColor>(transform, "AnchorCenter/btn_return");
            }
            if (anchorcenter_btn_return_boxcollider == null)
            {
		        anchorcenter_btn_return_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/btn_return");
            }
            // The button's caption is a child named lb_start under btn_return, so it is looked up
            // with the deeper path rather than a child named label.
            if (anchorcenter_btn_return_lb_start_uilabel == null)
            {
		        anchorcenter_btn_return_lb_start_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/btn_return/lb_start");
            }
            }
        
        private void AddEvent()
        {
				        UIInterfaceScript.AddClickEventTrigger(anchorcenter_btn_return_uibuttoncolor.gameObject, OnAnchorcenterBtnreturnClicked);
				        
        }
        
        /// <summary>
        /// Public hook for the return button; assign a handler that takes the clicked GameObject.
        /// With none assigned, OnAnchorcenterBtnreturnClicked does nothing. Assigning with =
        /// replaces the previous handler.
        /// </summary>
        public System.Action<GameObject> anchorcenterBtnreturnClickedCallback;
        private void OnAnchorcenterBtnreturnClicked(GameObject go)
        {
            if (anchorcenterBtnreturnClickedCallback != null)
            {
                anchorcenterBtnreturnClickedCallback.Invoke(go);
            }
        }
        // 自动生成代码请勿修改

    }
}
//--------自动化代码结束--------
