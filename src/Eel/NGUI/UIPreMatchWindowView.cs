/*
 * Binds a pre-match window's widgets to fields and passes three of its button clicks to callbacks
 * that other code can assign. When Unity wakes the component, Awake runs InitUI and then AddEvent.
 * InitUI fills every field that is still null by looking up a child node under this transform by
 * path. AddEvent registers click triggers on the match button, the hero entry and the return
 * button. Each trigger calls a private handler, which passes the clicked GameObject to its public
 * callback field when one is set.
 */
using UnityEngine;
//--------自动化代码开始--------

namespace Eel.NGUI
{ 
    /// <summary>
    /// Derives from UIViewBase; the members declared here only hold widget references and route
    /// clicks.
    /// </summary>
    public class UIPreMatchWindowView : UIViewBase
    {
        /// <summary>
        /// Every field is serialized, so a reference set in the Inspector or saved with the prefab
        /// survives and InitUI leaves it alone; only fields still null are looked up at runtime.
        /// Each name is the child path in lower case plus the component type, for example
        /// anchorcenter_matchbtn_label_uilabel is the UILabel found at AnchorCenter/MatchBtn/label.
        /// </summary>
        [SerializeField]
        public UIWidget anchorcenter_uiwidget;
        [SerializeField]
        public UISprite anchorcenter_bg_uisprite;
        [SerializeField]
        public BoxCollider anchorcenter_bg_boxcollider;
        [SerializeField]
        public UILabel anchorcenter_label_uilabel;
        [SerializeField]
        public UIGrid anchorcenter_player_uigrid;
        [SerializeField]
        public UISprite anchorcenter_matchbtn_uisprite;
        [SerializeField]
        public UIButtonColor anchorcenter_matchbtn_uibuttoncolor;
        [SerializeField]
        public BoxCollider anchorcenter_matchbtn_boxcollider;
        [SerializeField]
        public UILabel anchorcenter_matchbtn_label_uilabel;
        [SerializeField]
        public UILabel anchorcenter_label2_uilabel;
        [SerializeField]
        public UILabel anchorcenter_label3_uilabel;
        [SerializeField]
        public UISprite anchorcenter_roomid_uisprite;
        [SerializeField]
        public BoxCollider anchorcenter_roomid_boxcollider;
        [SerializeField]
        public UIInput anchorcenter_roomid_uiinput;
        [SerializeField]
        public UILabel anchorcenter_roomid_label_uilabel;
        [SerializeField]
        public UISprite anchorcenter_playercount_uisprite;
        [SerializeField]
        public BoxCollider anchorcenter_playercount_boxcollider;
        [SerializeField]
        public UIInput anchorcenter_playercount_uiinput;
        [SerializeField]
        public UILabel anchorcenter_playercount_label_uilabel;
        [SerializeField]
        public UISprite anchorcenter_horizonloopscrollview_btnadditem_uisprite;
        [SerializeField]
        public BoxCollider anchorcenter_horizonloopscrollview_btnadditem_boxcollider;
        [SerializeField]
        public UISprite anchorcenter_horizonloopscrollview_prematchwindowhero_uisprite;
        [SerializeField]
        public UIButtonColor anchorcenter_horizonloopscrollview_prematchwindowhero_uibuttoncolor;
        [SerializeField]
        public BoxCollider anchorcenter_horizonloopscrollview_prematchwindowhero_boxcollider;
        /// <summary>
        /// The hero entry in the scroll view has its own UIPreMatchWindowHeroView next to its
        /// sprite, UIButtonColor and BoxCollider, and InitUI takes all four from the same
        /// PreMatchWindowHero node.
        /// </summary>
        [SerializeField]
        public UIPreMatchWindowHeroView anchorcenter_horizonloopscrollview_prematchwindowhero_uiprematchwindowheroview;
        [SerializeField]
        public UIGrid anchorcenter_horizonloopscrollview_scrollviewpanel_grid_uigrid;
        [SerializeField]
        public UISprite anchorcenter_horizonloopscrollview_spritebg_uisprite;
        /// <summary>
        /// The LoopScrollViewManager is looked up on a separate LoopManager node under
        /// HorizonLoopScrollView, not on the ScrollViewPanel/Grid node that holds the UIGrid.
        /// </summary>
        [SerializeField]
        public LoopScrollViewManager anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager;
        [SerializeField]
        public UISprite anchorcenter_horizonloopscrollview_btnremove_uisprite;
        [SerializeField]
        public BoxCollider anchorcenter_horizonloopscrollview_btnremove_boxcollider;
        [SerializeField]
        public UIWidget lb_uiwidget;
        [SerializeField]
        public UISprite lb_returnbtn_uisprite;
        [SerializeField]
        public UIButtonColor lb_returnbtn_uibuttoncolor;
        [SerializeField]
        public BoxCollider lb_returnbtn_boxcollider;
        [SerializeField]
        public UILabel lb_returnbtn_label_uilabel;

