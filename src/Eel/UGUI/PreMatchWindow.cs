using com.lormenia.game.protobuf.data;
using Eel.FrameExtension;
using Eel.LocalData;
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    /// <summary>
    /// Pre-match form: who plays (teacher or student), the player's fight info and the two
    /// teams, then a match request. The room is the lesson; the teacher starts it from the match
    /// window.
    /// </summary>
    public class PreMatchWindow : SingletonWindow<PreMatchWindow>, IFightHandlerBase
    {
        /// <summary>
        /// The form names no room size, so the room takes up to this many players and otherwise
        /// waits for the match window's Start.
        /// </summary>
        private const int RoomPlayerCount = 50;

        private UIPreMatchWindowView view;

        private bool isTeacher;

        public FightHandlerBase fightHandler
        {
            get;
            set;
        }

        public void OpenWithFightHandlerBase(FightHandlerBase fightHandlerBase)
        {
            ExtendFightModule.Open<PreMatchWindow>(this, fightHandlerBase);
        }

        protected override void OnStart()
        {
            view = View as UIPreMatchWindowView;
            view.istToggleToggleClickedCallback = OnIsTeacherChanged;
            view.matchbuttonClickedCallback = OnClickMatchBtn;
            isTeacher = view.ist_toggle_toggle.isOn;
            view.mask_image.gameObject.SetActive(false);
        }

        private void OnIsTeacherChanged(GameObject go, bool isOn)
        {
            isTeacher = isOn;
        }

        /// <summary>
        /// Once matchmaking entry is confirmed, the match window opens with this same fight
        /// handler.
        /// </summary>
        private void OnFightRoomMatch(pbId32 data)
        {
            ExtendFightModule.Open<MatchWindow>(SingletonWindow<MatchWindow>.Instance, fightHandler);
        }

        /// <summary>
        /// The form becomes this player's fight info and the lesson's local data; the first send
        /// connects and logs in as the form's ID.
        /// </summary>
        private void OnClickMatchBtn(GameObject go)
        {
            int userId, teacherId, gameId, chapter, section, vipLevel, score, teamAScore, teamBScore;
            if (!GetNumber(view.playerinfo_list_id_inputfield_inputfield, "ID", out userId)
                || !GetNumber(view.playerinfo_list_tid_inputfield_inputfield, "TID", out teacherId)
                || !GetNumber(view.playerinfo_list_chapter_inputfield_inputfield, "Chapter", out chapter)
                || !GetNumber(view.playerinfo_list_section_inputfield_inputfield, "Section", out section)
                || !GetNumber(view.playerinfo_list_gameid_inputfield_inputfield, "GameID", out gameId)
                || !GetNumber(view.playerinfo_list_vip_inputfield_inputfield, "VIP", out vipLevel)
                || !GetNumber(view.playerinfo_list_score_inputfield_inputfield, "Score", out score)
                || !GetNumber(view.baninfo_list_teamascore_inputfield_inputfield, "TeamAScore", out teamAScore)
                || !GetNumber(view.baninfo_list_teambscore_inputfield_inputfield, "TeamBScore", out teamBScore))
            {
                return;
            }
            string bookId = view.playerinfo_list_bookid_inputfield_inputfield.text;
            string lessonsId = view.playerinfo_list_lessonsid_inputfield_inputfield.text;
            BookGameFightInfo fightInfo = new BookGameFightInfo(userId, view.playerinfo_list_name_inputfield_inputfield.text, string.Empty, gameId, teacherId, bookId, chapter, section, vipLevel,
                score, view.playerinfo_list_teamname_inputfield_inputfield.text, view.playerinfo_list_studyinfo_inputfield_inputfield.text, view.playerinfo_list_courseid_inputfield_inputfield.text, lessonsId,
                view.baninfo_list_teamaname_inputfield_inputfield.text, teamAScore, view.baninfo_list_teambname_inputfield_inputfield.text, teamBScore);

            // The fight asks questions of this book part, and the quit report names the lesson.
            PvZInitData initData = SingletonSpawningMonoBehaviour<PvZInitData>.Instance;
            initData.Clear();
            if (isTeacher)
            {
                initData.TeacherData = new TeacherData();
                initData.TeacherData.LessonsId = lessonsId;
            }
            else
            {
                initData.StudentData = new StudentData();
                initData.StudentData.LessonsId = lessonsId;
            }
            initData.GameData = new GameData();
            initData.GameData.Bookid = bookId;
            initData.GameData.Chapter = chapter.ToString();
            initData.GameData.Section = section.ToString();

            Service service = Framework.Instance.GetService();
            if (service.playerId != userId)
            {
                // Another player: the next send connects and logs in anew.
                service.Close();
                service.playerId = userId;
            }
            fightHandler.fightModule.EnterFightRoomMatchSend(lessonsId, RoomPlayerCount, fightInfo.Save());
        }

        /// <summary>
        /// An empty or non-numeric field is told to the player, and the request is not sent.
        /// </summary>
        private bool GetNumber(InputField input, string name, out int value)
        {
            if (int.TryParse(input.text, out value))
            {
                return true;
            }
            SingletonWindow<TinyTip>.Instance.Open(string.Format("{0}请填写数字", name));
            return false;
        }

        protected override void OnActive(bool active)
        {
            RegisterEvent(active);
        }

        protected override void OnUpdate()
        {
        }

        private void RegisterEvent(bool register)
        {
            if (register)
            {
                fightHandler.fightModule.enterFightRoomMatchEvent += OnFightRoomMatch;
            }
            else
            {
                fightHandler.fightModule.enterFightRoomMatchEvent -= OnFightRoomMatch;
            }
        }
    }
}
