/*
 * Player cell view for playback lists that fills any unassigned widget reference in Awake. Its own
 * sprite, collider, this view type and drag-scroll component come from its own GameObject. The
 * icon sprite and name label come from children named icon and name.
 */
using DG.Tweening;
using Eel.NGUI;
using UnityEngine;

namespace Eel.NGUI
{
    public class UIPlaybackCellPlayerView : UIViewBase
    {
        [SerializeField]
        public UISprite uisprite;

        [SerializeField]
        public BoxCollider boxcollider;

        [SerializeField]
        public UIPlaybackCellPlayerView uiplaybackcellplayerview;

        [SerializeField]
        public UIDragScrollView uidragscrollview;

        [SerializeField]
        public UISprite icon_uisprite;

        [SerializeField]
        public UILabel name_uilabel;


        private void Awake()
        {
            InitUI();
            AddEvent();
        }

        private void InitUI()
        {
            if (uisprite == null)
                uisprite = transform.GetComponent<UISprite>();
                if (boxcollider == null)
                boxcollider = transform.GetComponent<BoxCollider>();
                // GetComponent for this view's own type on its own transform makes the field refer
                // to a component of this same type on this object, which is this one when it is
                // the only such component.
                if (uiplaybackcellplayerview == null)
                uiplaybackcellplayerview = transform.GetComponent<UIPlaybackCellPlayerView>();
                if (uidragscrollview == null)
                uidragscrollview = transform.GetComponent<UIDragScrollView>();
                if (icon_uisprite == null)
                icon_uisprite = UIUtils.Find<UISprite>(transform, "icon");
                if (name_uilabel == null)
                name_uilabel = UIUtils.Find<UILabel>(transform, "name");
        }

        private void AddEvent()
        {
        }

    }
}
