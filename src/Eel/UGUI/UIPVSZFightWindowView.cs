/*
 * Binds the controls of a fight window hierarchy to typed fields, then forwards their clicks and
 * toggle changes to public callbacks that other code can assign. On Awake, InitUI runs first. It
 * keeps each reference already set by serialization and fills each one left null: the root Image
 * and this component come from the root object, and the rest come from a slash-separated child
 * path under this transform. AddEvent then registers one private handler per wired button and
 * toggle. Each handler reads its matching Action field only when the event fires and does nothing
 * while that field is null, so callbacks can be assigned, replaced or cleared at any time after
 * Awake.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Eel.UGUI;

namespace Eel.UGUI
{
	/// <summary>
	/// Attach this to the root of the window hierarchy. Every lookup in InitUI is relative to this
	/// object's transform, so the child names in those path strings must match the hierarchy. That
	/// includes the spaces in names such as "Fill Area" and the lowercase names such as "head",
	/// "bean", "ver", "bg", "game" and "word".
	/// </summary>
	public class UIPVSZFightWindowView : UIViewBase
	{
		/// <summary>
		/// Inspector assignments take precedence, because InitUI looks a field up only when it
		/// compares equal to null. Unity's overloaded == also treats a destroyed object as null, so
		/// a serialized reference to a destroyed component is looked up again rather than kept.
		/// </summary>
		[SerializeField] public Image image;
		/// <summary>
		/// InitUI resolves this with GetComponent on the root, so it refers back to this same view
		/// unless the Inspector assigned a different instance.
		/// </summary>
		[SerializeField] public UIPVSZFightWindowView uipvszfightwindowview;
		/// <summary>
		/// Four direct children of the root, each found by a single-segment path. AddEvent does not
		/// touch these display-only fields, so a missing child here does not stop the event wiring.
		/// </summary>
		[SerializeField] public Text countdown_text;
		[SerializeField] public Text title_text;
		[SerializeField] public Image drop_image;
		[SerializeField] public Image plantchange_image;
		/// <summary>
		/// The Image, Button and label all come from the CreateButton node and its Text child. Only
		/// the Button is wired, through its GameObject, to OnCreatebuttonClicked.
		/// </summary>
		[SerializeField] public Image createbutton_image;
		[SerializeField] public Button createbutton_button;
		[SerializeField] public Text createbutton_text_text;
		/// <summary>
		/// The TestButton group has the same layout as CreateButton. Its Button is the one AddEvent
		/// wires to OnTestbuttonClicked.
		/// </summary>
		[SerializeField] public Image testbutton_image;
		[SerializeField] public Button testbutton_button;
		[SerializeField] public Text testbutton_text_text;
		/// <summary>
		/// In the SelectPlants panel, only the single PlantItem node at the path
		/// SelectPlants/Hor/PlantItem is bound. Three components are taken from it: Image,
		/// UIPlantItemView and BasicUnityStrategy. This view registers no click handler for that
		/// item.
		/// </summary>
		[SerializeField] public Image selectplants_image;
		[SerializeField] public Text selectplants_tip_text;
		[SerializeField] public Image selectplants_tip_image_image;
		[SerializeField] public HorizontalLayoutGroup selectplants_hor_horizontallayoutgroup;
		[SerializeField] public Image selectplants_hor_plantitem_image;
		[SerializeField] public UIPlantItemView selectplants_hor_plantitem_uiplantitemview;
		[SerializeField] public BasicUnityStrategy selectplants_hor_plantitem_basicunitystrategy;
		/// <summary>
		/// Team A and team B mirror each other. Each has a panel Image and a button whose Score
		/// child supplies both a Text and a Shadow effect, plus a Name label. Each button goes to
		/// its own callback.
		/// </summary>
		[SerializeField] public Image teama_image;
		[SerializeField] public Image teama_teamabutton_image;
		[SerializeField] public Button teama_teamabutton_button;
		[SerializeField] public Text teama_teamabutton_score_text;
		[SerializeField] public Shadow teama_teamabutton_score_shadow;
		[SerializeField] public Text teama_teamabutton_name_text;
		[SerializeField] public Image teamb_image;
		[SerializeField] public Image teamb_teambbutton_image;
		[SerializeField] public Button teamb_teambbutton_button;
		[SerializeField] public Text teamb_teambbutton_score_text;
		[SerializeField] public Shadow teamb_teambbutton_score_shadow;
		[SerializeField] public Text teamb_teambbutton_name_text;
		/// <summary>
		/// In the BuyEquip panel, the EquipItem node in the Hor row carries an Image, a Button and
		/// a UIEquipItemView. Its Button is wired to buyequipHorEquipitemClickedCallback, and the
		/// handler passes on that item's GameObject.
		/// </summary>
		[SerializeField] public Image buyequip_image;
		[SerializeField] public Text buyequip_tip_text;
		[SerializeField] public Image buyequip_tip_image_image;
		[SerializeField] public Text buyequip_gold_text;
		[SerializeField] public HorizontalLayoutGroup buyequip_hor_horizontallayoutgroup;
		[SerializeField] public Image buyequip_hor_equipitem_image;
		[SerializeField] public Button buyequip_hor_equipitem_button;
		[SerializeField] public UIEquipItemView buyequip_hor_equipitem_uiequipitemview;
		/// <summary>
		/// Two separate text nodes directly under the root. Each is looked up on its own path, so
		/// either can exist without the other.
		/// </summary>
		[SerializeField] public Text preparetime_text;
		[SerializeField] public Text bigpreparetime_text;
		/// <summary>
		/// In the AnswerQuestion panel, the AnswerItem node in the Hor row carries both a
		/// UIPlantItemView and a UIAnswerItemView, alongside its Image and its Button. The Button
		/// is wired to answerquestionHorAnsweritemClickedCallback.
		/// </summary>
		[SerializeField] public Image answerquestion_image;
		[SerializeField] public Image answerquestion_bean_image;
		[SerializeField] public Text answerquestion_tip_text;
		[SerializeField] public HorizontalLayoutGroup answerquestion_hor_horizontallayoutgroup;
		[SerializeField] public Image answerquestion_hor_answeritem_image;
		[SerializeField] public Button answerquestion_hor_answeritem_button;
		[SerializeField] public UIPlantItemView answerquestion_hor_answeritem_uiplantitemview;
		[SerializeField] public UIAnswerItemView answerquestion_hor_answeritem_uiansweritemview;
		/// <summary>
		/// BeanButton has Text, Tip and Num labels and its own Hor row holding a lowercase "bean"
		/// image. That image is a different node from AnswerQuestion/Bean. Only the BeanButton
		/// Button is wired.
		/// </summary>
		[SerializeField] public Image answerquestion_beanbutton_image;
		[SerializeField] public Button answerquestion_beanbutton_button;
		[SerializeField] public Text answerquestion_beanbutton_text_text;
		[SerializeField] public Text answerquestion_beanbutton_tip_text;
		[SerializeField] public Text answerquestion_beanbutton_num_text;
		[SerializeField] public HorizontalLayoutGroup answerquestion_beanbutton_hor_horizontallayoutgroup;
		[SerializeField] public Image answerquestion_beanbutton_hor_bean_image;
		/// <summary>
		/// Angry is a Slider with the standard Unity slider children (Background, Fill Area/Fill
		/// and Handle Slide Area/Handle), a Bg image with a Num label, an Image, and a Button. The
		/// Button is wired to answerquestionAngryButtonClickedCallback.
		/// </summary>
		[SerializeField] public Slider answerquestion_angry_slider;
		[SerializeField] public Image answerquestion_angry_background_image;
		[SerializeField] public Image answerquestion_angry_fillarea_fill_image;
		[SerializeField] public Image answerquestion_angry_handleslidearea_handle_image;
		[SerializeField] public Image answerquestion_angry_bg_image;
		[SerializeField] public Text answerquestion_angry_bg_num_text;
		[SerializeField] public Image answerquestion_angry_button_image;
		[SerializeField] public Button answerquestion_angry_button_button;
		[SerializeField] public Text answerquestion_angry_button_text_text;
		[SerializeField] public Image answerquestion_angry_image_image;
		/// <summary>
		/// ZombieRight uses the same slider layout as Angry, with an Icon image in place of a
		/// button. Nothing here is wired to an event.
		/// </summary>
		[SerializeField] public Slider answerquestion_zombieright_slider;
		[SerializeField] public Image answerquestion_zombieright_background_image;
		[SerializeField] public Image answerquestion_zombieright_fillarea_fill_image;
		[SerializeField] public Image answerquestion_zombieright_handleslidearea_handle_image;
		[SerializeField] public Image answerquestion_zombieright_bg_image;
		[SerializeField] public Text answerquestion_zombieright_bg_num_text;
		[SerializeField] public Image answerquestion_zombieright_icon_image;
		/// <summary>
		/// TeacherUI holds three Toggles, each resolved with its Background, Checkmark and Label,
		/// plus four Buttons with Text labels. The toggles report through onValueChanged and the
		/// buttons through click triggers.
		/// </summary>
		[SerializeField] public Image teacherui_image;
		[SerializeField] public Toggle teacherui_chtoggle_toggle;
		[SerializeField] public Image teacherui_chtoggle_background_image;
		[SerializeField] public Image teacherui_chtoggle_background_checkmark_image;
		[SerializeField] public Text teacherui_chtoggle_label_text;
		[SerializeField] public Toggle teacherui_entoggle_toggle;
		[SerializeField] public Image teacherui_entoggle_background_image;
		[SerializeField] public Image teacherui_entoggle_background_checkmark_image;
		[SerializeField] public Text teacherui_entoggle_label_text;
		[SerializeField] public Toggle teacherui_soundtoggle_toggle;
		[SerializeField] public Image teacherui_soundtoggle_background_image;
		[SerializeField] public Image teacherui_soundtoggle_background_checkmark_image;
		[SerializeField] public Text teacherui_soundtoggle_label_text;
		[SerializeField] public Image teacherui_pausebutton_image;
		[SerializeField] public Button teacherui_pausebutton_button;
		[SerializeField] public Text teacherui_pausebutton_text_text;
		[SerializeField] public Image teacherui_ebutton_image;
		[SerializeField] public Button teacherui_ebutton_button;
		[SerializeField] public Text teacherui_ebutton_text_text;
		[SerializeField] public Image teacherui_soundbutton_image;
		[SerializeField] public Button teacherui_soundbutton_button;
		[SerializeField] public Text teacherui_soundbutton_text_text;
		[SerializeField] public Image teacherui_qbutton_image;
		[SerializeField] public Button teacherui_qbutton_button;
		[SerializeField] public Text teacherui_qbutton_text_text;
		/// <summary>
		/// In FightPlayersInfo, the Bg child holds a head image and several text labels.
		/// CloseButton is wired to fightplayersinfoClosebuttonClickedCallback.
		/// </summary>
		[SerializeField] public Image fightplayersinfo_image;
		[SerializeField] public Image fightplayersinfo_bg_image;
		[SerializeField] public Text fightplayersinfo_bg_text_text;
		[SerializeField] public Image fightplayersinfo_bg_head_image;
		[SerializeField] public Text fightplayersinfo_bg_text_text103;
		[SerializeField] public Text fightplayersinfo_bg_text2_text;
		[SerializeField] public Text fightplayersinfo_bg_text3_text;
		[SerializeField] public Image fightplayersinfo_closebutton_image;
		[SerializeField] public Button fightplayersinfo_closebutton_button;
		[SerializeField] public Text fightplayersinfo_closebutton_text_text;
		/// <summary>
		/// ScrollView2 binds the ScrollRect, the ViewPort's Mask, Image and RectMask2D, and the
		/// Content's GridLayoutGroup and ContentSizeFitter. It also binds one FightPlayerItem node
		/// and the Scrollbar with its Sliding Area handle. Only the item at that exact path is
		/// bound.
		/// </summary>
		[SerializeField] public ScrollRect fightplayersinfo_scrollview2_scrollrect;
		[SerializeField] public Mask fightplayersinfo_scrollview2_viewport_mask;
		[SerializeField] public Image fightplayersinfo_scrollview2_viewport_image;
		[SerializeField] public RectMask2D fightplayersinfo_scrollview2_viewport_rectmask2d;
		[SerializeField] public GridLayoutGroup fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup;
		[SerializeField] public ContentSizeFitter fightplayersinfo_scrollview2_viewport_content_contentsizefitter;
		[SerializeField] public Image fightplayersinfo_scrollview2_viewport_content_fightplayeritem_image;
		[SerializeField] public UIFightPlayerItemView fightplayersinfo_scrollview2_viewport_content_fightplayeritem_uifightplayeritemview;
		[SerializeField] public Image fightplayersinfo_scrollview2_scrollbar_image;
		[SerializeField] public Scrollbar fightplayersinfo_scrollview2_scrollbar_scrollbar;
		[SerializeField] public Image fightplayersinfo_scrollview2_scrollbar_slidingarea_handle_image;
		/// <summary>
		/// In SoundSetting, the ver layout holds three Sliders named bg, game and word. Each has a
		/// Name label and a Value label under its handle, and both labels carry Outline effects. Bg
		/// also holds Save and Cancel buttons, and a Close button sits beside Bg. All three buttons
		/// are wired to their own callbacks.
		/// </summary>
		[SerializeField] public Image soundsetting_image;
		[SerializeField] public Image soundsetting_bg_image;
		[SerializeField] public Text soundsetting_bg_text_text;
		[SerializeField] public Image soundsetting_bg_head_image;
		[SerializeField] public VerticalLayoutGroup soundsetting_bg_ver_verticallayoutgroup;
		[SerializeField] public Slider soundsetting_bg_ver_bg_slider;
		[SerializeField] public Text soundsetting_bg_ver_bg_name_text;
		[SerializeField] public Outline soundsetting_bg_ver_bg_name_outline;
		[SerializeField] public Image soundsetting_bg_ver_bg_background_image;
		[SerializeField] public Image soundsetting_bg_ver_bg_fillarea_fill_image;
		[SerializeField] public Image soundsetting_bg_ver_bg_handleslidearea_handle_image;
		[SerializeField] public Text soundsetting_bg_ver_bg_handleslidearea_handle_value_text;
		[SerializeField] public Outline soundsetting_bg_ver_bg_handleslidearea_handle_value_outline;
		[SerializeField] public Slider soundsetting_bg_ver_game_slider;
		[SerializeField] public Text soundsetting_bg_ver_game_name_text;
		[SerializeField] public Outline soundsetting_bg_ver_game_name_outline;
		[SerializeField] public Image soundsetting_bg_ver_game_background_image;
		[SerializeField] public Image soundsetting_bg_ver_game_fillarea_fill_image;
		[SerializeField] public Image soundsetting_bg_ver_game_handleslidearea_handle_image;
		[SerializeField] public Text soundsetting_bg_ver_game_handleslidearea_handle_value_text;
		[SerializeField] public Outline soundsetting_bg_ver_game_handleslidearea_handle_value_outline;
		[SerializeField] public Slider soundsetting_bg_ver_word_slider;
		[SerializeField] public Text soundsetting_bg_ver_word_name_text;
		[SerializeField] public Outline soundsetting_bg_ver_word_name_outline;
		[SerializeField] public Image soundsetting_bg_ver_word_background_image;
		[SerializeField] public Image soundsetting_bg_ver_word_fillarea_fill_image;
		[SerializeField] public Image soundsetting_bg_ver_word_handleslidearea_handle_image;
		[SerializeField] public Text soundsetting_bg_ver_word_handleslidearea_handle_value_text;
		[SerializeField] public Outline soundsetting_bg_ver_word_handleslidearea_handle_value_outline;
		[SerializeField] public Image soundsetting_bg_savebutton_image;
		[SerializeField] public Button soundsetting_bg_savebutton_button;
		[SerializeField] public Image soundsetting_bg_cancelbutton_image;
		[SerializeField] public Button soundsetting_bg_cancelbutton_button;
		[SerializeField] public Image soundsetting_closebutton_image;
		[SerializeField] public Button soundsetting_closebutton_button;
		[SerializeField] public Text soundsetting_closebutton_text_text;
		/// <summary>
		/// PlayerInfo contributes an Image and a UIPlayerInfoView, both taken from the same node.
		/// </summary>
		[SerializeField] public Image playerinfo_image;
		[SerializeField] public UIPlayerInfoView playerinfo_uiplayerinfoview;

		/// <summary>
		/// These public hooks start as null until another object assigns them. They are ordinary
		/// delegate fields, so = replaces every listener and += adds one more. Each hook receives
		/// the GameObject that the click trigger reports.
		/// </summary>
		public Action<GameObject> createbuttonClickedCallback = null;
		public Action<GameObject> testbuttonClickedCallback = null;
		public Action<GameObject> teamaTeamabuttonClickedCallback = null;
		public Action<GameObject> teambTeambbuttonClickedCallback = null;
		public Action<GameObject> buyequipHorEquipitemClickedCallback = null;
		public Action<GameObject> answerquestionHorAnsweritemClickedCallback = null;
		public Action<GameObject> answerquestionBeanbuttonClickedCallback = null;
		public Action<GameObject> answerquestionAngryButtonClickedCallback = null;
		/// <summary>
		/// The toggle hooks get the toggle's own GameObject and its new isOn value. Unity's Toggle
		/// raises onValueChanged whenever isOn changes, including when code sets isOn, so these
		/// hooks also fire for changes made from code.
		/// </summary>
		public Action<GameObject, bool> teacheruiChtoggleToggleClickedCallback = null;
		public Action<GameObject, bool> teacheruiEntoggleToggleClickedCallback = null;
		public Action<GameObject, bool> teacheruiSoundtoggleToggleClickedCallback = null;
		public Action<GameObject> teacheruiPausebuttonClickedCallback = null;
		public Action<GameObject> teacheruiEbuttonClickedCallback = null;
		public Action<GameObject> teacheruiSoundbuttonClickedCallback = null;
		public Action<GameObject> teacheruiQbuttonClickedCallback = null;
		public Action<GameObject> fightplayersinfoClosebuttonClickedCallback = null;
		public Action<GameObject> soundsettingBgSavebuttonClickedCallback = null;
		public Action<GameObject> soundsettingBgCancelbuttonClickedCallback = null;
		public Action<GameObject> soundsettingClosebuttonClickedCallback = null;

		/// <summary>
		/// Unity calls Awake once per instance when the object is first active, before Start.
		/// InitUI must run before AddEvent, because AddEvent dereferences the button and toggle
		/// fields that InitUI fills. In the other order, any of those fields not set in the
		/// Inspector would throw.
		/// </summary>
		private void Awake()
		{
			// Fills the references first. The result is fixed after this call, because InitUI is
			// not run again by this class.
			InitUI();
			// Registers all handlers in one pass. A throw partway through leaves the later
			// controls unregistered.
			AddEvent();
		}

		/// <summary>
		/// Every step follows one pattern: keep an existing reference, otherwise look it up.
		/// Lookups happen only here, so renaming or moving a child in the hierarchy changes what
		/// that lookup returns, and the path string here must be edited to match.
		/// </summary>
		private void InitUI()
		{
			// The root's own components come from GetComponent on this transform rather than from
			// UIUtils.Find, since they live on the root object itself.
			if(image == null)
				image = transform.GetComponent<Image>();
			if(uipvszfightwindowview == null)
				uipvszfightwindowview = transform.GetComponent<UIPVSZFightWindowView>();
			// From here on, each lookup passes this transform plus a slash-separated path of child
			// names. For example, "CreateButton/Text" names the Text child of the CreateButton
			// child.
			if(countdown_text == null)
				countdown_text = UIUtils.Find<Text>(transform, "CountDown");
			if(title_text == null)
				title_text = UIUtils.Find<Text>(transform, "Title");
			if(drop_image == null)
				drop_image = UIUtils.Find<Image>(transform, "Drop");
			if(plantchange_image == null)
				plantchange_image = UIUtils.Find<Image>(transform, "PlantChange");
			if(createbutton_image == null)
				createbutton_image = UIUtils.Find<Image>(transform, "CreateButton");
			// The Image and the Button of one node are separate lookups on the same path, so one
			// being set in the Inspector does not skip the other lookup.
			if(createbutton_button == null)
				createbutton_button = UIUtils.Find<Button>(transform, "CreateButton");
			if(createbutton_text_text == null)
				createbutton_text_text = UIUtils.Find<Text>(transform, "CreateButton/Text");
			if(testbutton_image == null)
				testbutton_image = UIUtils.Find<Image>(transform, "TestButton");
			if(testbutton_button == null)
				testbutton_button = UIUtils.Find<Button>(transform, "TestButton");
			if(testbutton_text_text == null)
				testbutton_text_text = UIUtils.Find<Text>(transform, "TestButton/Text");
			if(selectplants_image == null)
				selectplants_image = UIUtils.Find<Image>(transform, "SelectPlants");
			if(selectplants_tip_text == null)
				selectplants_tip_text = UIUtils.Find<Text>(transform, "SelectPlants/Tip");
			if(selectplants_tip_image_image == null)
				selectplants_tip_image_image = UIUtils.Find<Image>(transform, "SelectPlants/Tip/Image");
			if(selectplants_hor_horizontallayoutgroup == null)
				selectplants_hor_horizontallayoutgroup = UIUtils.Find<HorizontalLayoutGroup>(transform, "SelectPlants/Hor");
			if(selectplants_hor_plantitem_image == null)
				selectplants_hor_plantitem_image = UIUtils.Find<Image>(transform, "SelectPlants/Hor/PlantItem");
			// PlantItem is queried once per component type, so each of its three fields is filled
			// independently of the others.
			if(selectplants_hor_plantitem_uiplantitemview == null)
				selectplants_hor_plantitem_uiplantitemview = UIUtils.Find<UIPlantItemView>(transform, "SelectPlants/Hor/PlantItem");
			if(selectplants_hor_plantitem_basicunitystrategy == null)
				selectplants_hor_plantitem_basicunitystrategy = UIUtils.Find<BasicUnityStrategy>(transform, "SelectPlants/Hor/PlantItem");
			if(teama_image == null)
				teama_image = UIUtils.Find<Image>(transform, "TeamA");
			if(teama_teamabutton_image == null)
				teama_teamabutton_image = UIUtils.Find<Image>(transform, "TeamA/TeamAButton");
			if(teama_teamabutton_button == null)
				teama_teamabutton_button = UIUtils.Find<Button>(transform, "TeamA/TeamAButton");
			if(teama_teamabutton_score_text == null)
				teama_teamabutton_score_text = UIUtils.Find<Text>(transform, "TeamA/TeamAButton/Score");
			// Score is queried for both its Text and its Shadow. The two lookups share a path but
			// fill separate fields.
			if(teama_teamabutton_score_shadow == null)
				teama_teamabutton_score_shadow = UIUtils.Find<Shadow>(transform, "TeamA/TeamAButton/Score");
			if(teama_teamabutton_name_text == null)
				teama_teamabutton_name_text = UIUtils.Find<Text>(transform, "TeamA/TeamAButton/Name");
			if(teamb_image == null)
				teamb_image = UIUtils.Find<Image>(transform, "TeamB");
			if(teamb_teambbutton_image == null)
				teamb_teambbutton_image = UIUtils.Find<Image>(transform, "TeamB/TeamBButton");
			if(teamb_teambbutton_button == null)
				teamb_teambbutton_button = UIUtils.Find<Button>(transform, "TeamB/TeamBButton");
			if(teamb_teambbutton_score_text == null)
				teamb_teambbutton_score_text = UIUtils.Find<Text>(transform, "TeamB/TeamBButton/Score");
			if(teamb_teambbutton_score_shadow == null)
				teamb_teambbutton_score_shadow = UIUtils.Find<Shadow>(transform, "TeamB/TeamBButton/Score");
			if(teamb_teambbutton_name_text == null)
				teamb_teambbutton_name_text = UIUtils.Find<Text>(transform, "TeamB/TeamBButton/Name");
			if(buyequip_image == null)
				buyequip_image = UIUtils.Find<Image>(transform, "BuyEquip");
			if(buyequip_tip_text == null)
				buyequip_tip_text = UIUtils.Find<Text>(transform, "BuyEquip/Tip");
			if(buyequip_tip_image_image == null)
				buyequip_tip_image_image = UIUtils.Find<Image>(transform, "BuyEquip/Tip/Image");
			// Gold is a sibling of Tip under BuyEquip, not a child of the Hor row.
			if(buyequip_gold_text == null)
				buyequip_gold_text = UIUtils.Find<Text>(transform, "BuyEquip/Gold");
			if(buyequip_hor_horizontallayoutgroup == null)
				buyequip_hor_horizontallayoutgroup = UIUtils.Find<HorizontalLayoutGroup>(transform, "BuyEquip/Hor");
			if(buyequip_hor_equipitem_image == null)
				buyequip_hor_equipitem_image = UIUtils.Find<Image>(transform, "BuyEquip/Hor/EquipItem");
			if(buyequip_hor_equipitem_button == null)
				buyequip_hor_equipitem_button = UIUtils.Find<Button>(transform, "BuyEquip/Hor/EquipItem");
			if(buyequip_hor_equipitem_uiequipitemview == null)
				buyequip_hor_equipitem_uiequipitemview = UIUtils.Find<UIEquipItemView>(transform, "BuyEquip/Hor/EquipItem");
			if(preparetime_text == null)
				preparetime_text = UIUtils.Find<Text>(transform, "PrepareTime");
			if(bigpreparetime_text == null)
				bigpreparetime_text = UIUtils.Find<Text>(transform, "BigPrepareTime");
			if(answerquestion_image == null)
				answerquestion_image = UIUtils.Find<Image>(transform, "AnswerQuestion");
			if(answerquestion_bean_image == null)
				answerquestion_bean_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Bean");
			if(answerquestion_tip_text == null)
				answerquestion_tip_text = UIUtils.Find<Text>(transform, "AnswerQuestion/Tip");
			if(answerquestion_hor_horizontallayoutgroup == null)
				answerquestion_hor_horizontallayoutgroup = UIUtils.Find<HorizontalLayoutGroup>(transform, "AnswerQuestion/Hor");
			if(answerquestion_hor_answeritem_image == null)
				answerquestion_hor_answeritem_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Hor/AnswerItem");
			if(answerquestion_hor_answeritem_button == null)
				answerquestion_hor_answeritem_button = UIUtils.Find<Button>(transform, "AnswerQuestion/Hor/AnswerItem");
			if(answerquestion_hor_answeritem_uiplantitemview == null)
				answerquestion_hor_answeritem_uiplantitemview = UIUtils.Find<UIPlantItemView>(transform, "AnswerQuestion/Hor/AnswerItem");
			// AnswerItem is queried four times, for Image, Button, UIPlantItemView and
			// UIAnswerItemView, all on one GameObject.
			if(answerquestion_hor_answeritem_uiansweritemview == null)
				answerquestion_hor_answeritem_uiansweritemview = UIUtils.Find<UIAnswerItemView>(transform, "AnswerQuestion/Hor/AnswerItem");
			if(answerquestion_beanbutton_image == null)
				answerquestion_beanbutton_image = UIUtils.Find<Image>(transform, "AnswerQuestion/BeanButton");
			if(answerquestion_beanbutton_button == null)
				answerquestion_beanbutton_button = UIUtils.Find<Button>(transform, "AnswerQuestion/BeanButton");
			if(answerquestion_beanbutton_text_text == null)
				answerquestion_beanbutton_text_text = UIUtils.Find<Text>(transform, "AnswerQuestion/BeanButton/Text");
			if(answerquestion_beanbutton_tip_text == null)
				answerquestion_beanbutton_tip_text = UIUtils.Find<Text>(transform, "AnswerQuestion/BeanButton/Tip");
			if(answerquestion_beanbutton_num_text == null)
				answerquestion_beanbutton_num_text = UIUtils.Find<Text>(transform, "AnswerQuestion/BeanButton/Num");
			if(answerquestion_beanbutton_hor_horizontallayoutgroup == null)
				answerquestion_beanbutton_hor_horizontallayoutgroup = UIUtils.Find<HorizontalLayoutGroup>(transform, "AnswerQuestion/BeanButton/Hor");
			// The lowercase "bean" segment sits under BeanButton/Hor. It is a different node from
			// the "Bean" child of AnswerQuestion resolved earlier.
			if(answerquestion_beanbutton_hor_bean_image == null)
				answerquestion_beanbutton_hor_bean_image = UIUtils.Find<Image>(transform, "AnswerQuestion/BeanButton/Hor/bean");
			if(answerquestion_angry_slider == null)
				answerquestion_angry_slider = UIUtils.Find<Slider>(transform, "AnswerQuestion/Angry");
			if(answerquestion_angry_background_image == null)
				answerquestion_angry_background_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Angry/Background");
			// Slider child names contain spaces, as in "Fill Area" and "Handle Slide Area", so
			// these path strings must keep the spaces exactly.
			if(answerquestion_angry_fillarea_fill_image == null)
				answerquestion_angry_fillarea_fill_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Angry/Fill Area/Fill");
			if(answerquestion_angry_handleslidearea_handle_image == null)
				answerquestion_angry_handleslidearea_handle_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Angry/Handle Slide Area/Handle");
			if(answerquestion_angry_bg_image == null)
				answerquestion_angry_bg_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Angry/Bg");
			if(answerquestion_angry_bg_num_text == null)
				answerquestion_angry_bg_num_text = UIUtils.Find<Text>(transform, "AnswerQuestion/Angry/Bg/Num");
			if(answerquestion_angry_button_image == null)
				answerquestion_angry_button_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Angry/Button");
			if(answerquestion_angry_button_button == null)
				answerquestion_angry_button_button = UIUtils.Find<Button>(transform, "AnswerQuestion/Angry/Button");
			if(answerquestion_angry_button_text_text == null)
				answerquestion_angry_button_text_text = UIUtils.Find<Text>(transform, "AnswerQuestion/Angry/Button/Text");
			if(answerquestion_angry_image_image == null)
				answerquestion_angry_image_image = UIUtils.Find<Image>(transform, "AnswerQuestion/Angry/Image");
			if(answerquestion_zombieright_slider == null)
				answerquestion_zombieright_slider = UIUtils.Find<Slider>(transform, "AnswerQuestion/ZombieRight");
			if(answerquestion_zombieright_background_image == null)
				answerquestion_zombieright_background_image = UIUtils.Find<Image>(transform, "AnswerQuestion/ZombieRight/Background");
			if(answerquestion_zombieright_fillarea_fill_image == null)
				answerquestion_zombieright_fillarea_fill_image = UIUtils.Find<Image>(transform, "AnswerQuestion/ZombieRight/Fill Area/Fill");
			if(answerquestion_zombieright_handleslidearea_handle_image == null)
				answerquestion_zombieright_handleslidearea_handle_image = UIUtils.Find<Image>(transform, "AnswerQuestion/ZombieRight/Handle Slide Area/Handle");
			if(answerquestion_zombieright_bg_image == null)
				answerquestion_zombieright_bg_image = UIUtils.Find<Image>(transform, "AnswerQuestion/ZombieRight/Bg");
			if(answerquestion_zombieright_bg_num_text == null)
				answerquestion_zombieright_bg_num_text = UIUtils.Find<Text>(transform, "AnswerQuestion/ZombieRight/Bg/Num");
			if(answerquestion_zombieright_icon_image == null)
				answerquestion_zombieright_icon_image = UIUtils.Find<Image>(transform, "AnswerQuestion/ZombieRight/Icon");
			if(teacherui_image == null)
				teacherui_image = UIUtils.Find<Image>(transform, "TeacherUI");
			// Each toggle's Checkmark sits under its Background, so the paths go three levels
			// deep, such as TeacherUI/ChToggle/Background/Checkmark.
			if(teacherui_chtoggle_toggle == null)
				teacherui_chtoggle_toggle = UIUtils.Find<Toggle>(transform, "TeacherUI/ChToggle");
			if(teacherui_chtoggle_background_image == null)
				teacherui_chtoggle_background_image = UIUtils.Find<Image>(transform, "TeacherUI/ChToggle/Background");
			if(teacherui_chtoggle_background_checkmark_image == null)
				teacherui_chtoggle_background_checkmark_image = UIUtils.Find<Image>(transform, "TeacherUI/ChToggle/Background/Checkmark");
			if(teacherui_chtoggle_label_text == null)
				teacherui_chtoggle_label_text = UIUtils.Find<Text>(transform, "TeacherUI/ChToggle/Label");
			if(teacherui_entoggle_toggle == null)
				teacherui_entoggle_toggle = UIUtils.Find<Toggle>(transform, "TeacherUI/EnToggle");
			if(teacherui_entoggle_background_image == null)
				teacherui_entoggle_background_image = UIUtils.Find<Image>(transform, "TeacherUI/EnToggle/Background");
			if(teacherui_entoggle_background_checkmark_image == null)
				teacherui_entoggle_background_checkmark_image = UIUtils.Find<Image>(transform, "TeacherUI/EnToggle/Background/Checkmark");
			if(teacherui_entoggle_label_text == null)
				teacherui_entoggle_label_text = UIUtils.Find<Text>(transform, "TeacherUI/EnToggle/Label");
			if(teacherui_soundtoggle_toggle == null)
				teacherui_soundtoggle_toggle = UIUtils.Find<Toggle>(transform, "TeacherUI/SoundToggle");
			if(teacherui_soundtoggle_background_image == null)
				teacherui_soundtoggle_background_image = UIUtils.Find<Image>(transform, "TeacherUI/SoundToggle/Background");
			if(teacherui_soundtoggle_background_checkmark_image == null)
				teacherui_soundtoggle_background_checkmark_image = UIUtils.Find<Image>(transform, "TeacherUI/SoundToggle/Background/Checkmark");
			if(teacherui_soundtoggle_label_text == null)
				teacherui_soundtoggle_label_text = UIUtils.Find<Text>(transform, "TeacherUI/SoundToggle/Label");
			if(teacherui_pausebutton_image == null)
				teacherui_pausebutton_image = UIUtils.Find<Image>(transform, "TeacherUI/PauseButton");
			if(teacherui_pausebutton_button == null)
				teacherui_pausebutton_button = UIUtils.Find<Button>(transform, "TeacherUI/PauseButton");
			if(teacherui_pausebutton_text_text == null)
				teacherui_pausebutton_text_text = UIUtils.Find<Text>(transform, "TeacherUI/PauseButton/Text");
			if(teacherui_ebutton_image == null)
				teacherui_ebutton_image = UIUtils.Find<Image>(transform, "TeacherUI/EButton");
			if(teacherui_ebutton_button == null)
				teacherui_ebutton_button = UIUtils.Find<Button>(transform, "TeacherUI/EButton");
			if(teacherui_ebutton_text_text == null)
				teacherui_ebutton_text_text = UIUtils.Find<Text>(transform, "TeacherUI/EButton/Text");
			if(teacherui_soundbutton_image == null)
				teacherui_soundbutton_image = UIUtils.Find<Image>(transform, "TeacherUI/SoundButton");
			if(teacherui_soundbutton_button == null)
				teacherui_soundbutton_button = UIUtils.Find<Button>(transform, "TeacherUI/SoundButton");
			if(teacherui_soundbutton_text_text == null)
				teacherui_soundbutton_text_text = UIUtils.Find<Text>(transform, "TeacherUI/SoundButton/Text");
			if(teacherui_qbutton_image == null)
				teacherui_qbutton_image = UIUtils.Find<Image>(transform, "TeacherUI/QButton");
			if(teacherui_qbutton_button == null)
				teacherui_qbutton_button = UIUtils.Find<Button>(transform, "TeacherUI/QButton");
			if(teacherui_qbutton_text_text == null)
				teacherui_qbutton_text_text = UIUtils.Find<Text>(transform, "TeacherUI/QButton/Text");
			if(fightplayersinfo_image == null)
				fightplayersinfo_image = UIUtils.Find<Image>(transform, "FightPlayersInfo");
			if(fightplayersinfo_bg_image == null)
				fightplayersinfo_bg_image = UIUtils.Find<Image>(transform, "FightPlayersInfo/Bg");
			if(fightplayersinfo_bg_text_text == null)
				fightplayersinfo_bg_text_text = UIUtils.Find<Text>(transform, "FightPlayersInfo/Bg/Text");
			// The node name "head" is lowercase here and under SoundSetting/Bg. Both paths must
			// keep that spelling.
			if(fightplayersinfo_bg_head_image == null)
				fightplayersinfo_bg_head_image = UIUtils.Find<Image>(transform, "FightPlayersInfo/Bg/head");
			if(fightplayersinfo_bg_text_text103 == null)
				fightplayersinfo_bg_text_text103 = UIUtils.Find<Text>(transform, "FightPlayersInfo/Bg/Text");
			if(fightplayersinfo_bg_text2_text == null)
				fightplayersinfo_bg_text2_text = UIUtils.Find<Text>(transform, "FightPlayersInfo/Bg/Text2");
			if(fightplayersinfo_bg_text3_text == null)
				fightplayersinfo_bg_text3_text = UIUtils.Find<Text>(transform, "FightPlayersInfo/Bg/Text3");
			if(fightplayersinfo_closebutton_image == null)
				fightplayersinfo_closebutton_image = UIUtils.Find<Image>(transform, "FightPlayersInfo/CloseButton");
			if(fightplayersinfo_closebutton_button == null)
				fightplayersinfo_closebutton_button = UIUtils.Find<Button>(transform, "FightPlayersInfo/CloseButton");
			if(fightplayersinfo_closebutton_text_text == null)
				fightplayersinfo_closebutton_text_text = UIUtils.Find<Text>(transform, "FightPlayersInfo/CloseButton/Text");
			if(fightplayersinfo_scrollview2_scrollrect == null)
				fightplayersinfo_scrollview2_scrollrect = UIUtils.Find<ScrollRect>(transform, "FightPlayersInfo/ScrollView2");
			// ViewPort is queried for a Mask, an Image and a RectMask2D. Each field is resolved on
			// its own, so finding one component says nothing about the others.
			if(fightplayersinfo_scrollview2_viewport_mask == null)
				fightplayersinfo_scrollview2_viewport_mask = UIUtils.Find<Mask>(transform, "FightPlayersInfo/ScrollView2/ViewPort");
			if(fightplayersinfo_scrollview2_viewport_image == null)
				fightplayersinfo_scrollview2_viewport_image = UIUtils.Find<Image>(transform, "FightPlayersInfo/ScrollView2/ViewPort");
			if(fightplayersinfo_scrollview2_viewport_rectmask2d == null)
				fightplayersinfo_scrollview2_viewport_rectmask2d = UIUtils.Find<RectMask2D>(transform, "FightPlayersInfo/ScrollView2/ViewPort");
			if(fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup == null)
				fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup = UIUtils.Find<GridLayoutGroup>(transform, "FightPlayersInfo/ScrollView2/ViewPort/Content");
			if(fightplayersinfo_scrollview2_viewport_content_contentsizefitter == null)
				fightplayersinfo_scrollview2_viewport_content_contentsizefitter = UIUtils.Find<ContentSizeFitter>(transform, "FightPlayersInfo/ScrollView2/ViewPort/Content");
			if(fightplayersinfo_scrollview2_viewport_content_fightplayeritem_image == null)
				fightplayersinfo_scrollview2_viewport_content_fightplayeritem_image = UIUtils.Find<Image>(transform, "FightPlayersInfo/ScrollView2/ViewPort/Content/FightPlayerItem");
			if(fightplayersinfo_scrollview2_viewport_content_fightplayeritem_uifightplayeritemview == null)
				fightplayersinfo_scrollview2_viewport_content_fightplayeritem_uifightplayeritemview = UIUtils.Find<UIFightPlayerItemView>(transform, "FightPlayersInfo/ScrollView2/ViewPort/Content/FightPlayerItem");
			if(fightplayersinfo_scrollview2_scrollbar_image == null)
				fightplayersinfo_scrollview2_scrollbar_image = UIUtils.Find<Image>(transform, "FightPlayersInfo/ScrollView2/Scrollbar");
			if(fightplayersinfo_scrollview2_scrollbar_scrollbar == null)
				fightplayersinfo_scrollview2_scrollbar_scrollbar = UIUtils.Find<Scrollbar>(transform, "FightPlayersInfo/ScrollView2/Scrollbar");
			// The Scrollbar handle path goes through "Sliding Area", which differs from the
			// "Handle Slide Area" used under the Sliders.
			if(fightplayersinfo_scrollview2_scrollbar_slidingarea_handle_image == null)
				fightplayersinfo_scrollview2_scrollbar_slidingarea_handle_image = UIUtils.Find<Image>(transform, "FightPlayersInfo/ScrollView2/Scrollbar/Sliding Area/Handle");
			if(soundsetting_image == null)
				soundsetting_image = UIUtils.Find<Image>(transform, "SoundSetting");
			if(soundsetting_bg_image == null)
				soundsetting_bg_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg");
			if(soundsetting_bg_text_text == null)
				soundsetting_bg_text_text = UIUtils.Find<Text>(transform, "SoundSetting/Bg/Text");
			if(soundsetting_bg_head_image == null)
				soundsetting_bg_head_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/head");
			if(soundsetting_bg_ver_verticallayoutgroup == null)
				soundsetting_bg_ver_verticallayoutgroup = UIUtils.Find<VerticalLayoutGroup>(transform, "SoundSetting/Bg/ver");
			// Three sound sliders follow, named bg, game and word. Each uses the same nine-step
			// pattern, with only the middle path segment changed.
			if(soundsetting_bg_ver_bg_slider == null)
				soundsetting_bg_ver_bg_slider = UIUtils.Find<Slider>(transform, "SoundSetting/Bg/ver/bg");
			if(soundsetting_bg_ver_bg_name_text == null)
				soundsetting_bg_ver_bg_name_text = UIUtils.Find<Text>(transform, "SoundSetting/Bg/ver/bg/Name");
			if(soundsetting_bg_ver_bg_name_outline == null)
				soundsetting_bg_ver_bg_name_outline = UIUtils.Find<Outline>(transform, "SoundSetting/Bg/ver/bg/Name");
			if(soundsetting_bg_ver_bg_background_image == null)
				soundsetting_bg_ver_bg_background_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/bg/Background");
			if(soundsetting_bg_ver_bg_fillarea_fill_image == null)
				soundsetting_bg_ver_bg_fillarea_fill_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/bg/Fill Area/Fill");
			if(soundsetting_bg_ver_bg_handleslidearea_handle_image == null)
				soundsetting_bg_ver_bg_handleslidearea_handle_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/bg/Handle Slide Area/Handle");
			// Value sits under the handle, so in Unity's layout this label moves along with the
			// handle when the slider value changes.
			if(soundsetting_bg_ver_bg_handleslidearea_handle_value_text == null)
				soundsetting_bg_ver_bg_handleslidearea_handle_value_text = UIUtils.Find<Text>(transform, "SoundSetting/Bg/ver/bg/Handle Slide Area/Handle/Value");
			if(soundsetting_bg_ver_bg_handleslidearea_handle_value_outline == null)
				soundsetting_bg_ver_bg_handleslidearea_handle_value_outline = UIUtils.Find<Outline>(transform, "SoundSetting/Bg/ver/bg/Handle Slide Area/Handle/Value");
			if(soundsetting_bg_ver_game_slider == null)
				soundsetting_bg_ver_game_slider = UIUtils.Find<Slider>(transform, "SoundSetting/Bg/ver/game");
			if(soundsetting_bg_ver_game_name_text == null)
				soundsetting_bg_ver_game_name_text = UIUtils.Find<Text>(transform, "SoundSetting/Bg/ver/game/Name");
			if(soundsetting_bg_ver_game_name_outline == null)
				soundsetting_bg_ver_game_name_outline = UIUtils.Find<Outline>(transform, "SoundSetting/Bg/ver/game/Name");
			if(soundsetting_bg_ver_game_background_image == null)
				soundsetting_bg_ver_game_background_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/game/Background");
			if(soundsetting_bg_ver_game_fillarea_fill_image == null)
				soundsetting_bg_ver_game_fillarea_fill_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/game/Fill Area/Fill");
			if(soundsetting_bg_ver_game_handleslidearea_handle_image == null)
				soundsetting_bg_ver_game_handleslidearea_handle_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/game/Handle Slide Area/Handle");
			if(soundsetting_bg_ver_game_handleslidearea_handle_value_text == null)
				soundsetting_bg_ver_game_handleslidearea_handle_value_text = UIUtils.Find<Text>(transform, "SoundSetting/Bg/ver/game/Handle Slide Area/Handle/Value");
			if(soundsetting_bg_ver_game_handleslidearea_handle_value_outline == null)
				soundsetting_bg_ver_game_handleslidearea_handle_value_outline = UIUtils.Find<Outline>(transform, "SoundSetting/Bg/ver/game/Handle Slide Area/Handle/Value");
			if(soundsetting_bg_ver_word_slider == null)
				soundsetting_bg_ver_word_slider = UIUtils.Find<Slider>(transform, "SoundSetting/Bg/ver/word");
			if(soundsetting_bg_ver_word_name_text == null)
				soundsetting_bg_ver_word_name_text = UIUtils.Find<Text>(transform, "SoundSetting/Bg/ver/word/Name");
			if(soundsetting_bg_ver_word_name_outline == null)
				soundsetting_bg_ver_word_name_outline = UIUtils.Find<Outline>(transform, "SoundSetting/Bg/ver/word/Name");
			if(soundsetting_bg_ver_word_background_image == null)
				soundsetting_bg_ver_word_background_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/word/Background");
			if(soundsetting_bg_ver_word_fillarea_fill_image == null)
				soundsetting_bg_ver_word_fillarea_fill_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/word/Fill Area/Fill");
			if(soundsetting_bg_ver_word_handleslidearea_handle_image == null)
				soundsetting_bg_ver_word_handleslidearea_handle_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/ver/word/Handle Slide Area/Handle");
			if(soundsetting_bg_ver_word_handleslidearea_handle_value_text == null)
				soundsetting_bg_ver_word_handleslidearea_handle_value_text = UIUtils.Find<Text>(transform, "SoundSetting/Bg/ver/word/Handle Slide Area/Handle/Value");
			if(soundsetting_bg_ver_word_handleslidearea_handle_value_outline == null)
				soundsetting_bg_ver_word_handleslidearea_handle_value_outline = UIUtils.Find<Outline>(transform, "SoundSetting/Bg/ver/word/Handle Slide Area/Handle/Value");
			if(soundsetting_bg_savebutton_image == null)
				soundsetting_bg_savebutton_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/SaveButton");
			// The Save and Cancel buttons live under Bg, while the Close button resolved below is
			// a direct child of SoundSetting.
			if(soundsetting_bg_savebutton_button == null)
				soundsetting_bg_savebutton_button = UIUtils.Find<Button>(transform, "SoundSetting/Bg/SaveButton");
			if(soundsetting_bg_cancelbutton_image == null)
				soundsetting_bg_cancelbutton_image = UIUtils.Find<Image>(transform, "SoundSetting/Bg/CancelButton");
			if(soundsetting_bg_cancelbutton_button == null)
				soundsetting_bg_cancelbutton_button = UIUtils.Find<Button>(transform, "SoundSetting/Bg/CancelButton");
			if(soundsetting_closebutton_image == null)
				soundsetting_closebutton_image = UIUtils.Find<Image>(transform, "SoundSetting/CloseButton");
			if(soundsetting_closebutton_button == null)
				soundsetting_closebutton_button = UIUtils.Find<Button>(transform, "SoundSetting/CloseButton");
			if(soundsetting_closebutton_text_text == null)
				soundsetting_closebutton_text_text = UIUtils.Find<Text>(transform, "SoundSetting/CloseButton/Text");
			if(playerinfo_image == null)
				playerinfo_image = UIUtils.Find<Image>(transform, "PlayerInfo");
			// The last lookup in this method. The UIPlayerInfoView shares its node with
			// playerinfo_image.
			if(playerinfo_uiplayerinfoview == null)
				playerinfo_uiplayerinfoview = UIUtils.Find<UIPlayerInfoView>(transform, "PlayerInfo");
		}

		/// <summary>
		/// Requires InitUI to have run. Each wired button and toggle field is dereferenced
		/// directly, so a null field throws NullReferenceException here and skips every
		/// registration after it. Only the listed controls are wired: the plant item, the sliders
		/// and the scroll view get no handlers from this class.
		/// </summary>
		private void AddEvent()
		{
			// Buttons are wired by passing their GameObject to
			// UIInterfaceScript.AddClickEventTrigger rather than through Button.onClick. Each
			// handler is given a GameObject and passes it on unchanged.
			UIInterfaceScript.AddClickEventTrigger(createbutton_button.gameObject, OnCreatebuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(testbutton_button.gameObject, OnTestbuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(teama_teamabutton_button.gameObject, OnTeamaTeamabuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(teamb_teambbutton_button.gameObject, OnTeambTeambbuttonClicked);
			// The bound EquipItem and AnswerItem nodes are wired here like ordinary buttons. Other
			// items in those rows are not registered by this method.
			UIInterfaceScript.AddClickEventTrigger(buyequip_hor_equipitem_button.gameObject, OnBuyequipHorEquipitemClicked);
			UIInterfaceScript.AddClickEventTrigger(answerquestion_hor_answeritem_button.gameObject, OnAnswerquestionHorAnsweritemClicked);
			UIInterfaceScript.AddClickEventTrigger(answerquestion_beanbutton_button.gameObject, OnAnswerquestionBeanbuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(answerquestion_angry_button_button.gameObject, OnAnswerquestionAngryButtonClicked);
			// Toggles use onValueChanged, which supplies only a bool. The handlers therefore look
			// up the toggle's GameObject themselves before calling the hook.
			teacherui_chtoggle_toggle.onValueChanged.AddListener(OnTeacheruiChtoggleValueChanged);
			teacherui_entoggle_toggle.onValueChanged.AddListener(OnTeacheruiEntoggleValueChanged);
			teacherui_soundtoggle_toggle.onValueChanged.AddListener(OnTeacheruiSoundtoggleValueChanged);
			// The four TeacherUI buttons follow the toggles. Each goes to its own callback, so the
			// same click is never delivered to two hooks by this class.
			UIInterfaceScript.AddClickEventTrigger(teacherui_pausebutton_button.gameObject, OnTeacheruiPausebuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(teacherui_ebutton_button.gameObject, OnTeacheruiEbuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(teacherui_soundbutton_button.gameObject, OnTeacheruiSoundbuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(teacherui_qbutton_button.gameObject, OnTeacheruiQbuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(fightplayersinfo_closebutton_button.gameObject, OnFightplayersinfoClosebuttonClicked);
			// SoundSetting's Save, Cancel and Close buttons are wired last. Each has a separate
			// hook, so callers can treat the three differently.
			UIInterfaceScript.AddClickEventTrigger(soundsetting_bg_savebutton_button.gameObject, OnSoundsettingBgSavebuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(soundsetting_bg_cancelbutton_button.gameObject, OnSoundsettingBgCancelbuttonClicked);
			UIInterfaceScript.AddClickEventTrigger(soundsetting_closebutton_button.gameObject, OnSoundsettingClosebuttonClicked);
		}

		/// <summary>
		/// Every click handler has the same shape: forward go to its hook when one is set,
		/// otherwise ignore the click. For example, if CreateButton is clicked before a controller
		/// assigns createbuttonClickedCallback, the click is dropped and nothing is queued for
		/// later.
		/// </summary>
		private void OnCreatebuttonClicked(GameObject go)
		{
			if(createbuttonClickedCallback != null)
				createbuttonClickedCallback(go);
		}

		/// <summary>
		/// The callback field is read at click time, so assigning it after Awake takes effect on
		/// the very next click.
		/// </summary>
		private void OnTestbuttonClicked(GameObject go)
		{
			if(testbuttonClickedCallback != null)
				testbuttonClickedCallback(go);
		}

		/// <summary>
		/// Team A and team B have separate hooks. If both are pointed at one method, the GameObject
		/// argument tells that method which button was clicked.
		/// </summary>
		private void OnTeamaTeamabuttonClicked(GameObject go)
		{
			if(teamaTeamabuttonClickedCallback != null)
				teamaTeamabuttonClickedCallback(go);
		}

		/// <summary>
		/// This mirrors the team A handler, reading teambTeambbuttonClickedCallback instead.
		/// </summary>
		private void OnTeambTeambbuttonClicked(GameObject go)
		{
			if(teambTeambbuttonClickedCallback != null)
				teambTeambbuttonClickedCallback(go);
		}

		/// <summary>
		/// The handler receives the GameObject of the EquipItem node that AddEvent registered.
		/// </summary>
		private void OnBuyequipHorEquipitemClicked(GameObject go)
		{
			if(buyequipHorEquipitemClickedCallback != null)
				buyequipHorEquipitemClickedCallback(go);
		}

		/// <summary>
		/// The handler receives the AnswerItem node's GameObject. That object also carries the
		/// UIPlantItemView and UIAnswerItemView bound in InitUI.
		/// </summary>
		private void OnAnswerquestionHorAnsweritemClicked(GameObject go)
		{
			if(answerquestionHorAnsweritemClickedCallback != null)
				answerquestionHorAnsweritemClickedCallback(go);
		}

		/// <summary>
		/// Forwards a BeanButton click. Setting the hook to null stops the forwarding without
		/// touching the trigger registration.
		/// </summary>
		private void OnAnswerquestionBeanbuttonClicked(GameObject go)
		{
			if(answerquestionBeanbuttonClickedCallback != null)
				answerquestionBeanbuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards a click on the Angry slider's Button, not on the slider itself.
		/// </summary>
		private void OnAnswerquestionAngryButtonClicked(GameObject go)
		{
			if(answerquestionAngryButtonClickedCallback != null)
				answerquestionAngryButtonClickedCallback(go);
		}

		/// <summary>
		/// The GameObject argument is read from teacherui_chtoggle_toggle when the value changes,
		/// so that field must still refer to a live toggle at that moment.
		/// </summary>
		private void OnTeacheruiChtoggleValueChanged(bool isOn)
		{
			if(teacheruiChtoggleToggleClickedCallback != null)
				teacheruiChtoggleToggleClickedCallback(teacherui_chtoggle_toggle.gameObject, isOn);
		}

		/// <summary>
		/// Same as the Ch toggle handler, but it passes the EnToggle's GameObject and isOn value.
		/// </summary>
		private void OnTeacheruiEntoggleValueChanged(bool isOn)
		{
			if(teacheruiEntoggleToggleClickedCallback != null)
				teacheruiEntoggleToggleClickedCallback(teacherui_entoggle_toggle.gameObject, isOn);
		}

		/// <summary>
		/// Passes the SoundToggle's GameObject and isOn. This is separate from the SoundButton
		/// click handled further down.
		/// </summary>
		private void OnTeacheruiSoundtoggleValueChanged(bool isOn)
		{
			if(teacheruiSoundtoggleToggleClickedCallback != null)
				teacheruiSoundtoggleToggleClickedCallback(teacherui_soundtoggle_toggle.gameObject, isOn);
		}

		/// <summary>
		/// Forwards the TeacherUI PauseButton click. Any pausing is left to whatever the hook does.
		/// </summary>
		private void OnTeacheruiPausebuttonClicked(GameObject go)
		{
			if(teacheruiPausebuttonClickedCallback != null)
				teacheruiPausebuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards the TeacherUI EButton click unchanged.
		/// </summary>
		private void OnTeacheruiEbuttonClicked(GameObject go)
		{
			if(teacheruiEbuttonClickedCallback != null)
				teacheruiEbuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards the TeacherUI SoundButton click. It is independent of SoundToggle's
		/// value-change hook.
		/// </summary>
		private void OnTeacheruiSoundbuttonClicked(GameObject go)
		{
			if(teacheruiSoundbuttonClickedCallback != null)
				teacheruiSoundbuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards the TeacherUI QButton click unchanged.
		/// </summary>
		private void OnTeacheruiQbuttonClicked(GameObject go)
		{
			if(teacheruiQbuttonClickedCallback != null)
				teacheruiQbuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards the FightPlayersInfo CloseButton click. This class does not hide the panel
		/// itself.
		/// </summary>
		private void OnFightplayersinfoClosebuttonClicked(GameObject go)
		{
			if(fightplayersinfoClosebuttonClickedCallback != null)
				fightplayersinfoClosebuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards the SoundSetting Save click. The slider values are not read here, so a hook
		/// that needs them must read the slider fields itself.
		/// </summary>
		private void OnSoundsettingBgSavebuttonClicked(GameObject go)
		{
			if(soundsettingBgSavebuttonClickedCallback != null)
				soundsettingBgSavebuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards the SoundSetting Cancel click, with no change to the sliders by this class.
		/// </summary>
		private void OnSoundsettingBgCancelbuttonClicked(GameObject go)
		{
			if(soundsettingBgCancelbuttonClickedCallback != null)
				soundsettingBgCancelbuttonClickedCallback(go);
		}

		/// <summary>
		/// Forwards the SoundSetting Close click. Its hook is separate from the Cancel hook, even
		/// though both buttons sit in the same panel.
		/// </summary>
		private void OnSoundsettingClosebuttonClicked(GameObject go)
		{
			if(soundsettingClosebuttonClickedCallback != null)
				soundsettingClosebuttonClickedCallback(go);
		}
	}
}
