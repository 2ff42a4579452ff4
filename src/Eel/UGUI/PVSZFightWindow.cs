/*
 * Drives the fight screen's panels and forwards player input to whoever subscribes to its public
 * Action fields. OnStart wires the view's button callbacks and pointer listeners to private
 * handlers, and most of those handlers only invoke one of the Actions. An outside controller then
 * updates the screen through the public Show and Reflesh methods. The lists of plants, equipment,
 * answers, beans and player cards reuse the children of a layout group, and clone the template
 * only when there are more entries than children. The answer and equipment click handlers read an
 * index or id back from the GameObject name set during the refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Eel.RtsFrameSync;
namespace Eel.UGUI
{
    public class PVSZFightWindow : SingletonWindow<PVSZFightWindow>
    {
        /// <summary>
        /// Subscribers set these fields; the handlers below invoke them when the matching control
        /// is used.
        /// </summary>
        public Action onClickTestBtn;
        public Action onClickCreateBtn;
        public Action onClickPauseBtn;
        public Action onClickEndGameBtn;
        public Action<int> onClickEquipItem;
        public Action<string, int> onClickAnswerItem;
        public Action onClickTeamABtn;
        public Action onClickTeamBBtn;
        public Action onClickBeanBtn;
        public Action<PVSZFightHandler.QuestionType> onClickChangeQuestionType;
        public Action<Vector2> onPlantChangeDown;
        public Action onClickAngryBtn;
        /// <summary>
        /// The sound save, cancel and close and the teacher sound Actions are invoked without a
        /// null check, so they must be assigned before those buttons can be clicked.
        /// </summary>
        public Action onClickSoundSaveBtn;
        public Action onClickSoundCancelBtn;
        public Action onClickSoundCloseBtn;
        public Action onClickTeaSoundBtn;
        /// <summary>
        /// Assigned in OnStart, so every other method depends on OnStart having run first.
        /// </summary>
        public UIPVSZFightWindowView view;
        protected override void OnActive(bool active)     {
        }

        protected override void OnStart()
        {
            // A direct cast, so it throws InvalidCastException if the base View is of another
            // type.
            view = (UIPVSZFightWindowView)View;
            view.testbuttonClickedCallback  = OnClickTestBtn;
            view.createbuttonClickedCallback  = OnClickCreateBtn;
            view.teamaTeamabuttonClickedCallback  = OnClickTeamABtn;
            view.teambTeambbuttonClickedCallback  = OnClickTeamBBtn;
            view.fightplayersinfoClosebuttonClickedCallback  = OnFightPlayersClose;
            view.answerquestionBeanbuttonClickedCallback  = OnClickBeanBtn;
            view.answerquestionAngryButtonClickedCallback  = OnAngryClick;
            view.teacheruiPausebuttonClickedCallback  = OnPauseClick;
            view.teacheruiEbuttonClickedCallback  = OnEndGameClick;
            view.teacheruiSoundbuttonClickedCallback  = OnTeaSoundClick;
            view.teacheruiQbuttonClickedCallback  = OnQButtonClick;
            // The three question-type toggles go through ClickTriggerListener, which passes the
            // clicked GameObject, so the handlers receive a non-null argument and raise
            // onClickChangeQuestionType.
            ClickTriggerListener.Get(view.teacherui_chtoggle_toggle.gameObject).SetOnPointerClick(OnClickChBtn);
            ClickTriggerListener.Get(view.teacherui_entoggle_toggle.gameObject).SetOnPointerClick(OnClickEnBtn);
            ClickTriggerListener.Get(view.teacherui_soundtoggle_toggle.gameObject).SetOnPointerClick(OnClickSoundBtn);
            // Pointer-down on the plant change image reports the pointer's screen position through
            // onPlantChangeDown.
            EventTriggerListener.Get(view.plantchange_image.gameObject).onDown = OnPlantchangeDown;
            // Every panel starts hidden and is shown later by ShowSelectPlants, ShowSelectEquips,
            // ShowQuestion, ShowFightPlayersInfo or OpenSoundSetting.
            view.selectplants_image.gameObject.SetActive(false);
            view.buyequip_image.gameObject.SetActive(false);
            view.preparetime_text.gameObject.SetActive(false);
            view.bigpreparetime_text.gameObject.SetActive(false);
            view.fightplayersinfo_image.gameObject.SetActive(false);
            view.answerquestion_image.gameObject.SetActive(false);
            view.teacherui_image.gameObject.SetActive(false);
            view.soundsetting_image.gameObject.SetActive(false);
            // These slider listeners only refresh the percentage labels; nothing is stored until a
            // subscriber handles the save button.
            view.soundsetting_bg_ver_bg_slider.onValueChanged.AddListener(OnSoundBgChange);
            view.soundsetting_bg_ver_game_slider.onValueChanged.AddListener(OnSoundGameChange);
            view.soundsetting_bg_ver_word_slider.onValueChanged.AddListener(OnSoundWordChange);
            view.soundsettingBgSavebuttonClickedCallback  = OnSoundSaveClick;
            view.soundsettingBgCancelbuttonClickedCallback  = OnSoundCancelClick;
            view.soundsettingClosebuttonClickedCallback  = OnSoundCloseClick;
            // Passing null selects English visually without invoking onClickChangeQuestionType, so
            // opening the window raises no type-change event.
            OnClickEnBtn(null);
            AudioManager.PlayMusic(2);
        }

        void OnQButtonClick(GameObject obj)
        {
            // Calls GameMgr.Instance.Test directly instead of going through an Action field.
            GameMgr.Instance.Test();
        }

        void OnTeaSoundClick(GameObject obj)
        {
            onClickTeaSoundBtn();
        }

        void OnSoundCloseClick(GameObject obj)
        {
            onClickSoundCloseBtn();
        }

        void OnSoundCancelClick(GameObject obj)
        {
            onClickSoundCancelBtn();
        }

        void OnSoundSaveClick(GameObject obj)
        {
            onClickSoundSaveBtn();
        }

        void OnSoundWordChange(float value)
        {
            // Shows the slider value as a whole percentage, and the int cast truncates, so 0.456
            // becomes 45.6 and then "45".
            view.soundsetting_bg_ver_word_handleslidearea_handle_value_text.text = ((int)(value * 100)).ToString();
        }

        void OnSoundGameChange(float value)
        {
            view.soundsetting_bg_ver_game_handleslidearea_handle_value_text.text = ((int)(value * 100)).ToString();
        }

        void OnSoundBgChange(float value)
        {
            view.soundsetting_bg_ver_bg_handleslidearea_handle_value_text.text = ((int)(value * 100)).ToString();
        }

        void OnEndGameClick(GameObject obj)
        {
            onClickEndGameBtn?.Invoke();
        }

        void OnPauseClick(GameObject obj)
        {
            onClickPauseBtn?.Invoke();
        }

        void OnAngryClick(GameObject obj)
        {
            onClickAngryBtn?.Invoke();
        }

        /// <summary>
        /// The three toggle handlers keep one selection: the chosen toggle is switched on at full
        /// scale and the other two are switched off at 0.8 scale. A null go means a call from code,
        /// which skips the event.
        /// </summary>
        void OnClickSoundBtn(GameObject go)
        {
            view.teacherui_chtoggle_toggle.isOn = false;
            view.teacherui_chtoggle_background_image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            view.teacherui_entoggle_toggle.isOn = false;
            view.teacherui_entoggle_background_image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            view.teacherui_soundtoggle_toggle.isOn = true;
            view.teacherui_soundtoggle_background_image.transform.localScale = Vector3.one;
            if(go != null)
            {
                onClickChangeQuestionType?.Invoke(PVSZFightHandler.QuestionType.SOUND);
            }
        }

        void OnClickEnBtn(GameObject go)
        {
            view.teacherui_chtoggle_toggle.isOn = false;
            view.teacherui_chtoggle_background_image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            view.teacherui_entoggle_toggle.isOn = true;
            view.teacherui_entoggle_background_image.transform.localScale = Vector3.one;
            view.teacherui_soundtoggle_toggle.isOn = false;
            view.teacherui_soundtoggle_background_image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            if(go != null)
            {
                onClickChangeQuestionType?.Invoke(PVSZFightHandler.QuestionType.EN);
            }
        }

        /// <summary>
        /// The fill is the float ratio angry / maxAngry, so angry 30 with maxAngry 120 gives 0.25.
        /// A maxAngry of 0 yields Infinity or NaN instead of throwing.
        /// </summary>
        public void RefleshAngry(int angry, int maxAngry)
        {
            view.answerquestion_angry_bg_num_text.text = angry.ToString();
            view.answerquestion_angry_slider.value = angry * 1.0f / maxAngry;
        }

        /// <summary>
        /// Tweens the slider over 0.2 seconds and updates the number label only when the tween
        /// completes. When targetcount equals maxcount, the bar first fills to 1 and then jumps to
        /// lastcount / maxcount. For example, lastcount 0 and maxcount 5 fill the bar and then
        /// reset it to empty. A maxcount of zero or below resets the bar and label at once and
        /// avoids the division.
        /// </summary>
        public void RefleshZombieRight(int precount, int lastcount, int targetcount, int maxcount)
        {
            if(maxcount > 0)
            {
                if(targetcount != maxcount)
                {
                    view.answerquestion_zombieright_slider.DOValue(lastcount * 1.0f / maxcount, 0.2f)
                    .onComplete = () => {
                        view.answerquestion_zombieright_bg_num_text.text = lastcount.ToString();
                    };
                }
                else
                {
                    view.answerquestion_zombieright_slider.DOValue(1, 0.2f)
                    .onComplete = () => {
                        view.answerquestion_zombieright_slider.value = lastcount * 1.0f / maxcount;
                        view.answerquestion_zombieright_bg_num_text.text = lastcount.ToString();
                    };
                }
            }
            else
            {
                view.answerquestion_zombieright_slider.value = 0;
                view.answerquestion_zombieright_bg_num_text.text = "0";
            }
        }

        void OnClickChBtn(GameObject go)
        {
            view.teacherui_chtoggle_toggle.isOn = true;
            view.teacherui_chtoggle_background_image.transform.localScale = Vector3.one;
            view.teacherui_entoggle_toggle.isOn = false;
            view.teacherui_entoggle_background_image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            view.teacherui_soundtoggle_toggle.isOn = false;
            view.teacherui_soundtoggle_background_image.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            if(go != null)
            {
                onClickChangeQuestionType?.Invoke(PVSZFightHandler.QuestionType.CH);
            }
        }

        void OnPlantchangeDown(GameObject go, PointerEventData data)
        {
            onPlantChangeDown?.Invoke(data.position);
        }

        void OnClickBeanBtn(GameObject obj)
        {
            onClickBeanBtn?.Invoke();
        }

        /// <summary>
        /// Closing only hides the panel; its item children stay as they are for the next
        /// ShowFightPlayersInfo.
        /// </summary>
        void OnFightPlayersClose(GameObject obj)
        {
            view.fightplayersinfo_image.gameObject.SetActive(false);
        }

        void OnClickTeamBBtn(GameObject obj)
        {
            onClickTeamBBtn?.Invoke();
        }

        void OnClickTeamABtn(GameObject obj)
        {
            onClickTeamABtn?.Invoke();
        }

        void OnClickCreateBtn(GameObject obj)
        {
            onClickCreateBtn?.Invoke();
        }

        void OnClickTestBtn(GameObject obj)
        {
            onClickTestBtn?.Invoke();
        }

        /// <summary>
        /// Time of the last one-second tick in OnUpdate, measured in seconds since the level
        /// loaded.
        /// </summary>
        float lastPlayerHeartbeatTime;
        /// <summary>
        /// Does nothing until LockStep has started, then records the time at most once per second.
        /// With the last tick at 3.2, calls at 3.9 return early and the call at 4.2 stores 4.2.
        /// </summary>
        protected override void OnUpdate()
        {
            float timeNow = Time.timeSinceLevelLoad;
            if (!LockStep.Instance.Start)
                return;
            if(timeNow - lastPlayerHeartbeatTime < 1.0f)
                return;
            lastPlayerHeartbeatTime = Time.timeSinceLevelLoad;
        }

        /// <summary>
        /// Shows the plant panel and the prepare timers and hides the equipment panel. It then
        /// fills one plant item for each id in the config's selectPlant list, in list order.
        /// </summary>
        public void ShowSelectPlants()
        {
            view.selectplants_image.gameObject.SetActive(true);
            view.buyequip_image.gameObject.SetActive(false);
            view.preparetime_text.gameObject.SetActive(true);
            view.bigpreparetime_text.gameObject.SetActive(true);
            var ids = ConfigTable.ConstantRefMgr.Get().selectPlant;
            for (int i = 0; i < ids.Count; i++)
            {
                if(i >= view.selectplants_hor_horizontallayoutgroup.transform.childCount)
                {
                    // Instantiate appends the clone as the last child. Because i equals childCount
                    // here, GetChild(i) on the next line returns the new clone.
                    UnityEngine.Object.Instantiate(view.selectplants_hor_plantitem_uiplantitemview.gameObject, view.selectplants_hor_horizontallayoutgroup.transform);
                }
                UIPlantItemView plantItemView = view.selectplants_hor_horizontallayoutgroup.transform.GetChild(i).GetComponent<UIPlantItemView>();
                ConfigTable.UnitRef unitRef = ConfigTable.UnitRefMgr.Get(ids[i]);
                RefleshPlantItem(plantItemView, unitRef);
            }
        }

        public void ShowEquipCurGold(int gold)
        {
            view.buyequip_gold_text.text = gold.ToString();
        }

        /// <summary>
        /// Chooses the config list used by ShowSelectEquips: Pen reads selectPen, and every other
        /// value reads selectEquip.
        /// </summary>
        public enum EquipType
        {
            Pen,
            Tong,
        }
        private EquipType equipType;
        public void ShowSelectEquips(EquipType eType)
        {
            equipType = eType;
            view.selectplants_image.gameObject.SetActive(false);
            view.buyequip_image.gameObject.SetActive(true);
            view.preparetime_text.gameObject.SetActive(true);
            view.bigpreparetime_text.gameObject.SetActive(true);
            // The ids are copied into a new list, so the loop only reads the config list.
            List<int> ids = new List<int>();
            if(equipType == EquipType.Pen)
            {
                ids.AddRange(ConfigTable.ConstantRefMgr.Get().selectPen);
            }
            else
            {
                ids.AddRange(ConfigTable.ConstantRefMgr.Get().selectEquip);
            }
            for (int i = 0; i < ids.Count; i++)
            {
                if(i >= view.buyequip_hor_horizontallayoutgroup.transform.childCount)
                {
                    UnityEngine.Object.Instantiate(view.buyequip_hor_equipitem_uiequipitemview.gameObject, view.buyequip_hor_horizontallayoutgroup.transform);
                }
                UIEquipItemView equipItemView = view.buyequip_hor_horizontallayoutgroup.transform.GetChild(i).GetComponent<UIEquipItemView>();
                // RefleshEquipItem sets the name again to unitRef.id. OnEquipItemClick parses that
                // name, so onClickEquipItem receives a unit id and not a slot position.
                equipItemView.name = ids[i].ToString();
                ConfigTable.UnitRef unitRef = ConfigTable.UnitRefMgr.Get(ids[i]);
                RefleshEquipItem(equipItemView, unitRef);
            }
        }
        
        public void ShowQuestion(bool active)
        {
            view.answerquestion_image.gameObject.SetActive(active);
        }
        /// <summary>
        /// Clears the question and the text of every existing answer item but keeps the items
        /// active. OnAnswerQuestion ignores items with empty text, so clicks do nothing until
        /// RefleshQuestion fills them again.
        /// </summary>
        public void DisableQuestion()
        {
            view.answerquestion_bean_image.gameObject.SetActive(false);
            view.answerquestion_tip_text.text = "";
            for (int i = 0; i < view.answerquestion_hor_horizontallayoutgroup.transform.childCount; i++)
            {
                UIAnswerItemView answerItemView = view.answerquestion_hor_horizontallayoutgroup.transform.GetChild(i).GetComponent<UIAnswerItemView>();
                answerItemView.gameObject.SetActive(true);
                answerItemView.name = i.ToString();
                answerItemView.icon_image.gameObject.SetActive(false);
                answerItemView.ClickedCallback = OnAnswerQuestion;
                answerItemView.text_text.text = "";
            }
        }

        /// <summary>
        /// Each call clones the player-info template under the UIScene layer anchor and returns a
        /// new instance that the caller keeps.
        /// </summary>
        public UIPlayerInfoView CreatePlayerInfo()
        {
            GameObject obj = UIUtils.Instantiate(view.playerinfo_uiplayerinfoview.gameObject, SingletonSpawningMonoBehaviour<WindowManager>.Instance.UGuiAnchorParent(WindowDef.LayerType.UIScene), false);
            return obj.GetComponent<UIPlayerInfoView>();
        }
        
        /// <summary>
        /// Each answer item is named by its index, which OnAnswerQuestion parses. A null answer is
        /// shown as empty text, and that item then ignores clicks.
        /// </summary>
        public void RefleshQuestion(bool isBean, string question, List<string> answers)
        {
            view.answerquestion_bean_image.gameObject.SetActive(isBean);
            view.answerquestion_tip_text.text = question;
            int i = 0;
            for (i = 0; i < answers.Count; i++)
            {
                if(i >= view.answerquestion_hor_horizontallayoutgroup.transform.childCount)
                {
                    UnityEngine.Object.Instantiate(view.answerquestion_hor_answeritem_uiansweritemview.gameObject, view.answerquestion_hor_horizontallayoutgroup.transform);
                }
                UIAnswerItemView answerItemView = view.answerquestion_hor_horizontallayoutgroup.transform.GetChild(i).GetComponent<UIAnswerItemView>();
                answerItemView.gameObject.SetActive(true);
                answerItemView.name = i.ToString();
                answerItemView.icon_image.gameObject.SetActive(false);
                answerItemView.ClickedCallback = OnAnswerQuestion;
                answerItemView.text_text.text = answers[i] ?? "";
            }
            // Hides the children left over from an earlier, longer answer list. With 3 answers and
            // 4 children, child 3 is hidden.
            for (; i < view.answerquestion_hor_horizontallayoutgroup.transform.childCount; i++)
            {
                view.answerquestion_hor_horizontallayoutgroup.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows exactly bean icons and clones the icon template when more are needed. A bean count
        /// of zero or below skips the first loop and hides every icon.
        /// </summary>
        public void RefleshBean(int bean)
        {
            int i = 0;
            for (i = 0; i < bean; i++)
            {
                if(i >= view.answerquestion_beanbutton_hor_horizontallayoutgroup.transform.childCount)
                {
                    UnityEngine.Object.Instantiate(view.answerquestion_beanbutton_hor_bean_image.gameObject, view.answerquestion_beanbutton_hor_horizontallayoutgroup.transform);
                }
                view.answerquestion_beanbutton_hor_horizontallayoutgroup.transform.GetChild(i).gameObject.SetActive(true);
            }
            for (; i < view.answerquestion_beanbutton_hor_horizontallayoutgroup.transform.childCount; i++)
            {
                view.answerquestion_beanbutton_hor_horizontallayoutgroup.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Depends on a child named "Text" holding a Text component; if it is missing, Find returns
        /// null and the access throws.
        /// </summary>
        void OnAnswerQuestion(GameObject go)
        {
            if(go.transform.Find("Text").GetComponent<Text>().text.Equals(""))
                return;
                
            // The name is the index set in RefleshQuestion or DisableQuestion; the question text
            // shown at the moment of the click is passed along with it.
            int index = int.Parse(go.name);
            onClickAnswerItem?.Invoke(view.answerquestion_tip_text.text, index);
        }

        void RefleshEquipItem(UIEquipItemView equipItemView, ConfigTable.UnitRef unitRef)
        {
            equipItemView.name_text.text = unitRef.name;
            equipItemView.name = unitRef.id.ToString();
            equipItemView.cost_text.text = unitRef.needScore.ToString();
            // The sprite is assigned in the load callback, so the icon can keep its previous
            // sprite until loading finishes.
            UGUIUtil.LoadSpriteAtlas("AtlasFight", unitRef.icon, (sprite)=>{
                equipItemView.icon_image.sprite = sprite;
            });
            equipItemView.ClickedCallback = OnEquipItemClick;
        }

        void OnEquipItemClick(GameObject obj)
        {
            int index = int.Parse(obj.name);
            onClickEquipItem?.Invoke(index);
        }

        void RefleshPlantItem(UIPlantItemView plantItemView, ConfigTable.UnitRef unitRef)
        {
            plantItemView.text_text.text = unitRef.name;
            plantItemView.name = unitRef.id.ToString();
            plantItemView.lock_image.gameObject.SetActive(false);
            plantItemView.cost_text.text = "";
            // Only the icon "plant2" gets the euler angles (1, -1, 1); every other icon gets one
            // degree on each axis.
            if(unitRef.icon.Equals("plant2"))
            {
                plantItemView.icon_image.transform.localEulerAngles = new Vector3(1, -1, 1);
            }
            else
            {
                plantItemView.icon_image.transform.localEulerAngles = Vector3.one;
            }
            UGUIUtil.LoadSpriteAtlas("AtlasFight", unitRef.icon, (sprite)=>{
                plantItemView.icon_image.sprite = sprite;
            });
        }


        /// <summary>
        /// Above 5 the small text shows the time. At 5 or below the small text is cleared and the
        /// big text shows the time. For example, 6 sets the small text to "6", and 5 sets the small
        /// text to "" and the big text to "5". The big text is never cleared here.
        /// </summary>
        public void RefleshPrepareCountDown(int time)
        {
            view.preparetime_text.text = time.ToString();
            if(time <= 5)
            {
                view.preparetime_text.text = "";
                view.bigpreparetime_text.text = time.ToString();
            }
        }

        public void RefleshCountDown(int time)
        {
            view.countdown_text.text = time.ToString();
        }

        public void RefleshScore(int playersAScore, int playersBScore)
        {
            view.teama_teamabutton_score_text.text = playersAScore.ToString();
            view.teamb_teambbutton_score_text.text = playersBScore.ToString();
        }

        public void ShowTeamAButton(bool show)
        {
            view.teama_image.gameObject.SetActive(show);
        }

        public void ShowTeamBButton(bool show)
        {
            view.teamb_image.gameObject.SetActive(show);
        }
        
        public void ShowBeanButton(bool show)
        {
            view.answerquestion_beanbutton_button.gameObject.SetActive(show);
        }

        public void ShowPlantChange(bool show)
        {
            view.plantchange_image.gameObject.SetActive(show);
        }

        public void ShowDrop(bool show)
        {
            view.drop_image.gameObject.SetActive(show);
        }

        /// <summary>
        /// Opens the panel and fills one card per player, then hides any leftover cards.
        /// </summary>
        public void ShowFightPlayersInfo(string name, List<PVSZFightPlayer> players)
        {
            view.fightplayersinfo_image.gameObject.SetActive(true);
            view.fightplayersinfo_bg_text_text.text = name;
            int i = 0;
            for (i = 0; i < players.Count; i++)
            {
                if(i >= view.fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup.transform.childCount)
                {
                    UnityEngine.Object.Instantiate(view.fightplayersinfo_scrollview2_viewport_content_fightplayeritem_uifightplayeritemview.gameObject, view.fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup.transform);
                }
                UIFightPlayerItemView playerItemView = view.fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup.transform.GetChild(i).GetComponent<UIFightPlayerItemView>();
                playerItemView.gameObject.SetActive(true);
                playerItemView.name_text.text = players[i].info.playerName;
                // The score is shown as correct count over wrong count, so 7 correct and 2 wrong
                // reads "7/2".
                playerItemView.score_text.text = players[i].CorrectNum + "/" + players[i].WrongNum;
                // The avatar arrives as a Base64 string, and GameMgr turns it into a sprite.
                playerItemView.icon_image.sprite = GameMgr.Instance.Base64StringToTexture(players[i].info.Avatar);
                
                // Builds a space-separated list of the distinct wrong words by their en field, in
                // first-seen order. For example, cat, dog, cat becomes "cat dog".
                string wrongStr = "";
                List<string> wrongs = new List<string>();
                for (int j = 0; j < players[i].WrongQuestions.Count; j++)
                {
                    if(!wrongs.Contains(players[i].WrongQuestions[j].en))
                    {
                        wrongs.Add(players[i].WrongQuestions[j].en);
                        if(!wrongStr.Equals(""))
                        {
                            wrongStr += " ";
                        }
                        wrongStr += players[i].WrongQuestions[j].en;
                    }
                }
                playerItemView.wrong_text.text = wrongStr;
            }
            for (; i < view.fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup.transform.childCount; i++)
            {
                view.fightplayersinfo_scrollview2_viewport_content_gridlayoutgroup.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys only the first child of the DragParent object under the window root. Destroy
        /// runs at the end of the frame, so childCount still counts that child until then.
        /// </summary>
        public void ClearDragParent()
        {
            if(this.Wnd.transform.Find("DragParent").childCount > 0)
            {
                UnityEngine.Object.Destroy(this.Wnd.transform.Find("DragParent").GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// The stored volumes are on a 0–100 scale and the sliders on 0–1, so 80 becomes 0.8.
        /// Changing a slider's value fires onValueChanged, which updates the percentage labels.
        /// </summary>
        public void OpenSoundSetting()
        {
            view.soundsetting_image.gameObject.SetActive(true);
            view.soundsetting_bg_ver_bg_slider.value = AudioManager._musicVolumeSetting * 1.0f / 100;
            view.soundsetting_bg_ver_game_slider.value = AudioManager._soundVolumeSetting * 1.0f / 100;
            view.soundsetting_bg_ver_word_slider.value = GameMgr.Instance.wordSound * 1.0f / 100;
        }
    }
}