        /// <summary>
        /// Unity calls Awake once per instance, before Start. InitUI has to run first because
        /// AddEvent reads .gameObject from three button fields that InitUI may have just filled; a
        /// field that is still null at that point would throw inside AddEvent.
        /// </summary>
        void Awake()
        {
            InitUI();
				AddEvent();
        }
		
		/// <summary>
		/// Each field is resolved on its own: a field already set through serialization is never
		/// overwritten, so links wired in the Inspector take priority over the name-based lookup. A
		/// lookup pairs a component type with a slash-separated child path below this transform.
		/// When one node carries several components, such as the sprite, UIButtonColor and
		/// BoxCollider on AnchorCenter/MatchBtn, the same path is looked up once for each type. If
		/// a node is renamed or moved in the hierarchy, its path string here must change to match.
		/// </summary>
		private void InitUI()
        {
			
		    // Every path except the LB ones starts at this AnchorCenter node, so moving or
		    // renaming it affects most of the lookups below.
		    if (anchorcenter_uiwidget == null)
            {
		        anchorcenter_uiwidget =  UIUtils.Find<UIWidget>(transform, "AnchorCenter");
            }
            if (anchorcenter_bg_uisprite == null)
            {
		        anchorcenter_bg_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/bg");
            }
            if (anchorcenter_bg_boxcollider == null)
            {
		        anchorcenter_bg_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/bg");
            }
            if (anchorcenter_label_uilabel == null)
            {
		        anchorcenter_label_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/label");
            }
            if (anchorcenter_player_uigrid == null)
            {
		        anchorcenter_player_uigrid =  UIUtils.Find<UIGrid>(transform, "AnchorCenter/Player");
            }
            if (anchorcenter_matchbtn_uisprite == null)
            {
		        anchorcenter_matchbtn_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/MatchBtn");
            }
            if (anchorcenter_matchbtn_uibuttoncolor == null)
            {
		        anchorcenter_matchbtn_uibuttoncolor =  UIUtils.Find<UIButtonColor>(transform, "AnchorCenter/MatchBtn");
            }
            if (anchorcenter_matchbtn_boxcollider == null)
            {
		        anchorcenter_matchbtn_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/MatchBtn");
            }
            if (anchorcenter_matchbtn_label_uilabel == null)
            {
		        anchorcenter_matchbtn_label_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/MatchBtn/label");
            }
            if (anchorcenter_label2_uilabel == null)
            {
		        anchorcenter_label2_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/label2");
            }
            if (anchorcenter_label3_uilabel == null)
            {
		        anchorcenter_label3_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/label3");
            }
            if (anchorcenter_roomid_uisprite == null)
            {
		        anchorcenter_roomid_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/RoomId");
            }
            if (anchorcenter_roomid_boxcollider == null)
            {
		        anchorcenter_roomid_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/RoomId");
            }
            // The RoomId node carries a UIInput as well as its sprite and collider. Its text child
            // is Label with a capital L, unlike the lower-case label under MatchBtn, and each path
            // keeps the node's exact spelling.
            if (anchorcenter_roomid_uiinput == null)
            {
		        anchorcenter_roomid_uiinput =  UIUtils.Find<UIInput>(transform, "AnchorCenter/RoomId");
            }
            if (anchorcenter_roomid_label_uilabel == null)
            {
		        anchorcenter_roomid_label_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/RoomId/Label");
            }
            if (anchorcenter_playercount_uisprite == null)
            {
		        anchorcenter_playercount_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/PlayerCount");
            }
            if (anchorcenter_playercount_boxcollider == null)
            {
		        anchorcenter_playercount_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/PlayerCount");
            }
            // PlayerCount is built the same way as RoomId: an input field on the node itself and a
            // child Label.
            if (anchorcenter_playercount_uiinput == null)
            {
		        anchorcenter_playercount_uiinput =  UIUtils.Find<UIInput>(transform, "AnchorCenter/PlayerCount");
            }
            if (anchorcenter_playercount_label_uilabel == null)
            {
		        anchorcenter_playercount_label_uilabel =  UIUtils.Find<UILabel>(transform, "AnchorCenter/PlayerCount/Label");
            }
            if (anchorcenter_horizonloopscrollview_btnadditem_uisprite == null)
            {
		        anchorcenter_horizonloopscrollview_btnadditem_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/HorizonLoopScrollView/btnAddItem");
            }
            if (anchorcenter_horizonloopscrollview_btnadditem_boxcollider == null)
            {
		        anchorcenter_horizonloopscrollview_btnadditem_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/HorizonLoopScrollView/btnAddItem");
            }
            if (anchorcenter_horizonloopscrollview_prematchwindowhero_uisprite == null)
            {
		        anchorcenter_horizonloopscrollview_prematchwindowhero_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/HorizonLoopScrollView/PreMatchWindowHero");
            }
            if (anchorcenter_horizonloopscrollview_prematchwindowhero_uibuttoncolor == null)
            {
		        anchorcenter_horizonloopscrollview_prematchwindowhero_uibuttoncolor =  UIUtils.Find<UIButtonColor>(transform, "AnchorCenter/HorizonLoopScrollView/PreMatchWindowHero");
            }
            if (anchorcenter_horizonloopscrollview_prematchwindowhero_boxcollider == null)
            {
		        anchorcenter_horizonloopscrollview_prematchwindowhero_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/HorizonLoopScrollView/PreMatchWindowHero");
            }
            if (anchorcenter_horizonloopscrollview_prematchwindowhero_uiprematchwindowheroview == null)
            {
		        anchorcenter_horizonloopscrollview_prematchwindowhero_uiprematchwindowheroview =  UIUtils.Find<UIPreMatchWindowHeroView>(transform, "AnchorCenter/HorizonLoopScrollView/PreMatchWindowHero");
            }
            if (anchorcenter_horizonloopscrollview_scrollviewpanel_grid_uigrid == null)
            {
		        anchorcenter_horizonloopscrollview_scrollviewpanel_grid_uigrid =  UIUtils.Find<UIGrid>(transform, "AnchorCenter/HorizonLoopScrollView/ScrollViewPanel/Grid");
            }
            if (anchorcenter_horizonloopscrollview_spritebg_uisprite == null)
            {
		        anchorcenter_horizonloopscrollview_spritebg_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/HorizonLoopScrollView/SpriteBg");
            }
            if (anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager == null)
            {
		        anchorcenter_horizonloopscrollview_loopmanager_loopscrollviewmanager =  UIUtils.Find<LoopScrollViewManager>(transform, "AnchorCenter/HorizonLoopScrollView/LoopManager");
            }
            if (anchorcenter_horizonloopscrollview_btnremove_uisprite == null)
            {
		        anchorcenter_horizonloopscrollview_btnremove_uisprite =  UIUtils.Find<UISprite>(transform, "AnchorCenter/HorizonLoopScrollView/btnRemove");
            }
            if (anchorcenter_horizonloopscrollview_btnremove_boxcollider == null)
            {
		        anchorcenter_horizonloopscrollview_btnremove_boxcollider =  UIUtils.Find<BoxCollider>(transform, "AnchorCenter/HorizonLoopScrollView/btnRemove");
            }
            // LB is a second top-level node beside AnchorCenter; it holds only the return button
            // and that button's label.
            if (lb_uiwidget == null)
            {
		        lb_uiwidget =  UIUtils.Find<UIWidget>(transform, "LB");
            }
            if (lb_returnbtn_uisprite == null)
            {
		        lb_returnbtn_uisprite =  UIUtils.Find<UISprite>(transform, "LB/ReturnBtn");
            }
            if (lb_returnbtn_uibuttoncolor == null)
            {
		        lb_returnbtn_uibuttoncolor =  UIUtils.Find<UIButtonColor>(transform, "LB/ReturnBtn");
            }
            if (lb_returnbtn_boxcollider == null)
            {
		        lb_returnbtn_boxcollider =  UIUtils.Find<BoxCollider>(transform, "LB/ReturnBtn");
            }
            if (lb_returnbtn_label_uilabel == null)
            {
		        lb_returnbtn_label_uilabel =  UIUtils.Find<UILabel>(transform, "LB/ReturnBtn/label");
            }
            }
        
