using Eel.UGUI;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// A unit on the fight board: its ids, owner, health and place. userData carries what the
    /// summoner passed for InitProperty.
    /// </summary>
    public abstract class FightActorBase : MonoBehaviour
    {
        public FightHandlerBase fightHandler;
        public int ActorId;
        public int UserId;
        public object[] userData;
        public int MaxHp;
        protected internal int hp;
        protected UIPlayerInfoView plyaerInfoUI;

        /// <summary>
        /// Setting Hp runs HpChange.
        /// </summary>
        public virtual int Hp
        {
            get { return hp; }
            set
            {
                hp = value;
                HpChange();
            }
        }

        public virtual Vector3 Pos
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector2Int PosInt { get; set; }

        internal void Init()
        {
            InitProperty();
        }

        protected virtual void InitProperty()
        {
        }

        protected virtual void HpChange()
        {
        }

        /// <summary>
        /// Removes the actor from the scene, with its name tag.
        /// </summary>
        public virtual void Destroy()
        {
            if (plyaerInfoUI != null)
            {
                Destroy(plyaerInfoUI.gameObject);
            }
            Destroy(gameObject);
        }
    }
}
