/*
 * Connects a pre-match form window built with Unity UI to its child components, and passes the
 * changes on its two toggles and the clicks on one button to callbacks that other code can assign.
 * When the component wakes, Awake resolves each serialized reference that the inspector left
 * empty. It takes the reference either from a component on this same object or from one found at a
 * fixed child path. Awake then attaches listeners to the resolved toggles and button. Those
 * listeners read the public callback fields only when an event fires, so owners may assign or swap
 * callbacks at any time after creation; a callback left unassigned turns its event into a no-op.
 */
using System;
using UnityEngine;       //Canvas需添加这个命名空间
using UnityEngine.UI;    //Image，Button等组件需要添加这个命名空间
namespace Eel.UGUI
{
    /// <summary>
    /// Holds one public serialized field for each UI component of the window. Each field name is
    /// the component's lower-cased child path with '/' turned into '_' and the component type
    /// appended. For example, the Image at "BanInfo/List/TeamAName/InputField" becomes
    /// baninfo_list_teamaname_inputfield_image. A field linked in the inspector is kept as it is,
    /// and only empty ones are searched for, so an inspector link makes that field independent of
    /// the child's name and place in the hierarchy.
    /// </summary>
    public class UIPreMatchWindowView : UIViewBase
    {
        /// <summary>
        /// UI组件
        /// </summary>
        [SerializeField] public UnityEngine.UI.Image image/*Image*/;
        /// <summary>
        /// Refers to a component of this same class; InitUI fills it with GetComponent on this
        /// object, which yields this instance when it is the only one of its kind attached.
        /// </summary>
        [SerializeField] public UIPreMatchWindowView uiprematchwindowview/*UIPreMatchWindowView*/;
        /// <summary>
        /// Like the other child fields, this is filled from a path under this window's transform
        /// when the inspector leaves it empty; this one is looked up at "Bg".
        /// </summary>
        [SerializeField] public UnityEngine.UI.Image bg_image/*Image*/;
        /// <summary>
        /// The label Text sits on the "IsT" object itself, while the toggle and its parts live on
        /// its "Toggle" child below.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Text ist_text/*Text*/;
        /// <summary>
        /// The first of the two toggles whose value changes are passed on; its GameObject is what
        /// istToggleToggleClickedCallback receives as its first argument.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Toggle ist_toggle_toggle/*Toggle*/;
        [SerializeField] public UnityEngine.UI.Image ist_toggle_background_image/*Image*/;
        [SerializeField] public UnityEngine.UI.Image ist_toggle_background_checkmark_image/*Image*/;
        [SerializeField] public UnityEngine.UI.Text ist_toggle_label_text/*Text*/;
        /// <summary>
        /// Section heading at "PlayerInfo"; the list container below hangs off this object as
        /// "PlayerInfo/List".
        /// </summary>
        [SerializeField] public UnityEngine.UI.Text playerinfo_text/*Text*/;
        /// <summary>
        /// Layout group on the "PlayerInfo/List" container. Each entry below sits under it as
        /// "PlayerInfo/List/&lt;Entry&gt;" and has a label Text, an "InputField" child, and that
        /// field's Placeholder and Text children. Produce is the exception and holds a toggle
        /// instead.
        /// </summary>
        [SerializeField] public UnityEngine.UI.VerticalLayoutGroup playerinfo_list_verticallayoutgroup/*VerticalLayoutGroup*/;
        /// <summary>
        /// The ID entry's label. The next four fields complete the entry, and the same five-field
        /// pattern repeats for TID, BookId, Chapter, Section, GameID, Name, VIP, Score, TeamName,
        /// StudyInfo, CourseId and LessonsId.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_id_text/*Text*/;
        /// <summary>
        /// This Image and the InputField on the next line come from one and the same path, because
        /// both components sit on the entry's single "InputField" GameObject.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_id_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_id_inputfield_inputfield/*InputField*/;
        /// <summary>
        /// Placeholder and Text are the two children of each entry's InputField object, found by
        /// appending "/Placeholder" and "/Text" to the field's path.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_id_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_id_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_tid_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_tid_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_tid_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_tid_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_tid_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_bookid_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_bookid_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_bookid_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_bookid_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_bookid_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_chapter_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_chapter_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_chapter_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_chapter_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_chapter_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_section_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_section_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_section_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_section_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_section_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_gameid_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_gameid_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_gameid_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_gameid_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_gameid_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_name_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_name_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_name_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_name_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_name_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_vip_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_vip_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_vip_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_vip_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_vip_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_score_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_score_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_score_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_score_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_score_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_teamname_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_teamname_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_teamname_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_teamname_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_teamname_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_studyinfo_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_studyinfo_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_studyinfo_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_studyinfo_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_studyinfo_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_courseid_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_courseid_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_courseid_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_courseid_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_courseid_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_lessonsid_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_lessonsid_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField playerinfo_list_lessonsid_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_lessonsid_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_lessonsid_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_produce_text/*Text*/;
        /// <summary>
        /// The second toggle that is passed on; its GameObject is the first argument of
        /// playerinfoListProduceToggleToggleClickedCallback.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Toggle playerinfo_list_produce_toggle_toggle/*Toggle*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_produce_toggle_background_image/*Image*/;
        [SerializeField] public UnityEngine.UI.Image playerinfo_list_produce_toggle_background_checkmark_image/*Image*/;
        [SerializeField] public UnityEngine.UI.Text playerinfo_list_produce_toggle_label_text/*Text*/;
        /// <summary>
        /// Section heading at "BanInfo"; its list follows the same label, InputField, Placeholder
        /// and Text layout as PlayerInfo.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Text baninfo_text/*Text*/;
        /// <summary>
        /// Container for four BanInfo entries: a name and a score for team A, then the same pair
        /// for team B.
        /// </summary>
        [SerializeField] public UnityEngine.UI.VerticalLayoutGroup baninfo_list_verticallayoutgroup/*VerticalLayoutGroup*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teamaname_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image baninfo_list_teamaname_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField baninfo_list_teamaname_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teamaname_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teamaname_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teamascore_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image baninfo_list_teamascore_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField baninfo_list_teamascore_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teamascore_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teamascore_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teambname_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image baninfo_list_teambname_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField baninfo_list_teambname_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teambname_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teambname_inputfield_text_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teambscore_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Image baninfo_list_teambscore_inputfield_image/*Image*/;
        [SerializeField] public UnityEngine.UI.InputField baninfo_list_teambscore_inputfield_inputfield/*InputField*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teambscore_inputfield_placeholder_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Text baninfo_list_teambscore_inputfield_text_text/*Text*/;
        /// <summary>
        /// The Image and the Button on the next line are both taken from the single "MatchButton"
        /// object.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Image matchbutton_image/*Image*/;
        /// <summary>
        /// Clicks reach matchbuttonClickedCallback through a click trigger attached to this
        /// button's GameObject, not through the Button's own onClick event.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Button matchbutton_button/*Button*/;
        [SerializeField] public UnityEngine.UI.Text matchbutton_text_text/*Text*/;
        /// <summary>
        /// Plain text at the top-level path "ServerInfo", with no listener attached.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Text serverinfo_text/*Text*/;
        /// <summary>
        /// The Mask image and its Tip child form one group. The Tip object supplies both the Text
        /// and the Shadow that follow.
        /// </summary>
        [SerializeField] public UnityEngine.UI.Image mask_image/*Image*/;
        [SerializeField] public UnityEngine.UI.Text mask_tip_text/*Text*/;
        [SerializeField] public UnityEngine.UI.Shadow mask_tip_shadow/*Shadow*/;
        /// <summary>
        /// 回调事件
        /// </summary>
        public Action<GameObject, bool> istToggleToggleClickedCallback;
        /// <summary>
        /// Invoked with the produce toggle's GameObject and its new isOn value. Because this is a
        /// public field, assigning it with = replaces any earlier handler, while += chains handlers
        /// together.
        /// </summary>
        public Action<GameObject, bool> playerinfoListProduceToggleToggleClickedCallback;
        /// <summary>
        /// Invoked with the GameObject that the click trigger reports, which is the one registered
        /// for matchbutton_button in AddEvent.
        /// </summary>
        public Action<GameObject> matchbuttonClickedCallback;

