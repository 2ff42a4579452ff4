/*
 * Binds the controls of a playback window: a round label, two countdown labels, and return, speed
 * and pause buttons. On Awake, InitUI fills each reference not assigned in the inspector by
 * looking up a fixed child path under this transform. AddEvent then registers click triggers on
 * the three buttons. Each trigger forwards the clicked GameObject to a public callback that the
 * owning code assigns; a click with no callback assigned does nothing.
 */
using UnityEngine;
using System;

namespace Eel.NGUI
{
	///<summary>
	///UIRoundFrameSyncPlaybackWindowView
	///</summary>
	public class UIRoundFrameSyncPlaybackWindowView : UIViewBase
    {
		/// <summary>
		/// References set in the inspector are kept; any left null are found by InitUI under the
		/// lowercase paths rt, rb, lb and t.
		/// </summary>
		[SerializeField]
		public UIWidget rt_uiwidget;
		[SerializeField]
		public UILabel rt_round_uilabel;
		[SerializeField]
		public UILabel rt_countdown_uilabel;
		[SerializeField]
		public UIWidget rb_uiwidget;
		[SerializeField]
		public UISprite rb_returnbtn_uisprite;
		/// <summary>
		/// Each button is four fields: sprite, button color and collider looked up on the button's
		/// path, and a label on its label child.
		/// </summary>
		[SerializeField]
		public UIButtonColor rb_returnbtn_uibuttoncolor;
		[SerializeField]
		public BoxCollider rb_returnbtn_boxcollider;
		[SerializeField]
		public UILabel rb_returnbtn_label_uilabel;
		[SerializeField]
		public UIWidget lb_uiwidget;
		[SerializeField]
		public UISprite lb_speedbtn_uisprite;
		[SerializeField]
		public UIButtonColor lb_speedbtn_uibuttoncolor;
		[SerializeField]
		public BoxCollider lb_speedbtn_boxcollider;
		[SerializeField]
		public UILabel lb_speedbtn_label_uilabel;
		[SerializeField]
		public UISprite lb_pausebtn_uisprite;
		[SerializeField]
		public UIButtonColor lb_pausebtn_uibuttoncolor;
		[SerializeField]
		public BoxCollider lb_pausebtn_boxcollider;
		[SerializeField]
		public UILabel lb_pausebtn_label_uilabel;
		[SerializeField]
		public UIWidget t_uiwidget;
		[SerializeField]
		public UILabel t_countdown_uilabel;

        //Add Button Click Event
        public Action<GameObject> rbReturnbtnClickedCallback;
        /// <summary>
        /// Like the return callback, these two are assigned by the owning code and receive the
        /// clicked GameObject; while null, the click is ignored.
        /// </summary>
        public Action<GameObject> lbSpeedbtnClickedCallback;
        public Action<GameObject> lbPausebtnClickedCallback;

        /// <summary>
        /// InitUI must run before AddEvent, because AddEvent reads the gameObject of the button
        /// color components that InitUI resolves.
        /// </summary>
        void Awake()
        {
            InitUI();
            AddEvent();
        }
        
        /// <summary>
        /// Each lookup runs only when its field is null, so inspector assignments take precedence
        /// over the path search.
        /// </summary>
        private void InitUI()
        {
			if (rt_uiwidget == null)
			{
				rt_uiwidget = UIUtils.Find<UIWidget>(transform, "rt");
			} 
			
			if (rt_round_uilabel == null)
			{
				rt_round_uilabel = UIUtils.Find<UILabel>(transform, "rt/round");
			} 
			
			if (rt_countdown_uilabel == null)
			{
				// The countdown under rt is looked up as lowercase countdown, while the one under
				// t is looked up as Countdown.
				rt_countdown_uilabel = UIUtils.Find<UILabel>(transform, "rt/countdown");
			} 
			
			if (rb_uiwidget == null)
			{
				rb_uiwidget = UIUtils.Find<UIWidget>(transform, "rb");
			} 
			
			if (rb_returnbtn_uisprite == null)
			{
				// Sprite, button color and collider are all looked up on rb/ReturnBtn, so they are
				// expected on one GameObject.
				rb_returnbtn_uisprite = UIUtils.Find<UISprite>(transform, "rb/ReturnBtn");
			} 
			
			if (rb_returnbtn_uibuttoncolor == null)
			{
				rb_returnbtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "rb/ReturnBtn");
			} 
			
