/*
 * A Unity message box view that finds its own child UI parts and passes button clicks on to
 * actions the caller supplies. On Awake, InitUI fills each serialized reference left empty by
 * looking it up under this transform by child path. AddEvent then registers a click trigger on the
 * game objects of the four buttons. Each click handler calls its matching public Action only when
 * one is set, so callers can assign or replace the callbacks at any time after the view exists.
 */
namespace Eel.UGUI
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class UIMessageBoxView : UIViewBase
    {
        /// <summary>
        /// Any reference assigned in the Inspector is kept as it is, because InitUI only looks up
        /// fields that are still null.
        /// </summary>
        [SerializeField]
        public Image image;
        [SerializeField]
        public Image bg_image;
        [SerializeField]
        public Image header_image;
        [SerializeField]
        public Image bg2_image;
        [SerializeField]
        public Image btn_close_image;
        [SerializeField]
        public Button btn_close_button;
        [SerializeField]
        public Text btn_close_text_text;
        [SerializeField]
        public Text lab_title_text;
        [SerializeField]
        public Text lab_text_text;
        [SerializeField]
        public Image btn_sure_image;
        [SerializeField]
        public Button btn_sure_button;
        [SerializeField]
        public Text btn_sure_text_text;
        [SerializeField]
        public Image btn_cancel_image;
        [SerializeField]
        public Button btn_cancel_button;
        [SerializeField]
        public Text btn_cancel_text_text;
        [SerializeField]
        public Image btn_sure2_image;
        [SerializeField]
        public Button btn_sure2_button;
        [SerializeField]
        public Text btn_sure2_text_text;

        /// <summary>
        /// Each callback receives the GameObject that the click trigger passes to the matching
        /// handler, and it may be left null.
        /// </summary>
        public Action<GameObject> btncloseClickedCallback;
        public Action<GameObject> btnsureClickedCallback;
        public Action<GameObject> btncancelClickedCallback;
        public Action<GameObject> btnsure2ClickedCallback;

        /// <summary>
        /// InitUI must run before AddEvent, because AddEvent reads btn_*_button.gameObject, so all
        /// four buttons must be resolved by that point.
        /// </summary>
        void Awake()
        {
            InitUI();
            AddEvent();
        }

        void InitUI()
        {
            // The root Image is read from this object itself, while every other part is searched
            // for below it by path.
            if (image == null)
            {
                image = transform.GetComponent<Image>();
            }
            if (bg_image == null)
            {
                bg_image = UIUtils.Find<Image>(transform, "Bg");
            }
            if (header_image == null)
            {
                header_image = UIUtils.Find<Image>(transform, "Header");
            }
            if (bg2_image == null)
            {
                bg2_image = UIUtils.Find<Image>(transform, "Bg2");
            }
            if (btn_close_image == null)
            {
                btn_close_image = UIUtils.Find<Image>(transform, "btn_close");
            }
            // The Image and the Button of each button come from the same child path, such as
            // "btn_close", so both components are expected on one object.
            if (btn_close_button == null)
            {
                btn_close_button = UIUtils.Find<Button>(transform, "btn_close");
            }
            if (btn_close_text_text == null)
            {
                // A button's label is the child named "Text" under that button, so the path is
                // "btn_close/Text".
                btn_close_text_text = UIUtils.Find<Text>(transform, "btn_close/Text");
            }
            if (lab_title_text == null)
            {
                lab_title_text = UIUtils.Find<Text>(transform, "lab_title");
            }
            if (lab_text_text == null)
            {
                lab_text_text = UIUtils.Find<Text>(transform, "lab_text");
            }
            if (btn_sure_image == null)
            {
                btn_sure_image = UIUtils.Find<Image>(transform, "btn_sure");
            }
            if (btn_sure_button == null)
            {
                btn_sure_button = UIUtils.Find<Button>(transform, "btn_sure");
            }
            if (btn_sure_text_text == null)
            {
                btn_sure_text_text = UIUtils.Find<Text>(transform, "btn_sure/Text");
            }
            if (btn_cancel_image == null)
            {
                btn_cancel_image = UIUtils.Find<Image>(transform, "btn_cancel");
            }
            if (btn_cancel_button == null)
            {
                btn_cancel_button = UIUtils.Find<Button>(transform, "btn_cancel");
            }
            if (btn_cancel_text_text == null)
            {
                btn_cancel_text_text = UIUtils.Find<Text>(transform, "btn_cancel/Text");
            }
            if (btn_sure2_image == null)
            {
                btn_sure2_image = UIUtils.Find<Image>(transform, "btn_sure2");
            }
            if (btn_sure2_button == null)
            {
                btn_sure2_button = UIUtils.Find<Button>(transform, "btn_sure2");
            }
            if (btn_sure2_text_text == null)
            {
                btn_sure2_text_text = UIUtils.Find<Text>(transform, "btn_sure2/Text");
            }
        }

        /// <summary>
        /// The triggers are added once, from Awake, and each one is bound to a private handler
        /// rather than to a callback field, so a callback assigned later still takes effect.
        /// </summary>
        void AddEvent()
        {
            UIInterfaceScript.AddClickEventTrigger(btn_close_button.gameObject, OnBtncloseClicked);
            UIInterfaceScript.AddClickEventTrigger(btn_sure_button.gameObject, OnBtnsureClicked);
            UIInterfaceScript.AddClickEventTrigger(btn_cancel_button.gameObject, OnBtncancelClicked);
            UIInterfaceScript.AddClickEventTrigger(btn_sure2_button.gameObject, OnBtnsure2Clicked);
        }

        /// <summary>
        /// If no callback is assigned, the click does nothing.
        /// </summary>
        void OnBtncloseClicked(GameObject go)
        {
            if (btncloseClickedCallback != null)
            {
                btncloseClickedCallback(go);
            }
        }
        void OnBtnsureClicked(GameObject go)
        {
            if (btnsureClickedCallback != null)
            {
                btnsureClickedCallback(go);
            }
        }
        void OnBtncancelClicked(GameObject go)
        {
            if (btncancelClickedCallback != null)
            {
                btncancelClickedCallback(go);
            }
        }
        /// <summary>
        /// btn_sure2 has its own callback, apart from btn_sure, so the two confirm buttons can lead
        /// to different results.
        /// </summary>
        void OnBtnsure2Clicked(GameObject go)
        {
            if (btnsure2ClickedCallback != null)
            {
                btnsure2ClickedCallback(go);
            }
        }
    }
}
