/*
 * Binds the playback window's NGUI hierarchy under the child "c" and exposes two click callbacks
 * for its owner. Awake runs InitUI, which fills each reference the Inspector left unset. It takes
 * this object's own UIPlaybackWindowView and PoolMangerStrategy, then widgets, the nested cell,
 * cell-player and type views, and the loop scroll view parts, each found by path below "c".
 * AddEvent then attaches OnCBtncloseClicked to the close button and OnCPlaybacktypeClicked to the
 * PlaybackType object. Each handler forwards the clicked GameObject to its callback only when one
 * is assigned.
 */
using UnityEngine;
using System;
using DG.Tweening;
namespace Eel.NGUI
{
    /// <summary>
    /// Locates components and forwards clicks; it never fills the lists or changes widget state
    /// itself.
    /// </summary>
    public class UIPlaybackWindowView : UIViewBase
    {
        /// <summary>
        /// Resolved from this same GameObject; when only one UIPlaybackWindowView is there, it
        /// points at this instance.
        /// </summary>
        [SerializeField]
        public UIPlaybackWindowView uiplaybackwindowview;
        /// <summary>
        /// Taken from the window's own GameObject rather than from under "c", so the lookup finds
        /// the pool component only if it sits on the root object.
        /// </summary>
        [SerializeField]
        public PoolMangerStrategy poolmangerstrategy;
        [SerializeField]
        public UIWidget c_uiwidget;
        /// <summary>
        /// These four fields are all looked up at the same path, c/PlaybackCellPlayer, one per
        /// component type.
        /// </summary>
        [SerializeField]
        public UISprite c_playbackcellplayer_uisprite;
        [SerializeField]
        public BoxCollider c_playbackcellplayer_boxcollider;
        [SerializeField]
        public UIPlaybackCellPlayerView c_playbackcellplayer_uiplaybackcellplayerview;
        [SerializeField]
        public UIDragScrollView c_playbackcellplayer_uidragscrollview;
        [SerializeField]
        public UISprite c_btn_close_uisprite;
        [SerializeField]
        public UIButton c_btn_close_uibutton;
        [SerializeField]
        public BoxCollider c_btn_close_boxcollider;
        [SerializeField]
        public UILabel c_lab_title_uilabel;
        [SerializeField]
        public UISprite c_bg_uisprite;
        [SerializeField]
        public BoxCollider c_bg_boxcollider;
        /// <summary>
        /// Likewise, four components are looked up at c/PlaybackCell. They include the
        /// UIPlaybackCellView, which wires its own playback button in its own Awake.
        /// </summary>
        [SerializeField]
        public UISprite c_playbackcell_uisprite;
        [SerializeField]
        public BoxCollider c_playbackcell_boxcollider;
        [SerializeField]
        public UIPlaybackCellView c_playbackcell_uiplaybackcellview;
        [SerializeField]
        public UIDragScrollView c_playbackcell_uidragscrollview;
        [SerializeField]
        public UISprite c_bg2_uisprite;
        [SerializeField]
        public UISprite c_bg2_bg_uisprite;
        [SerializeField]
        public UISprite c_bg2_bg2_uisprite;
        /// <summary>
        /// Four components are looked up at c/PlaybackType. The UIPlaybackTypeView found there
        /// registers its own click trigger on its UIButtonColor, while this window registers
        /// another on the GameObject of c_playbacktype_uibuttoncolor at the same path.
        /// </summary>
        [SerializeField]
        public UISprite c_playbacktype_uisprite;
        [SerializeField]
        public UIButtonColor c_playbacktype_uibuttoncolor;
        [SerializeField]
        public BoxCollider c_playbacktype_boxcollider;
        [SerializeField]
        public UIPlaybackTypeView c_playbacktype_uiplaybacktypeview;
        [SerializeField]
        public UISprite c_verticalloopscrollview_bg_uisprite;
        /// <summary>
        /// The vertical loop scroll view parts come from three paths: the grid under
        /// scrollviewpanel, the LoopScrollViewManager on LoopManager, and the UIScrollView on
        /// scrollviewpanel itself.
        /// </summary>
        [SerializeField]
        public UIGrid c_verticalloopscrollview_scrollviewpanel_grid_uigrid;
        [SerializeField]
        public LoopScrollViewManager c_verticalloopscrollview_loopmanager_loopscrollviewmanager;
        /// <summary>
        /// A separate grid at c/types, distinct from the loop scroll view's grid.
        /// </summary>
        [SerializeField]
        public UIGrid c_types_uigrid;
        [SerializeField]
        public UIScrollView c_verticalloopscrollview_scrollviewpanel_uiscrollview;
        /// <summary>
        /// Each callback is a single replaceable slot; while it is null, clicks on its button are
        /// dropped.
        /// </summary>
        public Action<GameObject> cBtncloseClickedCallback;
        public Action<GameObject> cPlaybacktypeClickedCallback;
        /// <summary>
        /// InitUI must run before AddEvent, since both registrations read button fields that InitUI
        /// may have to fill.
        /// </summary>
        private void Awake()
        {
            InitUI();
            AddEvent();
        }
        private void InitUI()
        {
            if(this.uiplaybackwindowview == null)
            {
                this.uiplaybackwindowview = transform.GetComponent<UIPlaybackWindowView>();
            }
            if(this.poolmangerstrategy == null)
            {
                this.poolmangerstrategy = transform.GetComponent<PoolMangerStrategy>();
            }
            // Every path from here on starts at the child "c", so renaming "c" in the prefab
            // requires changing every string below.
            if(this.c_uiwidget == null)
            {
                this.c_uiwidget = UIUtils.Find<UIWidget>(transform, "c");
            }
            if(this.c_playbackcellplayer_uisprite == null)
            {
                this.c_playbackcellplayer_uisprite = UIUtils.Find<UISprite>(transform, "c/PlaybackCellPlayer");
            }
            if(this.c_playbackcellplayer_boxcollider == null)
            {
                this.c_playbackcellplayer_boxcollider = UIUtils.Find<BoxCollider>(transform, "c/PlaybackCellPlayer");
            }
            if(this.c_playbackcellplayer_uiplaybackcellplayerview == null)
            {
                this.c_playbackcellplayer_uiplaybackcellplayerview = UIUtils.Find<UIPlaybackCellPlayerView>(transform, "c/PlaybackCellPlayer");
            }
            if(this.c_playbackcellplayer_uidragscrollview == null)
            {
                this.c_playbackcellplayer_uidragscrollview = UIUtils.Find<UIDragScrollView>(transform, "c/PlaybackCellPlayer");
            }
            if(this.c_btn_close_uisprite == null)
            {
                this.c_btn_close_uisprite = UIUtils.Find<UISprite>(transform, "c/btn_close");
            }
            if(this.c_btn_close_uibutton == null)
            {
                this.c_btn_close_uibutton = UIUtils.Find<UIButton>(transform, "c/btn_close");
            }
            if(this.c_btn_close_boxcollider == null)
            {
                this.c_btn_close_boxcollider = UIUtils.Find<BoxCollider>(transform, "c/btn_close");
            }
            if(this.c_lab_title_uilabel == null)
            {
                this.c_lab_title_uilabel = UIUtils.Find<UILabel>(transform, "c/lab_title");
            }
            if(this.c_bg_uisprite == null)
            {
                this.c_bg_uisprite = UIUtils.Find<UISprite>(transform, "c/Bg");
            }
            if(this.c_bg_boxcollider == null)
            {
                this.c_bg_boxcollider = UIUtils.Find<BoxCollider>(transform, "c/Bg");
            }
            if(this.c_playbackcell_uisprite == null)
            {
                this.c_playbackcell_uisprite = UIUtils.Find<UISprite>(transform, "c/PlaybackCell");
            }
            if(this.c_playbackcell_boxcollider == null)
            {
                this.c_playbackcell_boxcollider = UIUtils.Find<BoxCollider>(transform, "c/PlaybackCell");
            }
            if(this.c_playbackcell_uiplaybackcellview == null)
            {
                this.c_playbackcell_uiplaybackcellview = UIUtils.Find<UIPlaybackCellView>(transform, "c/PlaybackCell");
            }
            if(this.c_playbackcell_uidragscrollview == null)
            {
                this.c_playbackcell_uidragscrollview = UIUtils.Find<UIDragScrollView>(transform, "c/PlaybackCell");
            }
            if(this.c_bg2_uisprite == null)
            {
                this.c_bg2_uisprite = UIUtils.Find<UISprite>(transform, "c/bg2");
            }
            if(this.c_bg2_bg_uisprite == null)
            {
                this.c_bg2_bg_uisprite = UIUtils.Find<UISprite>(transform, "c/bg2/bg");
            }
            if(this.c_bg2_bg2_uisprite == null)
            {
                this.c_bg2_bg2_uisprite = UIUtils.Find<UISprite>(transform, "c/bg2/bg2");
            }
            if(this.c_playbacktype_uisprite == null)
            {
                this.c_playbacktype_uisprite = UIUtils.Find<UISprite>(transform, "c/PlaybackType");
            }
            if(this.c_playbacktype_uibuttoncolor == null)
            {
                this.c_playbacktype_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "c/PlaybackType");
            }
            if(this.c_playbacktype_boxcollider == null)
            {
                this.c_playbacktype_boxcollider = UIUtils.Find<BoxCollider>(transform, "c/PlaybackType");
            }
            if(this.c_playbacktype_uiplaybacktypeview == null)
            {
                this.c_playbacktype_uiplaybacktypeview = UIUtils.Find<UIPlaybackTypeView>(transform, "c/PlaybackType");
            }
            // These three references sit under c/verticalLoopScrollView, unlike c_types_uigrid,
            // which hangs directly under "c".
            if(this.c_verticalloopscrollview_bg_uisprite == null)
            {
                this.c_verticalloopscrollview_bg_uisprite = UIUtils.Find<UISprite>(transform, "c/verticalLoopScrollView/bg");
            }
            if(this.c_verticalloopscrollview_scrollviewpanel_grid_uigrid == null)
            {
                this.c_verticalloopscrollview_scrollviewpanel_grid_uigrid = UIUtils.Find<UIGrid>(transform, "c/verticalLoopScrollView/scrollviewpanel/grid");
            }
            if(this.c_verticalloopscrollview_loopmanager_loopscrollviewmanager == null)
            {
                this.c_verticalloopscrollview_loopmanager_loopscrollviewmanager = UIUtils.Find<LoopScrollViewManager>(transform, "c/verticalLoopScrollView/LoopManager");
            }
            if(this.c_types_uigrid == null)
            {
                this.c_types_uigrid = UIUtils.Find<UIGrid>(transform, "c/types");
            }
            if(this.c_verticalloopscrollview_scrollviewpanel_uiscrollview == null)
            {
                this.c_verticalloopscrollview_scrollviewpanel_uiscrollview = UIUtils.Find<UIScrollView>(transform, "c/verticalLoopScrollView/scrollviewpanel");
            }
        }
        private void AddEvent()
        {
            // The close button is reached through its UIButton, and the type entry through its
            // UIButtonColor. If the first field is null after InitUI, reading gameObject throws
            // and the second registration is never reached.
            UIInterfaceScript.AddClickEventTrigger(this.c_btn_close_uibutton.gameObject, OnCBtncloseClicked);
            UIInterfaceScript.AddClickEventTrigger(this.c_playbacktype_uibuttoncolor.gameObject, OnCPlaybacktypeClicked);
        }
        /// <summary>
        /// Forwards the clicked GameObject unchanged; no closing is done here.
        /// </summary>
        private void OnCBtncloseClicked(GameObject go)
        {
            if (this.cBtncloseClickedCallback != null)
            {
                this.cBtncloseClickedCallback(go);
            }
        }
        /// <summary>
        /// Same forwarding pattern for the PlaybackType object; it does not consult
        /// c_playbacktype_uiplaybacktypeview or that view's ClickedCallback.
        /// </summary>
        private void OnCPlaybacktypeClicked(GameObject go)
        {
            if (this.cPlaybacktypeClickedCallback != null)
            {
                this.cPlaybacktypeClickedCallback(go);
            }
        }
    }
}
