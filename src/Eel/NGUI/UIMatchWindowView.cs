/*
 * Matching window view that holds references to its background, title, text, start, quit and chat
 * buttons, circle, tip and number widgets. Awake first fills any reference not set in the
 * Inspector by looking it up by child path under this transform. It then registers click triggers
 * on the three buttons, and their handlers pass the clicked object to public callbacks set by the
 * owning window.
 */
using DG.Tweening;
using Eel.NGUI;
using UnityEngine;
using System;

namespace Eel.NGUI
{
    public class UIMatchWindowView : UIViewBase
    {
        /// <summary>
        /// Each field is serialized, so a reference assigned in the Inspector is kept. InitUI looks
        /// a field up only when it is still null.
        /// </summary>
        [SerializeField]
        public UISprite bg_background_uisprite;

        [SerializeField]
        public UISprite bg_background_uisprite2;

        [SerializeField]
        public UISprite bg_background_uisprite3;

        [SerializeField]
        public UISprite bg_background_uisprite4;

        [SerializeField]
        public UISprite bg_background_uisprite5;

        [SerializeField]
        public BoxCollider bg_background_boxcollider;

        [SerializeField]
        public UILabel bg_lab_title_uilabel;

        [SerializeField]
        public TextPicture_UILabel lab_text_textpicture_uilabel;

        [SerializeField]
        public UISprite lab_text_spritetemplate_uisprite;

        [SerializeField]
        public UISprite btn_start_uisprite;

        [SerializeField]
        public UIButtonColor btn_start_uibuttoncolor;

        [SerializeField]
        public BoxCollider btn_start_boxcollider;

        [SerializeField]
        public TextPicture_UILabel btn_start_lab_text_textpicture_uilabel;

        [SerializeField]
        public UISprite btn_start_lab_text_spritetemplate_uisprite;

        [SerializeField]
        public UISprite btn_quit_uisprite;

        [SerializeField]
        public UIButtonColor btn_quit_uibuttoncolor;

        [SerializeField]
        public BoxCollider btn_quit_boxcollider;

        [SerializeField]
        public TextPicture_UILabel btn_quit_lab_text_textpicture_uilabel;

        [SerializeField]
        public UISprite btn_quit_lab_text_spritetemplate_uisprite;

        [SerializeField]
        public UISprite circle_uisprite;

        [SerializeField]
        public UILabel tip_uilabel;

        [SerializeField]
        public UILabel number_uilabel;

        [SerializeField]
        public UISprite btn_chat_uisprite;

        [SerializeField]
        public UIButtonColor btn_chat_uibuttoncolor;

        [SerializeField]
        public BoxCollider btn_chat_boxcollider;

        [SerializeField]
        public TextPicture_UILabel btn_chat_lab_text_textpicture_uilabel;

        [SerializeField]
        public UISprite btn_chat_lab_text_spritetemplate_uisprite;


        /// <summary>
        /// Set by the owning window to receive start, quit and chat clicks. Each receives the
        /// clicked GameObject, and a null callback makes that click do nothing.
        /// </summary>
        public System.Action<GameObject> btnstartClickedCallback;
        public System.Action<GameObject> btnquitClickedCallback;
        public System.Action<GameObject> btnchatClickedCallback;
        /// <summary>
        /// InitUI must run before AddEvent, because AddEvent reads gameObject from the three button
        /// colour references that InitUI may have just filled in.
        /// </summary>
        private void Awake()
        {
            InitUI();
            AddEvent();
        }

