/*
 * Applies one player's answer to the current word question inside the lockstep simulation. The
 * answer index and question text travel as UTF-8 JSON in the command's data bytes: SaveTo writes
 * them through the nested AnswerData and GetFrom reads them back, so both sides must keep the same
 * field names. ExecAction grades the answer against the player's answers list and updates score,
 * counts and combo. A right answer then becomes beans, anger, a projectile or a zombie, depending
 * on the actor and the word's score. On the answering player's own client it then sends a
 * CreateQuestionAction, so the next question also goes through the frame stream.
 */
using System.Text;
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class AnswerAction : FightActorAction
    {
        /// <summary>
        /// Raised only after a correct answer has added the word's score to player.Score; being
        /// static, it is shared by all AnswerAction instances.
        /// </summary>
        public static System.Action onPlayerScoreChange;
        /// <summary>
        /// Carried through the payload, but ExecAction grades by answerIndex alone.
        /// </summary>
        string question;
        int answerIndex;

        public AnswerAction()
        {
        }

        public AnswerAction(int actorId, string question, int answerIndex) : base(actorId)
        {
            this.answerIndex = answerIndex;
            this.question = question;
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_ANSWER;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);

            var data = new AnswerData();
            data.Load(cmd.data);
            this.answerIndex = data.answerIndex;
            this.question = data.question;
        }

        public override void ExecAction(FightActorBase actor)
        {
            base.ExecAction();
            var player = FightMgr.Instance.RtsFrameSyncFightHandler.GetPlayer(userId) as PVSZFightPlayer;
            // A missing answers list or an index outside 0..Count-1 ends execution with nothing
            // changed: no score, no combo reset and no follow-up question.
            if (player.answers == null || answerIndex < 0 || answerIndex >= player.answers.Count)
            {
                return;
            }
            // An entry of 0 marks the correct choice; with answers [2, 0, 1], index 1 is right and
            // index 0 or 2 is wrong.
            var rightCheck = player.answers[answerIndex] == 0;
            if (rightCheck)
            {
                player.CorrectNum++;
                player.Score += player.topic.WordInfo.score;
                onPlayerScoreChange?.Invoke();
                var word = new com.lormenia.game.protobuf.data.AnswerResult.Word();
                word.en = player.topic.WordInfo.word;
                word.ch = player.topic.WordInfo.translate;
                player.RightQuestions.Add(word);
                if (actor is FightPlant)
                {
                    (actor as FightPlant).CorrectNum++;
                    // Plants with an anger gauge always gain anger, and AddAngry gets true when
                    // the word scores 100 or less and false above 100. Plants without a gauge use
                    // the same 100 threshold as factories: above 100 pays a bean, otherwise the
                    // plant fires.
                    if ((actor as FightPlant).MaxAngry > 0)
                    {
                        (actor as FightPlant).AddAngry(player.topic.WordInfo.score <= 100);
                    }
                    else
                    {
                        if (player.topic.WordInfo.score > 100)
                        {
                            player.Bean++;
                        }
                        else
                        {
                            (actor as FightPlant).CreateProjectile(true, true);
                        }
                    }
                }
                else if(actor is FightFactory)
                {
                    (actor as FightFactory).CorrectNum++;
                    //产出豆豆或者僵尸
                    if (player.topic.WordInfo.score > 100)
                    {
                        player.Bean++;
                    }
                    else
                    {
                        (actor as FightFactory).ZombieRight++;
                        // ZombieRight rises on right answers and falls on wrong ones, and a zombie
                        // spawns only when a right answer brings it to exactly 0. From 0, one
                        // wrong makes -1 and the next right makes 0 and spawns; a right from 0
                        // makes 1 and spawns nothing.
                        if ((actor as FightFactory).ZombieRight == 0)
                        {
                            (actor as FightFactory).CreateZombie(true, true);
                        }
                    }
                }
            }
            else
            {
                player.WrongNum++;

                var word = new com.lormenia.game.protobuf.data.AnswerResult.Word();
                word.en = player.topic.WordInfo.word;
                word.ch = player.topic.WordInfo.translate;

                // Contains relies on the Word type's own equality to keep the same word from being
                // listed twice.
                if (!player.WrongQuestions.Contains(word))
                {
                    player.WrongQuestions.Add(word);
                }

                if (actor is FightPlant)
                {
                    // The column is reflected as 16 - x on the same row, so x = 3 maps to 13. If
                    // an attacking plant stands there, the wrong answer makes it fire with
                    // CreateProjectile(false, true).
                    var anotherPos = new Vector2Int(16 - actor.PosInt.x, actor.PosInt.y);
                    var anotherActor = FightMgr.Instance.RtsFrameSyncFightHandler.GetActor(anotherPos);
                    if (anotherActor != null)
                    {
                        var anotherPlant = anotherActor as FightPlant;
                        if (anotherPlant != null && anotherPlant.IsStateAttack())
                        {
                            anotherPlant.CreateProjectile(false, true);
                        }
                    }
                }
                else if(actor is FightFactory)
                {
                    (actor as FightFactory).ZombieRight--;
                }
            }
            // Combo counts consecutive right answers and drops to 0 on any wrong one; the value is
            // passed to the TinyTip2 window below.
            if (rightCheck)
            {
                player.Combo++;
            }
            else
            {
                player.Combo = 0;
            }
            //生成一个新问题
            if (!player.IsTeacher && player.UserId == Framework.Instance.GetService().playerId)
            {
                SingletonWindow<Eel.UGUI.PVSZFightWindow>.Instance.DisableQuestion();
                SingletonWindow<Eel.UGUI.TinyTip2>.Instance.Open(player.Combo);
                // The request is sent only while LockStep has Start set and IsChase clear;
                // int.Parse throws if Chapter or Section is not numeric text.
                if (SingletonMonoBehaviour<LockStep>.Instance.Start && !SingletonMonoBehaviour<LockStep>.Instance.IsChase)
                {
                    var action = new CreateQuestionAction(
                        SingletonSpawningMonoBehaviour<Eel.LocalData.PvZInitData>.Instance.GameData.Bookid,
                        int.Parse(SingletonSpawningMonoBehaviour<Eel.LocalData.PvZInitData>.Instance.GameData.Chapter),
                        int.Parse(SingletonSpawningMonoBehaviour<Eel.LocalData.PvZInitData>.Instance.GameData.Section));
                    CacheData.Instance.rtsFrameSyncFightModule.PlayerLogicFrameSend(action);
                }
            }
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            // cmd.data is assigned after base.SaveTo, so on return it holds this JSON payload.
            var data = new AnswerData(question, answerIndex);
            cmd.data = data.Save();
        }

        /// <summary>
        /// JsonUtility serializes the public fields of a Serializable class, so answerIndex and
        /// question are the JSON keys. Load uses FromJsonOverwrite, which leaves any field absent
        /// from the JSON at its current value.
        /// </summary>
        [System.Serializable]
        class AnswerData
        {
            public int answerIndex;
            public string question;

            public AnswerData()
            {
            }

            public AnswerData(string question, int answerIndex)
            {
                this.question = question;
                this.answerIndex = answerIndex;
            }

            public void Load(byte[] data)
            {
                JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(data), this);
            }

            public byte[] Save()
            {
                var data = JsonUtility.ToJson(this);
                return Encoding.UTF8.GetBytes(data);
            }
        }
    }
}
