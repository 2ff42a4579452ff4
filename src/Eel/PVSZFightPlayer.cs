/*
 * Player state for the PVSZ mode: camp, control, gold, score, bean, answer statistics and the
 * current question with its shuffled answer order. On each update, the local non-teacher player
 * first finds its question bank and sends one CreateQuestionAction. After that it sends another
 * request each time questionTime elapses while its own actor is attacking. When a question
 * arrives, ChangeQuestion reloads the bank if the book, chapter or section changed, takes a topic,
 * shuffles the answer slots and raises onQuestionChange. The static change events are shared by
 * every instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.lormenia.game.protobuf.data;

namespace Eel
{
    public class PVSZFightPlayer:FightPlayerBase
    {
        /// <summary>
        /// These events are static, so one subscriber hears changes from every player and tells
        /// them apart by the instance passed in.
        /// </summary>
        public static System.Action<PVSZFightPlayer> onQuestionChange;
        public static System.Action<PVSZFightPlayer> onGoldChange;
        public static System.Action<PVSZFightPlayer> onBeanChange;
        
        public enum Camp
        {
            A,
            B
        }

        public enum Control
        {
            Factory,
            Tower
        }

        public Camp camp;
        public Control control;
        public int Pos;
        public Control Ctrl { get { return control; } set { control = value; } }
        int gold;
        int score;
        int bean;
        /// <summary>
        /// The setter raises onGoldChange on every assignment, even when the value does not change.
        /// </summary>
        public int Gold { get { return gold; } set { gold = value; if (onGoldChange != null) onGoldChange(this); } }
        public int Score { get { return score; } set { score = value; } }
        /// <summary>
        /// The value is clamped to 0 through 5 before the event fires. Setting 7 stores 5, and
        /// setting -2 stores 0.
        /// </summary>
        public int Bean { get { return bean; } set { bean = Mathf.Clamp(value, 0, 5); if (onBeanChange != null) onBeanChange(this); } }
        public bool IsTeacher { get { return (info.teacherId == info.userId); } }
        public int Combo;
        public BookGameFightInfo info;
        public Topic topic;
        public List<AnswerResult.Word> RightQuestions = new List<AnswerResult.Word>();
        public List<AnswerResult.Word> WrongQuestions = new List<AnswerResult.Word>();
        /// <summary>
        /// After ChangeQuestion, this list holds a shuffled order of the answer slots 0 to 3.
        /// </summary>
        public List<int> answers = new List<int>();
        /// <summary>
        /// Seconds since the last question request or question change. Both update and
        /// ChangeQuestion reset it to 0.
        /// </summary>
        float time;
        int correctNum;
        int wrongNum;
        int sxCoin = 1000;
        QuestionBank qb;
        /// <summary>
        /// Set once the first-question check has been settled, so the bank lookup and first request
        /// are not repeated.
        /// </summary>
        bool asked;

        public int CorrectNum { get { return correctNum; } set { correctNum = value; } }
        public int WrongNum { get { return wrongNum; } set { wrongNum = value; } }
        public int SxCoin { get { return sxCoin; } set { sxCoin = value; } }

        /// <summary>
        /// Requires info to be set first. Assigning Gold from info.score also raises onGoldChange.
        /// </summary>
        protected override void InitProperty()
        {
            Ctrl = Control.Tower;
            Gold = info.score;
        }

        /// <summary>
        /// A player has failed once no actors remain.
        /// </summary>
        public override bool IsFailure()
        {
            return GetActors().Count <= 0;
        }

        public override void update(float deleTime)
        {
            time += deleTime;

            // The bank is looked up by the key "bookId-chapter-section". For example, book "b1",
            // chapter 2, section 3 gives "b1-2-3". This branch runs again on every update until
            // the first question is asked for.
            if (!asked && !IsTeacher)
            {
                var key = string.Format("{0}-{1}-{2}", info.bookId, info.chapter, info.section);

                if (QBManager.Instance.DicQuestionBank.ContainsKey(key))
                {
                    qb = QBManager.Instance.DicQuestionBank[key];
                }
                else
                {
                    Eel.UGUI.MessageBox messageBox = SingletonWindow<Eel.UGUI.MessageBox>.Instance;
                    messageBox.Open("提示", "读取的书本不存在" + key, Eel.UGUI.MessageBox.Mode.Ok, "确定", "cancel", null, null, null);
                }

                // Nothing is sent until LockStep has started, or while IsChase is set, so catching
                // up does not produce extra question requests. Another player, or a missing bank,
                // asks for nothing, so its bank is looked up once.
                if (qb == null || UserId != Framework.Instance.GetService().playerId)
                {
                    asked = true;
                }
                else if (LockStep.Instance.Start && !LockStep.Instance.IsChase)
                {
                    asked = true;
                    // Book, chapter and section come from PvZInitData, not from info. Chapter and
                    // Section are parsed with int.Parse, which throws if they are not numeric.
                    CacheData.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new RtsFrameSync.CreateQuestionAction(LocalData.PvZInitData.Instance.GameData.Bookid, int.Parse(LocalData.PvZInitData.Instance.GameData.Chapter), int.Parse(LocalData.PvZInitData.Instance.GameData.Section)));
                }
            }

            // The timed refresh applies only to the local, non-teacher player.
            if (!IsTeacher && UserId == Framework.Instance.GetService().playerId)
            {
                bool isAttack = false;
                // An actor id of 0 means there is no own actor, so isAttack stays false and no
                // timed request is sent.
                int actorID = (fightHandler as RtsFrameSync.PVSZFightHandler).MyActorId;
                if (actorID != 0)
                {
                    var actor = fightHandler.GetActor(actorID);
                    if (actor is RtsFrameSync.FightPlant)
                    {
                        isAttack = (actor as RtsFrameSync.FightPlant).IsStateAttack();
                    }
                    else if (actor is RtsFrameSync.FightFactory)
                    {
                        isAttack = (actor as RtsFrameSync.FightFactory).IsStateAttack();
                    }
                }

                // The timer resets even when nothing can be sent. With questionTime 10, time at
                // 10.2 during a chase is set back to 0 without a request, and the next try comes
                // 10 seconds later.
                if (time >= ConfigTable.ConstantRefMgr.Get().questionTime && isAttack)
                {
                    time = 0;
                    if (LockStep.Instance.Start && !LockStep.Instance.IsChase)
                    {
                        CacheData.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(new RtsFrameSync.CreateQuestionAction(LocalData.PvZInitData.Instance.GameData.Bookid, int.Parse(LocalData.PvZInitData.Instance.GameData.Chapter), int.Parse(LocalData.PvZInitData.Instance.GameData.Section)));
                    }
                }
            }
        }

        /// <summary>
        /// The timer is reset first, so a new question always restarts the periodic request
        /// countdown. The bank is looked up again only when the key differs from the cached one.
        /// </summary>
        public void ChangeQuestion(string bookId,int chapter,int section)
        {
            time = 0;
            if (qb==null || (qb.bookid!= bookId || qb.chapter != chapter || qb.section != section))
            {
                var key = string.Format("{0}-{1}-{2}", bookId, chapter, section);

                if (QBManager.Instance.DicQuestionBank.ContainsKey(key))
                {
                    qb = QBManager.Instance.DicQuestionBank[key];
                }
                else
                {
                    // qb is cleared so the following check returns before anything reads a bank
                    // that no longer matches.
                    qb = null;
                    Eel.UGUI.MessageBox messageBox = SingletonWindow<Eel.UGUI.MessageBox>.Instance;
                    messageBox.Open("提示", "读取的书本不存在" + key, Eel.UGUI.MessageBox.Mode.Ok, "确定", "cancel", null, null, null);
                }
                
            }

            if (qb == null)
                return;

            topic= qb.GetTopic();

            
            // The list is rebuilt from scratch on each call, so it never grows past four entries.
            answers.Clear();
            answers.Add(0);
            answers.Add(1);
            answers.Add(2);
            answers.Add(3);
            // Walks from the last slot to the first and swaps each with a randomly chosen index
            // up to its own. Swapping keeps answers a permutation of 0 to 3.
            for (int i = answers.Count - 1; i >= 0; i--)
            {
                // With answers [0,1,2,3], i = 3 and a draw of 1 swap slots 3 and 1, giving
                // [0,3,2,1]. Slot 3 is then fixed, and the next step works on slots 0 to 2.
                int nextInt = RandomManager.Range(0, i + 1);
                if (nextInt != i)//if such is not already the value at answers[i].
                {
                    int tmp = answers[i]; answers[i] = answers[nextInt]; answers[nextInt] = tmp;
                }
            }
            // The event fires only when a bank was found and a new topic and order are in place.
            if (onQuestionChange != null)
                onQuestionChange(this);
        }
    }
}