        /// <summary>
        /// Unity calls Awake once per component instance, so the lookups and the listener
        /// registration happen a single time. The order matters: AddEvent dereferences three fields
        /// that InitUI fills. Running AddEvent first would hit null references whenever those
        /// fields had not been set in the inspector.
        /// </summary>
        private void Awake()
        {
            // Must run before AddEvent. Each lookup fills a field only if it is still null, so
            // references set in the inspector are kept.
            InitUI();
            // Requires ist_toggle_toggle, playerinfo_list_produce_toggle_toggle and
            // matchbutton_button to be resolved by now. If any of them is still null, AddEvent
            // throws partway through, and the listeners after that point are not registered.
            AddEvent();
        }

        /// <summary>
        /// 初始化UI组件成员
        /// </summary>
        private void InitUI()
        {
            // Unity overrides == for its objects, so a reference to a destroyed component also
            // counts as null here and is looked up again.
            if (image == null)
            {
                // The Image on the window's own object, not on a child, so GetComponent is used
                // instead of a path search.
                image = this.transform.GetComponent<Image>();
            }
            if (uiprematchwindowview == null)
            {
                // GetComponent returns the first matching component on this object; with a single
                // UIPreMatchWindowView attached, that is this instance.
                uiprematchwindowview = this.transform.GetComponent<UIPreMatchWindowView>();
            }
            if (bg_image == null)
            {
                // Each path is passed together with this window's transform and names nested
                // children separated by '/'. For example, "IsT/Toggle/Background" is the
                // Background child of Toggle, which is under IsT.
                bg_image = UIUtils.Find<Image>( base.transform, "Bg" );
            }
            if (ist_text == null)
            {
                // The label Text on "IsT" is a separate object from the toggle below it, so
                // changing the label never touches the toggle lookup.
                ist_text = UIUtils.Find<Text>( base.transform, "IsT" );
            }
            if (ist_toggle_toggle == null)
            {
                // This toggle has to resolve, because AddEvent subscribes to it without a null
                // check.
                ist_toggle_toggle = UIUtils.Find<Toggle>( base.transform, "IsT/Toggle" );
            }
            if (ist_toggle_background_image == null)
            {
                ist_toggle_background_image = UIUtils.Find<Image>( base.transform, "IsT/Toggle/Background" );
            }
            if (ist_toggle_background_checkmark_image == null)
            {
                // The Checkmark image is a child of Background, two levels below the toggle
                // itself.
                ist_toggle_background_checkmark_image = UIUtils.Find<Image>( base.transform, "IsT/Toggle/Background/Checkmark" );
            }
            if (ist_toggle_label_text == null)
            {
                ist_toggle_label_text = UIUtils.Find<Text>( base.transform, "IsT/Toggle/Label" );
            }
            if (playerinfo_text == null)
            {
                playerinfo_text = UIUtils.Find<Text>( base.transform, "PlayerInfo" );
            }
            if (playerinfo_list_verticallayoutgroup == null)
            {
                // The list container and all of its entries share the "PlayerInfo/List" prefix.
                // Renaming that object in the hierarchy affects each lookup from here through
                // Produce unless those fields are linked in the inspector.
                playerinfo_list_verticallayoutgroup = UIUtils.Find<VerticalLayoutGroup>( base.transform, "PlayerInfo/List" );
            }
            if (playerinfo_list_id_text == null)
            {
                playerinfo_list_id_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/ID" );
            }
            if (playerinfo_list_id_inputfield_image == null)
            {
                // The Image and the InputField for this entry both come from
                // "PlayerInfo/List/ID/InputField", because both components sit on that one
                // GameObject. The next lookup repeats the path with a different component type.
                playerinfo_list_id_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/ID/InputField" );
            }
            if (playerinfo_list_id_inputfield_inputfield == null)
            {
                playerinfo_list_id_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/ID/InputField" );
            }
            if (playerinfo_list_id_inputfield_placeholder_text == null)
            {
                // The same pair of Placeholder and Text lookups repeats for each text entry below,
                // always under that entry's InputField path.
                playerinfo_list_id_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/ID/InputField/Placeholder" );
            }
            if (playerinfo_list_id_inputfield_text_text == null)
            {
                playerinfo_list_id_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/ID/InputField/Text" );
            }
            if (playerinfo_list_tid_text == null)
            {
                // TID is a separate entry from ID; the path segment, not the label's text, decides
                // which object each field receives.
                playerinfo_list_tid_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/TID" );
            }
            if (playerinfo_list_tid_inputfield_image == null)
            {
                playerinfo_list_tid_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/TID/InputField" );
            }
            if (playerinfo_list_tid_inputfield_inputfield == null)
            {
                playerinfo_list_tid_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/TID/InputField" );
            }
            if (playerinfo_list_tid_inputfield_placeholder_text == null)
            {
                playerinfo_list_tid_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/TID/InputField/Placeholder" );
            }
            if (playerinfo_list_tid_inputfield_text_text == null)
            {
                playerinfo_list_tid_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/TID/InputField/Text" );
            }
            // Each lookup assigns its own field and depends on no other, so the order of these
            // blocks has no effect on the result.
            if (playerinfo_list_bookid_text == null)
            {
                playerinfo_list_bookid_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/BookId" );
            }
            if (playerinfo_list_bookid_inputfield_image == null)
            {
                playerinfo_list_bookid_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/BookId/InputField" );
            }
            if (playerinfo_list_bookid_inputfield_inputfield == null)
            {
                playerinfo_list_bookid_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/BookId/InputField" );
            }
            if (playerinfo_list_bookid_inputfield_placeholder_text == null)
            {
                playerinfo_list_bookid_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/BookId/InputField/Placeholder" );
            }
            if (playerinfo_list_bookid_inputfield_text_text == null)
            {
                playerinfo_list_bookid_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/BookId/InputField/Text" );
            }
            if (playerinfo_list_chapter_text == null)
            {
                playerinfo_list_chapter_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Chapter" );
            }
            if (playerinfo_list_chapter_inputfield_image == null)
            {
                playerinfo_list_chapter_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/Chapter/InputField" );
            }
            if (playerinfo_list_chapter_inputfield_inputfield == null)
            {
                playerinfo_list_chapter_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/Chapter/InputField" );
            }
            if (playerinfo_list_chapter_inputfield_placeholder_text == null)
            {
                playerinfo_list_chapter_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Chapter/InputField/Placeholder" );
            }
            if (playerinfo_list_chapter_inputfield_text_text == null)
            {
                playerinfo_list_chapter_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Chapter/InputField/Text" );
            }
            if (playerinfo_list_section_text == null)
            {
                playerinfo_list_section_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Section" );
            }
            if (playerinfo_list_section_inputfield_image == null)
            {
                playerinfo_list_section_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/Section/InputField" );
            }
            if (playerinfo_list_section_inputfield_inputfield == null)
            {
                playerinfo_list_section_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/Section/InputField" );
            }
            if (playerinfo_list_section_inputfield_placeholder_text == null)
            {
                playerinfo_list_section_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Section/InputField/Placeholder" );
            }
            if (playerinfo_list_section_inputfield_text_text == null)
            {
                playerinfo_list_section_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Section/InputField/Text" );
            }
            if (playerinfo_list_gameid_text == null)
            {
                playerinfo_list_gameid_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/GameID" );
            }
            if (playerinfo_list_gameid_inputfield_image == null)
            {
                playerinfo_list_gameid_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/GameID/InputField" );
            }
            if (playerinfo_list_gameid_inputfield_inputfield == null)
            {
                // GameID follows the same five-lookup pattern: label, then Image and InputField
                // from one path, then Placeholder and Text.
                playerinfo_list_gameid_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/GameID/InputField" );
            }
            if (playerinfo_list_gameid_inputfield_placeholder_text == null)
            {
                playerinfo_list_gameid_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/GameID/InputField/Placeholder" );
            }
            if (playerinfo_list_gameid_inputfield_text_text == null)
            {
                playerinfo_list_gameid_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/GameID/InputField/Text" );
            }
            if (playerinfo_list_name_text == null)
            {
                playerinfo_list_name_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Name" );
            }
            if (playerinfo_list_name_inputfield_image == null)
            {
                playerinfo_list_name_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/Name/InputField" );
            }
            if (playerinfo_list_name_inputfield_inputfield == null)
            {
                playerinfo_list_name_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/Name/InputField" );
            }
            if (playerinfo_list_name_inputfield_placeholder_text == null)
            {
                playerinfo_list_name_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Name/InputField/Placeholder" );
            }
            if (playerinfo_list_name_inputfield_text_text == null)
            {
                playerinfo_list_name_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Name/InputField/Text" );
            }
            if (playerinfo_list_vip_text == null)
            {
                playerinfo_list_vip_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/VIP" );
            }
            if (playerinfo_list_vip_inputfield_image == null)
            {
                playerinfo_list_vip_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/VIP/InputField" );
            }
            if (playerinfo_list_vip_inputfield_inputfield == null)
            {
                playerinfo_list_vip_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/VIP/InputField" );
            }
            if (playerinfo_list_vip_inputfield_placeholder_text == null)
            {
                playerinfo_list_vip_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/VIP/InputField/Placeholder" );
            }
            if (playerinfo_list_vip_inputfield_text_text == null)
            {
                playerinfo_list_vip_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/VIP/InputField/Text" );
            }
            if (playerinfo_list_score_text == null)
            {
                playerinfo_list_score_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Score" );
            }
            if (playerinfo_list_score_inputfield_image == null)
            {
                playerinfo_list_score_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/Score/InputField" );
            }
            if (playerinfo_list_score_inputfield_inputfield == null)
            {
                playerinfo_list_score_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/Score/InputField" );
            }
            if (playerinfo_list_score_inputfield_placeholder_text == null)
            {
                playerinfo_list_score_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Score/InputField/Placeholder" );
            }
            if (playerinfo_list_score_inputfield_text_text == null)
            {
                playerinfo_list_score_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Score/InputField/Text" );
            }
            if (playerinfo_list_teamname_text == null)
            {
                playerinfo_list_teamname_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/TeamName" );
            }
            if (playerinfo_list_teamname_inputfield_image == null)
            {
                playerinfo_list_teamname_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/TeamName/InputField" );
            }
            if (playerinfo_list_teamname_inputfield_inputfield == null)
            {
                // The TeamName entry's InputField belongs to the PlayerInfo list and is distinct
                // from the two team name fields under BanInfo further down.
                playerinfo_list_teamname_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/TeamName/InputField" );
            }
            if (playerinfo_list_teamname_inputfield_placeholder_text == null)
            {
                playerinfo_list_teamname_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/TeamName/InputField/Placeholder" );
            }
            if (playerinfo_list_teamname_inputfield_text_text == null)
            {
                playerinfo_list_teamname_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/TeamName/InputField/Text" );
            }
            if (playerinfo_list_studyinfo_text == null)
            {
                playerinfo_list_studyinfo_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/StudyInfo" );
            }
            if (playerinfo_list_studyinfo_inputfield_image == null)
            {
                playerinfo_list_studyinfo_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/StudyInfo/InputField" );
            }
            if (playerinfo_list_studyinfo_inputfield_inputfield == null)
            {
                playerinfo_list_studyinfo_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/StudyInfo/InputField" );
            }
            if (playerinfo_list_studyinfo_inputfield_placeholder_text == null)
            {
                playerinfo_list_studyinfo_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/StudyInfo/InputField/Placeholder" );
            }
            if (playerinfo_list_studyinfo_inputfield_text_text == null)
            {
                playerinfo_list_studyinfo_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/StudyInfo/InputField/Text" );
            }
            if (playerinfo_list_courseid_text == null)
            {
                playerinfo_list_courseid_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/CourseId" );
            }
            if (playerinfo_list_courseid_inputfield_image == null)
            {
                playerinfo_list_courseid_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/CourseId/InputField" );
            }
            if (playerinfo_list_courseid_inputfield_inputfield == null)
            {
                playerinfo_list_courseid_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/CourseId/InputField" );
            }
            if (playerinfo_list_courseid_inputfield_placeholder_text == null)
            {
                playerinfo_list_courseid_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/CourseId/InputField/Placeholder" );
            }
            if (playerinfo_list_courseid_inputfield_text_text == null)
            {
                playerinfo_list_courseid_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/CourseId/InputField/Text" );
            }
            if (playerinfo_list_lessonsid_text == null)
            {
                playerinfo_list_lessonsid_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/LessonsId" );
            }
            if (playerinfo_list_lessonsid_inputfield_image == null)
            {
                playerinfo_list_lessonsid_inputfield_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/LessonsId/InputField" );
            }
            if (playerinfo_list_lessonsid_inputfield_inputfield == null)
            {
                // LessonsId is the last text entry in the PlayerInfo list; Produce, which follows,
                // has a toggle instead of an input field.
                playerinfo_list_lessonsid_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "PlayerInfo/List/LessonsId/InputField" );
            }
            if (playerinfo_list_lessonsid_inputfield_placeholder_text == null)
            {
                playerinfo_list_lessonsid_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/LessonsId/InputField/Placeholder" );
            }
            if (playerinfo_list_lessonsid_inputfield_text_text == null)
            {
                playerinfo_list_lessonsid_inputfield_text_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/LessonsId/InputField/Text" );
            }
            if (playerinfo_list_produce_text == null)
            {
                playerinfo_list_produce_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Produce" );
            }
            if (playerinfo_list_produce_toggle_toggle == null)
            {
                // The second toggle that AddEvent subscribes to without a check, at
                // "PlayerInfo/List/Produce/Toggle"; it has to resolve for the same reason as the
                // IsT toggle.
                playerinfo_list_produce_toggle_toggle = UIUtils.Find<Toggle>( base.transform, "PlayerInfo/List/Produce/Toggle" );
            }
            if (playerinfo_list_produce_toggle_background_image == null)
            {
                playerinfo_list_produce_toggle_background_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/Produce/Toggle/Background" );
            }
            if (playerinfo_list_produce_toggle_background_checkmark_image == null)
            {
                // The produce toggle's parts mirror those of the IsT toggle: Background, Checkmark
                // under Background, and Label, each addressed from the toggle's path.
                playerinfo_list_produce_toggle_background_checkmark_image = UIUtils.Find<Image>( base.transform, "PlayerInfo/List/Produce/Toggle/Background/Checkmark" );
            }
            if (playerinfo_list_produce_toggle_label_text == null)
            {
                playerinfo_list_produce_toggle_label_text = UIUtils.Find<Text>( base.transform, "PlayerInfo/List/Produce/Toggle/Label" );
            }
            if (baninfo_text == null)
            {
                // The BanInfo section begins here. Its lookups repeat the label, InputField,
                // Placeholder and Text pattern for TeamAName, TeamAScore, TeamBName and
                // TeamBScore.
                baninfo_text = UIUtils.Find<Text>( base.transform, "BanInfo" );
            }
            if (baninfo_list_verticallayoutgroup == null)
            {
                baninfo_list_verticallayoutgroup = UIUtils.Find<VerticalLayoutGroup>( base.transform, "BanInfo/List" );
            }
            if (baninfo_list_teamaname_text == null)
            {
                // "TeamAName" in the path is the source of the lower-cased field name teamaname,
                // following the same naming rule as every field.
                baninfo_list_teamaname_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamAName" );
            }
            if (baninfo_list_teamaname_inputfield_image == null)
            {
                baninfo_list_teamaname_inputfield_image = UIUtils.Find<Image>( base.transform, "BanInfo/List/TeamAName/InputField" );
            }
            if (baninfo_list_teamaname_inputfield_inputfield == null)
            {
                baninfo_list_teamaname_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "BanInfo/List/TeamAName/InputField" );
            }
            if (baninfo_list_teamaname_inputfield_placeholder_text == null)
            {
                baninfo_list_teamaname_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamAName/InputField/Placeholder" );
            }
            if (baninfo_list_teamaname_inputfield_text_text == null)
            {
                baninfo_list_teamaname_inputfield_text_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamAName/InputField/Text" );
            }
            if (baninfo_list_teamascore_text == null)
            {
                baninfo_list_teamascore_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamAScore" );
            }
            if (baninfo_list_teamascore_inputfield_image == null)
            {
                baninfo_list_teamascore_inputfield_image = UIUtils.Find<Image>( base.transform, "BanInfo/List/TeamAScore/InputField" );
            }
            if (baninfo_list_teamascore_inputfield_inputfield == null)
            {
                baninfo_list_teamascore_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "BanInfo/List/TeamAScore/InputField" );
            }
            if (baninfo_list_teamascore_inputfield_placeholder_text == null)
            {
                baninfo_list_teamascore_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamAScore/InputField/Placeholder" );
            }
            if (baninfo_list_teamascore_inputfield_text_text == null)
            {
                baninfo_list_teamascore_inputfield_text_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamAScore/InputField/Text" );
            }
            if (baninfo_list_teambname_text == null)
            {
                // Team B entries use the same layout as team A's, only with "TeamB" in place of
                // "TeamA" in each path.
                baninfo_list_teambname_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamBName" );
            }
            if (baninfo_list_teambname_inputfield_image == null)
            {
                baninfo_list_teambname_inputfield_image = UIUtils.Find<Image>( base.transform, "BanInfo/List/TeamBName/InputField" );
            }
            if (baninfo_list_teambname_inputfield_inputfield == null)
            {
                baninfo_list_teambname_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "BanInfo/List/TeamBName/InputField" );
            }
            if (baninfo_list_teambname_inputfield_placeholder_text == null)
            {
                baninfo_list_teambname_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamBName/InputField/Placeholder" );
            }
            if (baninfo_list_teambname_inputfield_text_text == null)
            {
                baninfo_list_teambname_inputfield_text_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamBName/InputField/Text" );
            }
            if (baninfo_list_teambscore_text == null)
            {
                baninfo_list_teambscore_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamBScore" );
            }
            if (baninfo_list_teambscore_inputfield_image == null)
            {
                baninfo_list_teambscore_inputfield_image = UIUtils.Find<Image>( base.transform, "BanInfo/List/TeamBScore/InputField" );
            }
            if (baninfo_list_teambscore_inputfield_inputfield == null)
            {
                baninfo_list_teambscore_inputfield_inputfield = UIUtils.Find<InputField>( base.transform, "BanInfo/List/TeamBScore/InputField" );
            }
            if (baninfo_list_teambscore_inputfield_placeholder_text == null)
            {
                baninfo_list_teambscore_inputfield_placeholder_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamBScore/InputField/Placeholder" );
            }
            if (baninfo_list_teambscore_inputfield_text_text == null)
            {
                baninfo_list_teambscore_inputfield_text_text = UIUtils.Find<Text>( base.transform, "BanInfo/List/TeamBScore/InputField/Text" );
            }
            if (matchbutton_image == null)
            {
                // The MatchButton object carries both the Image and the Button, so both lookups
                // use the same path.
                matchbutton_image = UIUtils.Find<Image>( base.transform, "MatchButton" );
            }
            if (matchbutton_button == null)
            {
                // This button has to resolve, because AddEvent reads its gameObject without a
                // check.
                matchbutton_button = UIUtils.Find<Button>( base.transform, "MatchButton" );
            }
            if (matchbutton_text_text == null)
            {
                matchbutton_text_text = UIUtils.Find<Text>( base.transform, "MatchButton/Text" );
            }
            if (serverinfo_text == null)
            {
                serverinfo_text = UIUtils.Find<Text>( base.transform, "ServerInfo" );
            }
            if (mask_image == null)
            {
                // The Mask group ends the hierarchy. The last two lookups share the "Mask/Tip"
                // path because that object holds both a Text and a Shadow.
                mask_image = UIUtils.Find<Image>( base.transform, "Mask" );
            }
            if (mask_tip_text == null)
            {
                mask_tip_text = UIUtils.Find<Text>( base.transform, "Mask/Tip" );
            }
            if (mask_tip_shadow == null)
            {
                // This is the last lookup. Nothing in this class retries a lookup later, so a
                // field still null here stays null unless other code assigns it.
                mask_tip_shadow = UIUtils.Find<Shadow>( base.transform, "Mask/Tip" );
            }
        }
        /// <summary>
        /// 添加解释器生成的代码中的事件处理函数
        /// </summary>
        private void AddEvent()
        {
            // UGUI raises onValueChanged whenever isOn changes, whether through a click or through
            // code setting isOn, so the callback also fires for changes made in code.
            ist_toggle_toggle.onValueChanged.AddListener(OnIstToggleValueChanged);
            // The produce toggle is wired the same way. Unity passes only the new value, so the
            // handler adds the toggle's GameObject itself.
            playerinfo_list_produce_toggle_toggle.onValueChanged.AddListener(OnPlayerinfoListProduceToggleValueChanged);
            // The match button is wired through UIInterfaceScript.AddClickEventTrigger using its
            // GameObject, and the handler receives a GameObject back.
            UIInterfaceScript.AddClickEventTrigger(matchbutton_button.gameObject, OnMatchbuttonClicked);
        }
        /// <summary>
        /// Passes on the IsT toggle's new value. The null check lets the event go by silently when
        /// no handler is assigned, so a change before the owner sets the callback does not fail.
        /// </summary>
        private void OnIstToggleValueChanged(bool isOn)
        {
            if (istToggleToggleClickedCallback != null)
            {
                // Sends ist_toggle_toggle's own object as the first argument, so one handler
                // shared by both toggles can tell them apart by it.
                istToggleToggleClickedCallback(ist_toggle_toggle.gameObject, isOn);
            }
        }
        /// <summary>
        /// The same forwarding for the produce toggle, through its own callback field; changing one
        /// toggle never invokes the other toggle's callback.
        /// </summary>
        private void OnPlayerinfoListProduceToggleValueChanged(bool isOn)
        {
            if (playerinfoListProduceToggleToggleClickedCallback != null)
            {
                // The GameObject argument here is always the produce toggle's, whatever caused the
                // value change.
                playerinfoListProduceToggleToggleClickedCallback(playerinfo_list_produce_toggle_toggle.gameObject, isOn);
            }
        }
        /// <summary>
        /// Receives the GameObject from the click trigger and passes it on unchanged, instead of
        /// substituting matchbutton_button's object.
        /// </summary>
        private void OnMatchbuttonClicked(UnityEngine.GameObject go)
        {
            // With no callback assigned, clicks on the match button do nothing beyond this check.
            if (matchbuttonClickedCallback != null)
            {
                matchbuttonClickedCallback(go);
            }
        }
    }
}
