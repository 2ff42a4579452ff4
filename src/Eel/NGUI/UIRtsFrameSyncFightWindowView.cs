/*
 * Binds the controls of a fight window: a joystick under LB, a countdown label under RT and a
 * fight button under RB. Awake fills every reference left unassigned in the inspector from fixed
 * uppercase child paths. It then registers a click trigger on the fight button, which forwards to
 * rbFightbtnClickedCallback when the owner has set it.
 */
using UnityEngine;
using System;

namespace Eel.NGUI
{
	///<summary>
	///UIRtsFrameSyncFightWindowView
	///</summary>
	public class UIRtsFrameSyncFightWindowView : UIViewBase
    {
		/// <summary>
		/// Refers to a component of this same type; InitUI fills it with GetComponent on this
		/// transform, which returns the first such component on this GameObject.
		/// </summary>
		[SerializeField]
		public UIRtsFrameSyncFightWindowView uirtsframesyncfightwindowview;
		[SerializeField]
		public UIWidget lb_uiwidget;
		[SerializeField]
		public UIWidget lb_joystick_uiwidget;
		/// <summary>
		/// The JoyStick component shares the LB/Joystick object with the widget above.
		/// </summary>
		[SerializeField]
		public JoyStick lb_joystick_joystick;
		[SerializeField]
		public UISprite lb_joystick_thumb_uisprite;
		[SerializeField]
		public UISprite lb_joystick_bg_uisprite;
		/// <summary>
		/// This collider is the one on LB/Joystick/Bg, not on the Joystick root.
		/// </summary>
		[SerializeField]
		public BoxCollider lb_joystick_bg_boxcollider;
		[SerializeField]
		public UISprite lb_joystick_arrow_sprite_uisprite;
		[SerializeField]
		public UIWidget rt_uiwidget;
		[SerializeField]
		public UILabel rt_countdown_uilabel;
		[SerializeField]
		public UIWidget rb_uiwidget;
		[SerializeField]
		public UISprite rb_fightbtn_uisprite;
		[SerializeField]
		public UIButtonColor rb_fightbtn_uibuttoncolor;
		[SerializeField]
		public BoxCollider rb_fightbtn_boxcollider;
		[SerializeField]
		public UILabel rb_fightbtn_label_uilabel;

        //Add Button Click Event
        public Action<GameObject> rbFightbtnClickedCallback;

        /// <summary>
        /// InitUI must come first, since AddEvent reads the fight button's GameObject from the
        /// component that InitUI resolves.
        /// </summary>
        void Awake()
        {
            InitUI();
            AddEvent();
        }
        
        /// <summary>
        /// Each lookup runs only when its field is null, so inspector assignments win.
        /// </summary>
        private void InitUI()
        {
			if (uirtsframesyncfightwindowview == null)
			{
				uirtsframesyncfightwindowview = transform.GetComponent<UIRtsFrameSyncFightWindowView>();
			} 
			
			if (lb_uiwidget == null)
			{
				lb_uiwidget = UIUtils.Find<UIWidget>(transform, "LB");
			} 
			
			if (lb_joystick_uiwidget == null)
			{
				lb_joystick_uiwidget = UIUtils.Find<UIWidget>(transform, "LB/Joystick");
			} 
			
			if (lb_joystick_joystick == null)
			{
				lb_joystick_joystick = UIUtils.Find<JoyStick>(transform, "LB/Joystick");
			} 
			
			if (lb_joystick_thumb_uisprite == null)
			{
				lb_joystick_thumb_uisprite = UIUtils.Find<UISprite>(transform, "LB/Joystick/Thumb");
			} 
			
			if (lb_joystick_bg_uisprite == null)
			{
				lb_joystick_bg_uisprite = UIUtils.Find<UISprite>(transform, "LB/Joystick/Bg");
			} 
			
			if (lb_joystick_bg_boxcollider == null)
			{
				lb_joystick_bg_boxcollider = UIUtils.Find<BoxCollider>(transform, "LB/Joystick/Bg");
			} 
			
			if (lb_joystick_arrow_sprite_uisprite == null)
			{
				// The arrow sprite sits one level deeper, on the Sprite child of Arrow.
				lb_joystick_arrow_sprite_uisprite = UIUtils.Find<UISprite>(transform, "LB/Joystick/Arrow/Sprite");
			} 
			
			if (rt_uiwidget == null)
			{
				rt_uiwidget = UIUtils.Find<UIWidget>(transform, "RT");
			} 
			
			if (rt_countdown_uilabel == null)
			{
				rt_countdown_uilabel = UIUtils.Find<UILabel>(transform, "RT/Countdown");
			} 
			
			if (rb_uiwidget == null)
			{
				rb_uiwidget = UIUtils.Find<UIWidget>(transform, "RB");
			} 
			
			if (rb_fightbtn_uisprite == null)
			{
				rb_fightbtn_uisprite = UIUtils.Find<UISprite>(transform, "RB/FightBtn");
			} 
			
			if (rb_fightbtn_uibuttoncolor == null)
			{
				rb_fightbtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "RB/FightBtn");
			} 
			
			if (rb_fightbtn_boxcollider == null)
			{
				rb_fightbtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "RB/FightBtn");
			} 
			
			if (rb_fightbtn_label_uilabel == null)
			{
				rb_fightbtn_label_uilabel = UIUtils.Find<UILabel>(transform, "RB/FightBtn/label");
			} 
        }


        /// <summary>
        /// Add Event
        /// </summary>
        private void AddEvent()
        {
			// The trigger goes on the GameObject of RB/FightBtn's button color, the same object
			// its sprite and collider were found on.
			UIInterfaceScript.AddClickEventTrigger(rb_fightbtn_uibuttoncolor.gameObject, this.OnRbFightbtnClicked);
		}
        
        /// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="go"></param>
		private void OnRbFightbtnClicked(GameObject go)
        {
        	// A click with no callback assigned is ignored.
        	if (rbFightbtnClickedCallback != null)
			{
				rbFightbtnClickedCallback(go);
			}
        }
    }
}