			if (rb_returnbtn_boxcollider == null)
			{
				rb_returnbtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "rb/ReturnBtn");
			} 
			
			if (rb_returnbtn_label_uilabel == null)
			{
				rb_returnbtn_label_uilabel = UIUtils.Find<UILabel>(transform, "rb/ReturnBtn/label");
			} 
			
			if (lb_uiwidget == null)
			{
				lb_uiwidget = UIUtils.Find<UIWidget>(transform, "lb");
			} 
			
			if (lb_speedbtn_uisprite == null)
			{
				lb_speedbtn_uisprite = UIUtils.Find<UISprite>(transform, "lb/SpeedBtn");
			} 
			
			if (lb_speedbtn_uibuttoncolor == null)
			{
				lb_speedbtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "lb/SpeedBtn");
			} 
			
			if (lb_speedbtn_boxcollider == null)
			{
				lb_speedbtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "lb/SpeedBtn");
			} 
			
			if (lb_speedbtn_label_uilabel == null)
			{
				lb_speedbtn_label_uilabel = UIUtils.Find<UILabel>(transform, "lb/SpeedBtn/label");
			} 
			
			if (lb_pausebtn_uisprite == null)
			{
				lb_pausebtn_uisprite = UIUtils.Find<UISprite>(transform, "lb/PauseBtn");
			} 
			
			if (lb_pausebtn_uibuttoncolor == null)
			{
				lb_pausebtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "lb/PauseBtn");
			} 
			
			if (lb_pausebtn_boxcollider == null)
			{
				lb_pausebtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "lb/PauseBtn");
			} 
			
			if (lb_pausebtn_label_uilabel == null)
			{
				lb_pausebtn_label_uilabel = UIUtils.Find<UILabel>(transform, "lb/PauseBtn/label");
			} 
			
			if (t_uiwidget == null)
			{
				t_uiwidget = UIUtils.Find<UIWidget>(transform, "t");
			} 
			
			if (t_countdown_uilabel == null)
			{
				t_countdown_uilabel = UIUtils.Find<UILabel>(transform, "t/Countdown");
			} 
        }


        /// <summary>
        /// Add Event
        /// </summary>
        private void AddEvent()
        {
			// Triggers go on the button color's GameObject, which is the same object the collider
			// was found on.
			UIInterfaceScript.AddClickEventTrigger(rb_returnbtn_uibuttoncolor.gameObject, this.OnRbReturnbtnClicked);
			UIInterfaceScript.AddClickEventTrigger(lb_speedbtn_uibuttoncolor.gameObject, this.OnLbSpeedbtnClicked);
			UIInterfaceScript.AddClickEventTrigger(lb_pausebtn_uibuttoncolor.gameObject, this.OnLbPausebtnClicked);
		}
        
        /// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="go"></param>
		private void OnRbReturnbtnClicked(GameObject go)
        {
        	// The callback may still be null if the owner has not assigned it, in which case the
        	// click is ignored.
        	if (rbReturnbtnClickedCallback != null)
			{
				rbReturnbtnClickedCallback(go);
			}
        }
        
		/// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="go"></param>
		private void OnLbSpeedbtnClicked(GameObject go)
        {
        	// Forwards speed button clicks under the same null rule.
        	if (lbSpeedbtnClickedCallback != null)
			{
				lbSpeedbtnClickedCallback(go);
			}
        }
        
		/// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="go"></param>
		private void OnLbPausebtnClicked(GameObject go)
        {
        	// Forwards pause button clicks the same way.
        	if (lbPausebtnClickedCallback != null)
			{
				lbPausebtnClickedCallback(go);
			}
        }
    }
}
