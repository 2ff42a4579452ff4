/*
 * Binds a playback list cell's NGUI widgets to fields and forwards clicks on its playback button
 * to a callback the owner assigns. On Awake, InitUI fills each reference still null after
 * Inspector serialization: the root components come from this object, and child components come by
 * slash-separated path under it. AddEvent then hooks OnPlaybackbtnClicked to the button's
 * GameObject, and the handler passes that GameObject to playbackbtnClickedCallback.
 */
using UnityEngine;
using System;
using DG.Tweening;
namespace Eel.NGUI
{
    public class UIPlaybackCellView : UIViewBase
    {
        /// <summary>
        /// References assigned in the Inspector are kept as they are; InitUI looks up only the ones
        /// left null.
        /// </summary>
        [SerializeField]
        public UISprite uisprite;
        [SerializeField]
        public BoxCollider boxcollider;
        /// <summary>
        /// Looked up as a component of this same type on its own GameObject; when only one such
        /// component is present, this resolves to the instance itself.
        /// </summary>
        [SerializeField]
        public UIPlaybackCellView uiplaybackcellview;
        [SerializeField]
        public UIDragScrollView uidragscrollview;
        [SerializeField]
        public UILabel time_uilabel;
        [SerializeField]
        public UISprite playbackbtn_uisprite;
        [SerializeField]
        public UIButtonColor playbackbtn_uibuttoncolor;
        [SerializeField]
        public BoxCollider playbackbtn_boxcollider;
        [SerializeField]
        public TextPicture_UILabel playbackbtn_lab_text_textpicture_uilabel;
        [SerializeField]
        public UISprite playbackbtn_lab_text_spritetemplate_uisprite;
        [SerializeField]
        public TextPicture_UILabel result_textpicture_uilabel;
        [SerializeField]
        public UISprite result_spritetemplate_uisprite;
        [SerializeField]
        public UIScrollView scrollviewpanel_uiscrollview;
        [SerializeField]
        public UIGrid scrollviewpanel_grid_uigrid;
        /// <summary>
        /// Single listener slot: assigning with = replaces any earlier listener, while += adds
        /// another; while it is null, button clicks are dropped.
        /// </summary>
        public Action<GameObject> playbackbtnClickedCallback;
        /// <summary>
        /// Runs once when Unity loads the object. InitUI must come first because AddEvent reads
        /// playbackbtn_uibuttoncolor, which InitUI may still have to fill.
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
            if(this.boxcollider == null)
            {
                this.boxcollider = transform.GetComponent<BoxCollider>();
            }
            if(this.uiplaybackcellview == null)
            {
                this.uiplaybackcellview = transform.GetComponent<UIPlaybackCellView>();
            }
            if(this.uidragscrollview == null)
            {
                this.uidragscrollview = transform.GetComponent<UIDragScrollView>();
            }
            // Child lookups use paths relative to this transform, so renaming or moving a child
            // such as "time" or "playbackBtn" in the prefab means changing the matching string
            // here.
            if(this.time_uilabel == null)
            {
                this.time_uilabel = UIUtils.Find<UILabel>(transform, "time");
            }
            if(this.playbackbtn_uisprite == null)
            {
                this.playbackbtn_uisprite = UIUtils.Find<UISprite>(transform, "playbackBtn");
            }
            if(this.playbackbtn_uibuttoncolor == null)
            {
                this.playbackbtn_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "playbackBtn");
            }
            if(this.playbackbtn_boxcollider == null)
            {
                this.playbackbtn_boxcollider = UIUtils.Find<BoxCollider>(transform, "playbackBtn");
            }
            // Nested paths reach grandchildren: the text label sits at playbackBtn/lab_text, and
            // its sprite template is one level deeper.
            if(this.playbackbtn_lab_text_textpicture_uilabel == null)
            {
                this.playbackbtn_lab_text_textpicture_uilabel = UIUtils.Find<TextPicture_UILabel>(transform, "playbackBtn/lab_text");
            }
            if(this.playbackbtn_lab_text_spritetemplate_uisprite == null)
            {
                this.playbackbtn_lab_text_spritetemplate_uisprite = UIUtils.Find<UISprite>(transform, "playbackBtn/lab_text/SpriteTemplate");
            }
            if(this.result_textpicture_uilabel == null)
            {
                this.result_textpicture_uilabel = UIUtils.Find<TextPicture_UILabel>(transform, "result");
            }
            if(this.result_spritetemplate_uisprite == null)
            {
                this.result_spritetemplate_uisprite = UIUtils.Find<UISprite>(transform, "result/SpriteTemplate");
            }
            if(this.scrollviewpanel_uiscrollview == null)
            {
                this.scrollviewpanel_uiscrollview = UIUtils.Find<UIScrollView>(transform, "scrollviewpanel");
            }
            if(this.scrollviewpanel_grid_uigrid == null)
            {
                this.scrollviewpanel_grid_uigrid = UIUtils.Find<UIGrid>(transform, "scrollviewpanel/grid");
            }
        }
        private void AddEvent()
        {
            // Requires playbackbtn_uibuttoncolor to be non-null after InitUI; otherwise reading
            // gameObject throws and the handler is never attached.
            UIInterfaceScript.AddClickEventTrigger(this.playbackbtn_uibuttoncolor.gameObject, OnPlaybackbtnClicked);
        }
        /// <summary>
        /// Receives the GameObject from the click trigger and passes it on unchanged, so a listener
        /// shared by many cells still gets the object that was clicked.
        /// </summary>
        private void OnPlaybackbtnClicked(GameObject go)
        {
            if (this.playbackbtnClickedCallback != null)
            {
                this.playbackbtnClickedCallback(go);
            }
        }
    }
}
