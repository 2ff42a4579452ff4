/*
 * Pairs each network action class with its NetActionType code through NetAction.RegistType. The
 * three RTSFRAMESYNCFIGHT codes cover attack, move and move end. The PVSZ codes cover the
 * game-mode actions, from test and create to end game and sound settings.
 */
namespace Eel
{
    public class NetActionDef
    {
        /// <summary>
        /// A static constructor runs once per type, before the first instance is made or a static
        /// member is used. This class has no other members, so nothing is registered until code
        /// creates an instance or forces its type initializer.
        /// </summary>
        static NetActionDef()
        {
            NetAction.RegistType<RtsFrameSync.AttackAction>(NetActionType.RTSFRAMESYNCFIGHT_ATTACK);
            NetAction.RegistType<RtsFrameSync.MoveAction>(NetActionType.RTSFRAMESYNCFIGHT_MOVE);
            NetAction.RegistType<RtsFrameSync.MoveEndAction>(NetActionType.RTSFRAMESYNCFIGHT_MOVEEND);

            NetAction.RegistType<RtsFrameSync.TestAction>(NetActionType.PVSZ_TEST);
            NetAction.RegistType<RtsFrameSync.CreateAction>(NetActionType.PVSZ_CREATE);
            NetAction.RegistType<RtsFrameSync.BuyEquipAction>(NetActionType.PVSZ_BUYEQUIP);
            NetAction.RegistType<RtsFrameSync.AnswerAction>(NetActionType.PVSZ_ANSWER);
            NetAction.RegistType<RtsFrameSync.BeanAction>(NetActionType.PVSZ_BEAN);
            NetAction.RegistType<RtsFrameSync.ChangePosAction>(NetActionType.PVSZ_CHANGEPOS);
            NetAction.RegistType<RtsFrameSync.ChangeQuestionAction>(NetActionType.PVSZ_CHANGEQUESTIONTYPE);
            NetAction.RegistType<RtsFrameSync.CreateQuestionAction>(NetActionType.PVSZ_CREATEQUESTION);
            NetAction.RegistType<RtsFrameSync.AngryAction>(NetActionType.PVSZ_ANGRY);
            NetAction.RegistType<RtsFrameSync.EndGameAction>(NetActionType.PVSZ_ENDGAME);
            NetAction.RegistType<RtsFrameSync.SettingSoundAction>(NetActionType.PVSZ_SETTINGSOUND);
        }
    }
}
