/*
 * Binds the controls of a playback window: pause and speed buttons under LB, a countdown label
 * under T and a return button under RB. Awake fills each reference left unassigned in the
 * inspector from fixed uppercase child paths, then registers click triggers on the three buttons.
 * Each trigger passes the clicked GameObject to a public callback set by the owning code; a click
 * with no callback set does nothing.
 */
using UnityEngine;
using System;

namespace Eel.NGUI
{
	///<summary>
	///UIRtsFrameSyncPlaybackWindowView
	///</summary>
	public class UIRtsFrameSyncPlaybackWindowView : UIViewBase
    {
		/// <summary>
		/// Points to a component of this same type, filled by GetComponent on this transform, which
		/// returns the first such component on this GameObject.
		/// </summary>
		[SerializeField]
		public UIRtsFrameSyncPlaybackWindowView uirtsframesyncplaybackwindowview;
		/// <summary>
		/// Each button is four fields: sprite, button color and collider on the button's path, and
		/// a label on its label child.
		/// </summary>
		[SerializeField]
		public UIWidget lb_uiwidget;
		[SerializeField]
		public UISprite lb_pausebtn_uisprite;
		[SerializeField]
		public UIButtonColor lb_pausebtn_uibuttoncolor;
		[SerializeField]
		public BoxCollider lb_pausebtn_boxcollider;
		[SerializeField]
		public UILabel lb_pausebtn_label_uilabel;
		[SerializeField]
		public UISprite lb_speedbtn_uisprite;
		[SerializeField]
		public UIButtonColor lb_speedbtn_uibuttoncolor;
		[SerializeField]
		public BoxCollider lb_speedbtn_boxcollider;
		[SerializeField]
		public UILabel lb_speedbtn_label_uilabel;
		[SerializeField]
		public UIWidget t_uiwidget;
		[SerializeField]
		public UILabel t_countdown_uilabel;
		[SerializeField]
		public UIWidget rb_uiwidget;
		[SerializeField]
		public UISprite rb_returnbtn_uisprite;
		[SerializeField]
		public UIButtonColor rb_returnbtn_uibuttoncolor;
		[SerializeField]
		public BoxCollider rb_returnbtn_boxcollider;
		[SerializeField]
		public UILabel rb_returnbtn_label_uilabel;

        //Add Button Click Event
        public Action<GameObject> lbPausebtnClickedCallback;
        /// <summary>
        /// These callbacks are assigned by the owning code, and each is checked for null before it
        /// is invoked.
        /// </summary>
        public Action<GameObject> lbSpeedbtnClickedCallback;
        public Action<GameObject> rbReturnbtnClickedCallback;

        /// <summary>
        /// InitUI runs before AddEvent, which reads the gameObject of the button color components
        /// that InitUI resolves.
        /// </summary>
        void Awake()
        {
            InitUI();
            AddEvent();
        }
        
        /// <summary>
        /// Each lookup happens only when its field is null, so inspector assignments take
        /// precedence.
        /// </summary>
        private void InitUI()
        {
			if (uirtsframesyncplaybackwindowview == null)
			{
				uirtsframesyncplaybackwindowview = transform.GetComponent<UIRtsFrameSyncPlaybackWindowView>();
			} 
			
			if (lb_uiwidget == null)
			{
				lb_uiwidget = UIUtils.Find<UIWidget>(transform, "LB");
			} 
			
			if (lb_pausebtn_uisprite == null)
			{
				// Sprite, button color and collider are all looked up on LB/PauseBtn, so they must
				// share that one GameObject.
				lb_pausebtn_uisprite = UIUtils.Find<UISprite>(transform, "LB/PauseBtn");
			} 
			
			if (lb_pausebtn_uibuttoncolor == null)
			{
				lb_pausebtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "LB/PauseBtn");
			} 
			
			if (lb_pausebtn_boxcollider == null)
			{
				lb_pausebtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "LB/PauseBtn");
			} 
			
			if (lb_pausebtn_label_uilabel == null)
			{
				lb_pausebtn_label_uilabel = UIUtils.Find<UILabel>(transform, "LB/PauseBtn/label");
			} 
			
			if (lb_speedbtn_uisprite == null)
			{
				lb_speedbtn_uisprite = UIUtils.Find<UISprite>(transform, "LB/SpeedBtn");
			} 
			
			if (lb_speedbtn_uibuttoncolor == null)
			{
				lb_speedbtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "LB/SpeedBtn");
			} 
			
			if (lb_speedbtn_boxcollider == null)
			{
				lb_speedbtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "LB/SpeedBtn");
			} 
			
			if (lb_speedbtn_label_uilabel == null)
			{
				lb_speedbtn_label_uilabel = UIUtils.Find<UILabel>(transform, "LB/SpeedBtn/label");
			} 
			
			if (t_uiwidget == null)
			{
				t_uiwidget = UIUtils.Find<UIWidget>(transform, "T");
			} 
			
			if (t_countdown_uilabel == null)
			{
				t_countdown_uilabel = UIUtils.Find<UILabel>(transform, "T/Countdown");
			} 
			
			if (rb_uiwidget == null)
			{
				rb_uiwidget = UIUtils.Find<UIWidget>(transform, "RB");
			} 
			
			if (rb_returnbtn_uisprite == null)
			{
				rb_returnbtn_uisprite = UIUtils.Find<UISprite>(transform, "RB/ReturnBtn");
			} 
			
			if (rb_returnbtn_uibuttoncolor == null)
			{
				rb_returnbtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "RB/ReturnBtn");
			} 
			
			if (rb_returnbtn_boxcollider == null)
			{
				rb_returnbtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "RB/ReturnBtn");
			} 
			
			if (rb_returnbtn_label_uilabel == null)
			{
				rb_returnbtn_label_uilabel = UIUtils.Find<UILabel>(transform, "RB/ReturnBtn/label");
			} 
        }


        /// <summary>
        /// Add Event
        /// </summary>
        private void AddEvent()
        {
			// Triggers are registered in the order pause, speed, return, each on the button
			// color's GameObject.
			UIInterfaceScript.AddClickEventTrigger(lb_pausebtn_uibuttoncolor.gameObject, this.OnLbPausebtnClicked);
			UIInterfaceScript.AddClickEventTrigger(lb_speedbtn_uibuttoncolor.gameObject, this.OnLbSpeedbtnClicked);
			UIInterfaceScript.AddClickEventTrigger(rb_returnbtn_uibuttoncolor.gameObject, this.OnRbReturnbtnClicked);
		}
        
        /// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="go"></param>
		private void OnLbPausebtnClicked(GameObject go)
        {
        	// Pause clicks are forwarded only if a callback is set.
        	if (lbPausebtnClickedCallback != null)
			{
				lbPausebtnClickedCallback(go);
			}
        }
        
		/// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="go"></param>
		private void OnLbSpeedbtnClicked(GameObject go)
        {
        	// Speed clicks follow the same rule.
        	if (lbSpeedbtnClickedCallback != null)
			{
				lbSpeedbtnClickedCallback(go);
			}
        }
        
		/// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="go"></param>
		private void OnRbReturnbtnClicked(GameObject go)
        {
        	// Return clicks follow the same rule.
        	if (rbReturnbtnClickedCallback != null)
			{
				rbReturnbtnClickedCallback(go);
			}
        }
    }
}
