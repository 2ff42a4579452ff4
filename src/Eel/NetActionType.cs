/*
 * Kinds of network action reported by IAction.NetActionType. NONE is 0 and the default; the
 * prefixes group the actions by mode.
 */
namespace Eel
{
    public enum NetActionType
    {
        NONE,
        RTSFRAMESYNCFIGHT_ATTACK,
        RTSFRAMESYNCFIGHT_MOVE,
        RTSFRAMESYNCFIGHT_MOVEEND,
        PVSZ_CREATE,
        PVSZ_BUYEQUIP,
        PVSZ_ANSWER,
        PVSZ_BEAN,
        PVSZ_CHANGEPOS,
        PVSZ_CHANGEQUESTIONTYPE,
        PVSZ_CREATEQUESTION,
        PVSZ_ANGRY,
        PVSZ_ENDGAME,
        PVSZ_SETTINGSOUND,
        PVSZ_TEST,
    }
}
