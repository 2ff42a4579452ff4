/*
 * Adds the acting actor's id to a fight command. GetFrom reads cmd.actor_id after the base fields
 * and SaveTo writes it back in the same order, so a saved command reloads with the same id.
 */
namespace Eel.RtsFrameSync
{
    public abstract class FightActorAction : FightAction
    {
        private int m_actorId;
        public int actorId {
            get { return m_actorId; }
            set { m_actorId = value; }
        }

        public FightActorAction() { }

        public FightActorAction(int actorId) : base()
        {
            this.actorId = actorId;
        }

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);

            actorId = cmd.actor_id;
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);
            cmd.actor_id = actorId;
        }
    }
}
