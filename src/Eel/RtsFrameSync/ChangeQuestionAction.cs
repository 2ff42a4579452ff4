/*
 * Switches the question type stored on the fight handler, which is shared rather than held per
 * player, and notifies listeners with the sending player's id. The type travels as a plain int in
 * UTF-8 JSON through ChangeQuestionData and is cast back to PVSZFightHandler.QuestionType when the
 * action executes.
 */
using System.Text;
using UnityEngine;

namespace Eel.RtsFrameSync
{
    public class ChangeQuestionAction : FightActorAction
    {
        int questionType;
        /// <summary>
        /// Static hook called with userId after the new type is stored, so listeners already see
        /// the updated value.
        /// </summary>
        public static System.Action<int> onChangeQuestion;

        public ChangeQuestionAction()
        {
        }

        /// <summary>
        /// No actor id is passed to the base, so this command is bound to no actor and overrides
        /// the parameterless ExecAction.
        /// </summary>
        public ChangeQuestionAction(int questionType)
        {
            this.questionType = questionType;
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_CHANGEQUESTIONTYPE;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);

            var data = new ChangeQuestionData();
            data.Load(cmd.data);
            this.questionType = data.questionType;
        }

        /// <summary>
        /// The int is cast without checking, so a number outside the QuestionType values is still
        /// stored on the handler.
        /// </summary>
        public override void ExecAction()
        {
            base.ExecAction();
            (FightMgr.Instance.RtsFrameSyncFightHandler as PVSZFightHandler).questionType = (PVSZFightHandler.QuestionType)questionType;
            onChangeQuestion?.Invoke(userId);
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            var data = new ChangeQuestionData(questionType);
            cmd.data = data.Save();
        }

        [System.Serializable]
        class ChangeQuestionData
        {
            public int questionType;

            public ChangeQuestionData()
            {
            }

            public ChangeQuestionData(int questionType)
            {
                this.questionType = questionType;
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
