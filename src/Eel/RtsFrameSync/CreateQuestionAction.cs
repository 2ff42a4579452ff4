/*
 * Asks the simulation to give the sending player a new question from a given book, chapter and
 * section. AnswerAction builds it on the answering player's client after each graded answer and
 * sends it through PlayerLogicFrameSend. GetFrom and SaveTo carry the three values as UTF-8 JSON
 * in the command data, and ExecAction hands them to the player's ChangeQuestion.
 */
using System.Text;
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class CreateQuestionAction : FightActorAction
    {
        string bookId;
        int chapter;
        int section;

        public CreateQuestionAction()
        {
        }

        /// <summary>
        /// Built without an actor id, so it addresses the player identified by userId rather than
        /// an actor on the board.
        /// </summary>
        public CreateQuestionAction(string bookId,int chapter,int section)
        {
            this.bookId = bookId;
            this.chapter = chapter;
            this.section = section;
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_CREATEQUESTION;


        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
            var data = new CreateQuestionData();
            data.Load(cmd.data);
            this.bookId = data.bookId;
            this.chapter = data.chapter;
            this.section = data.section;
        }

        public override void ExecAction()
        {
            base.ExecAction();
            // The player is looked up by the command's userId, so the new question goes to whoever
            // sent the command.
            var player = FightMgr.Instance.RtsFrameSyncFightHandler.GetPlayer(userId);
            (player as PVSZFightPlayer).ChangeQuestion(bookId, chapter, section);
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            var data = new CreateQuestionData(bookId, chapter, section);
            cmd.data = data.Save();
        }

        /// <summary>
        /// The JSON keys are bookId, chapter and section; chapter and section arrive as numbers,
        /// because the sender has already parsed them.
        /// </summary>
        [System.Serializable]
        class CreateQuestionData
        {
            public string bookId;
            public int chapter;
            public int section;

            public CreateQuestionData()
            {
            }

            public CreateQuestionData(string bookId,int chapter,int section)
            {
                this.bookId = bookId;
                this.chapter = chapter;
                this.section = section;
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