        private void InitUI()
        {
            // Unity's null test is also true for a destroyed or missing serialized reference, so
            // such a field is looked up again. Paths are relative to this transform, so
            // BG/Background names the Background child under BG.
            if (bg_background_uisprite == null)
                bg_background_uisprite = UIUtils.Find<UISprite>(transform, "BG/Background");
                if (bg_background_uisprite2 == null)
                bg_background_uisprite2 = UIUtils.Find<UISprite>(transform, "BG/Background");
                if (bg_background_uisprite3 == null)
                bg_background_uisprite3 = UIUtils.Find<UISprite>(transform, "BG/Background");
                if (bg_background_uisprite4 == null)
                bg_background_uisprite4 = UIUtils.Find<UISprite>(transform, "BG/Background");
                if (bg_background_uisprite5 == null)
                bg_background_uisprite5 = UIUtils.Find<UISprite>(transform, "BG/Background");
                if (bg_background_boxcollider == null)
                bg_background_boxcollider = UIUtils.Find<BoxCollider>(transform, "BG/Background");
                if (bg_lab_title_uilabel == null)
                bg_lab_title_uilabel = UIUtils.Find<UILabel>(transform, "BG/lab_title");
                // Widgets named lab_text exist both directly under this view and under each
                // button, and the path prefix picks which one. Here lab_text is the top-level one,
                // while btn_start/lab_text is the start button's.
                if (lab_text_textpicture_uilabel == null)
                lab_text_textpicture_uilabel = UIUtils.Find<TextPicture_UILabel>(transform, "lab_text");
                if (lab_text_spritetemplate_uisprite == null)
                lab_text_spritetemplate_uisprite = UIUtils.Find<UISprite>(transform, "lab_text/SpriteTemplate");
                // The start button's sprite, UIButtonColor and BoxCollider all come from the same
                // btn_start object, so these three fields point at one GameObject.
                if (btn_start_uisprite == null)
                btn_start_uisprite = UIUtils.Find<UISprite>(transform, "btn_start");
                if (btn_start_uibuttoncolor == null)
                btn_start_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "btn_start");
                if (btn_start_boxcollider == null)
                btn_start_boxcollider = UIUtils.Find<BoxCollider>(transform, "btn_start");
                if (btn_start_lab_text_textpicture_uilabel == null)
                btn_start_lab_text_textpicture_uilabel = UIUtils.Find<TextPicture_UILabel>(transform, "btn_start/lab_text");
                if (btn_start_lab_text_spritetemplate_uisprite == null)
                btn_start_lab_text_spritetemplate_uisprite = UIUtils.Find<UISprite>(transform, "btn_start/lab_text/SpriteTemplate");
                if (btn_quit_uisprite == null)
                btn_quit_uisprite = UIUtils.Find<UISprite>(transform, "btn_quit");
                if (btn_quit_uibuttoncolor == null)
                btn_quit_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "btn_quit");
                if (btn_quit_boxcollider == null)
                btn_quit_boxcollider = UIUtils.Find<BoxCollider>(transform, "btn_quit");
                if (btn_quit_lab_text_textpicture_uilabel == null)
                btn_quit_lab_text_textpicture_uilabel = UIUtils.Find<TextPicture_UILabel>(transform, "btn_quit/lab_text");
                if (btn_quit_lab_text_spritetemplate_uisprite == null)
                btn_quit_lab_text_spritetemplate_uisprite = UIUtils.Find<UISprite>(transform, "btn_quit/lab_text/SpriteTemplate");
                // Circle, tip and number are looked up directly under this transform, with no
                // parent prefix.
                if (circle_uisprite == null)
                circle_uisprite = UIUtils.Find<UISprite>(transform, "Circle");
                if (tip_uilabel == null)
                tip_uilabel = UIUtils.Find<UILabel>(transform, "tip");
                if (number_uilabel == null)
                number_uilabel = UIUtils.Find<UILabel>(transform, "number");
                // The chat button is resolved the same way as start and quit: sprite, colour and
                // collider from btn_chat, then its lab_text and that label's SpriteTemplate.
                if (btn_chat_uisprite == null)
                btn_chat_uisprite = UIUtils.Find<UISprite>(transform, "btn_chat");
                if (btn_chat_uibuttoncolor == null)
                btn_chat_uibuttoncolor = UIUtils.Find<UIButtonColor>(transform, "btn_chat");
                if (btn_chat_boxcollider == null)
                btn_chat_boxcollider = UIUtils.Find<BoxCollider>(transform, "btn_chat");
                if (btn_chat_lab_text_textpicture_uilabel == null)
                btn_chat_lab_text_textpicture_uilabel = UIUtils.Find<TextPicture_UILabel>(transform, "btn_chat/lab_text");
                if (btn_chat_lab_text_spritetemplate_uisprite == null)
                btn_chat_lab_text_spritetemplate_uisprite = UIUtils.Find<UISprite>(transform, "btn_chat/lab_text/SpriteTemplate");
        }

        /// <summary>
        /// Awake calls this once, so each view instance adds its three click triggers once.
        /// </summary>
        private void AddEvent()
        {
            // Clicks are registered on the GameObject of each button's UIButtonColor. That
            // reference must therefore be set in the Inspector or found by InitUI before this
            // runs, or the dereference throws.
            UIInterfaceScript.AddClickEventTrigger(btn_start_uibuttoncolor.gameObject, OnBtnstartClicked);
            UIInterfaceScript.AddClickEventTrigger(btn_quit_uibuttoncolor.gameObject, OnBtnquitClicked);
            UIInterfaceScript.AddClickEventTrigger(btn_chat_uibuttoncolor.gameObject, OnBtnchatClicked);
        }

        private void OnBtnstartClicked(GameObject go)
        {
            // Forwards the clicked object unchanged; the quit and chat handlers below follow the
            // same null-checked pattern.
            if (btnstartClickedCallback != null)
                btnstartClickedCallback(go);
        }

        private void OnBtnquitClicked(GameObject go)
        {
            if (btnquitClickedCallback != null)
                btnquitClickedCallback(go);
        }

        private void OnBtnchatClicked(GameObject go)
        {
            if (btnchatClickedCallback != null)
                btnchatClickedCallback(go);
        }
    }
}