        /// <summary>
        /// Each trigger is attached to the GameObject that holds a button's UIButtonColor, which is
        /// the same node InitUI searched for that button's BoxCollider. Awake is the only caller
        /// shown, so each button is registered once per instance.
        /// </summary>
        private void AddEvent()
        {
				        UIInterfaceScript.AddClickEventTrigger(anchorcenter_matchbtn_uibuttoncolor.gameObject, OnAnchorcenterMatchbtnClicked);
				        // The hero trigger is placed on the single PreMatchWindowHero node that
				        // InitUI resolved, so it covers only that one node.
				        UIInterfaceScript.AddClickEventTrigger(anchorcenter_horizonloopscrollview_prematchwindowhero_uibuttoncolor.gameObject, OnAnchorcenterHorizonloopscrollviewPrematchwindowheroClicked);
				        UIInterfaceScript.AddClickEventTrigger(lb_returnbtn_uibuttoncolor.gameObject, OnLbReturnbtnClicked);
				        
        }
        
        /// <summary>
        /// Public hook for the match button; assign a handler that takes the clicked GameObject.
        /// Assigning with = replaces any earlier handler, while += chains several. If it is left
        /// null, clicks do nothing.
        /// </summary>
        public System.Action<GameObject> anchorcenterMatchbtnClickedCallback;
        private void OnAnchorcenterMatchbtnClicked(GameObject go)
        {
            // The null check turns an unassigned callback into a no-op instead of a
            // NullReferenceException.
            if (anchorcenterMatchbtnClickedCallback != null)
            {
                anchorcenterMatchbtnClickedCallback.Invoke(go);
            }
        }
        /// <summary>
        /// Same pattern for the hero entry: the handler receives whatever GameObject the click
        /// trigger reports as go.
        /// </summary>
        public System.Action<GameObject> anchorcenterHorizonloopscrollviewPrematchwindowheroClickedCallback;
        private void OnAnchorcenterHorizonloopscrollviewPrematchwindowheroClicked(GameObject go)
        {
            if (anchorcenterHorizonloopscrollviewPrematchwindowheroClickedCallback != null)
            {
                anchorcenterHorizonloopscrollviewPrematchwindowheroClickedCallback.Invoke(go);
            }
        }
        /// <summary>
        /// Return-button hook. As with the other two, the handler runs only when one is assigned,
        /// and the view does nothing else on click, so whoever sets this decides what returning
        /// means.
        /// </summary>
        public System.Action<GameObject> lbReturnbtnClickedCallback;
        private void OnLbReturnbtnClicked(GameObject go)
        {
            if (lbReturnbtnClickedCallback != null)
            {
                lbReturnbtnClickedCallback.Invoke(go);
            }
        }
        // 自动生成代码请勿修改

    }
}
//--------自动化代码结束--------
