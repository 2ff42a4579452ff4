/*
 * Binds a fight screen's round and countdown labels, round-end button and surrender button to
 * fields, and passes the two button clicks to callbacks that other code can assign. Awake runs
 * InitUI, which fills each field that is still null. It then runs AddEvent, which registers click
 * triggers on the two UIButtonColor nodes. Lookups use the short lower-case roots rt, rb and lb
 * below this transform. The round and countdown labels are exposed here but never written by this
 * class.
 */
using UnityEngine;
//--------自动化代码开始--------

namespace Eel.NGUI
{ 
    public class UIRoundFrameSyncFightWindowView : UIViewBase
    {
        /// <summary>
        /// Holds a reference to a component of this same type. InitUI fills it with GetComponent on
        /// this transform, which searches the same GameObject, and this instance is one such
        /// component, so the lookup does not come back null.
        /// </summary>
        [SerializeField]
        public UIRoundFrameSyncFightWindowView uiroundframesyncfightwindowview;
        [SerializeField]
        public UIWidget rt_uiwidget;
        [SerializeField]
        public UILabel rt_round_uilabel;
        [SerializeField]
        public UILabel rt_countdown_uilabel;
        [SerializeField]
        public UIWidget rb_uiwidget;
        [SerializeField]
        public UISprite rb_roundendbtn_uisprite;
        [SerializeField]
        public UIButtonColor rb_roundendbtn_uibuttoncolor;
        [SerializeField]
        public BoxCollider rb_roundendbtn_boxcollider;
        [SerializeField]
        public UILabel rb_roundendbtn_label_uilabel;
        [SerializeField]
        public UIWidget lb_uiwidget;
        [SerializeField]
        public UISprite lb_surrenderbtn_uisprite;
        [SerializeField]
        public UIButtonColor lb_surrenderbtn_uibuttoncolor;
        [SerializeField]
        public BoxCollider lb_surrenderbtn_boxcollider;
        [SerializeField]
        public UILabel lb_surrenderbtn_label_uilabel;

        /// <summary>
        /// Awake runs once per instance. InitUI must come before AddEvent because AddEvent reads
        /// .gameObject from the round-end and surrender button fields.
        /// </summary>
        void Awake()
        {
            InitUI();
				AddEvent();
        }
		
		/// <summary>
		/// The first lookup uses GetComponent with no path. The rest follow a root/node/child
		/// pattern, for example rb/roundEndBtn/label for the round-end caption.
		/// </summary>
		private void InitUI()
        {
			
		    if (uiroundframesyncfightwindowview == null)
            {
		        uiroundframesyncfightwindowview = transform.GetComponent<UIRoundFrameSyncFightWindowView>();
            }
            if (rt_uiwidget == null)
            {
		        rt_uiwidget =  UIUtils.Find<UIWidget>(transform, "rt");
            }
            if (rt_round_uilabel == null)
            {
		        rt_round_uilabel =  UIUtils.Find<UILabel>(transform, "rt/round");
            }
            if (rt_countdown_uilabel == null)
            {
		        rt_countdown_uilabel =  UIUtils.Find<UILabel>(transform, "rt/countdown");
            }
            if (rb_uiwidget == null)
            {
		        rb_uiwidget =  UIUtils.Find<UIWidget>(transform, "rb");
            }
            if (rb_roundendbtn_uisprite == null)
            {
		        rb_roundendbtn_uisprite =  UIUtils.Find<UISprite>(transform, "rb/roundEndBtn");
            }
            if (rb_roundendbtn_uibuttoncolor == null)
            {
		        rb_roundendbtn_uibuttoncolor =  UIUtils.Find<UIButtonColor>(transform, "rb/roundEndBtn");
            }
            if (rb_roundendbtn_boxcollider == null)
            {
		        rb_roundendbtn_boxcollider =  UIUtils.Find<BoxCollider>(transform, "rb/roundEndBtn");
            }
            if (rb_roundendbtn_label_uilabel == null)
            {
		        rb_roundendbtn_label_uilabel =  UIUtils.Find<UILabel>(transform, "rb/roundEndBtn/label");
            }
            // This lb root is lower case, so its path string differs from the LB root used in the
            // pre-match window.
            if (lb_uiwidget == null)
            {
		        lb_uiwidget =  UIUtils.Find<UIWidget>(transform, "lb");
            }
            if (lb_surrenderbtn_uisprite == null)
            {
		        lb_surrenderbtn_uisprite =  UIUtils.Find<UISprite>(transform, "lb/surrenderBtn");
            }
            if (lb_surrenderbtn_uibuttoncolor == null)
            {
		        lb_surrenderbtn_uibuttoncolor =  UIUtils.Find<UIButtonColor>(transform, "lb/surrenderBtn");
            }
            if (lb_surrenderbtn_boxcollider == null)
            {
		        lb_surrenderbtn_boxcollider =  UIUtils.Find<BoxCollider>(transform, "lb/surrenderBtn");
            }
            if (lb_surrenderbtn_label_uilabel == null)
            {
		        lb_surrenderbtn_label_uilabel =  UIUtils.Find<UILabel>(transform, "lb/surrenderBtn/label");
            }
            }
        
        private void AddEvent()
        {
				        UIInterfaceScript.AddClickEventTrigger(rb_roundendbtn_uibuttoncolor.gameObject, OnRbRoundendbtnClicked);
				        UIInterfaceScript.AddClickEventTrigger(lb_surrenderbtn_uibuttoncolor.gameObject, OnLbSurrenderbtnClicked);
				        
        }
        
        /// <summary>
        /// Round-end hook: the assigned handler receives the clicked GameObject, and the click is
        /// ignored while none is assigned. Assigning with = drops any earlier handler, while +=
        /// chains another one.
        /// </summary>
        public System.Action<GameObject> rbRoundendbtnClickedCallback;
        private void OnRbRoundendbtnClicked(GameObject go)
        {
            if (rbRoundendbtnClickedCallback != null)
            {
                rbRoundendbtnClickedCallback.Invoke(go);
            }
        }
        /// <summary>
        /// Surrender hook with the same pattern; the view itself takes no action, so the assigned
        /// handler decides what surrendering does.
        /// </summary>
        public System.Action<GameObject> lbSurrenderbtnClickedCallback;
        private void OnLbSurrenderbtnClicked(GameObject go)
        {
            if (lbSurrenderbtnClickedCallback != null)
            {
                lbSurrenderbtnClickedCallback.Invoke(go);
            }
        }
        // 自动生成代码请勿修改

    }
}
//--------自动化代码结束--------
