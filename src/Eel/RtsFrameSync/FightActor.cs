/*
 * Base for fight units on a lane grid: it holds the setup of stats, an anger meter, a list of
 * timed buffs and a floating name label, and offers enemy and ally searches over the handler's
 * actor table. InitProperty reads the unit level id, grid cell and team from userData, then pulls
 * stats from the unit level config table. Later members read that config through UnitLevelRef, so
 * the id must be set first. The searches keep actors of the opposite team with positive Hp and
 * CanBeAttacked, and most also require the same row (y within 0.1). update repositions the label
 * and ticks buffs, dropping any whose Update returns true.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using XLua;
using ConfigTable;
using Eel.UGUI;

namespace Eel.RtsFrameSync
{
    [Hotfix]
    public abstract class FightActor : FightActorBase
    {
        /// <summary>
        /// Active buffs in the order they were added; update removes one when its Update returns
        /// true.
        /// </summary>
        protected List<Buff> buffs = new List<Buff>();
        /// <summary>
        /// First child of the actor's transform, set in InitProperty; its yaw encodes the team.
        /// </summary>
        protected Transform model;
        public bool pause = false;
        int unitLevelId;
        public bool canBeAttacked = true;
        public static System.Action<int> onActorIntoAttack;
        public static System.Action<int> onActorIntoDie;
        /// <summary>
        /// Raised by the Angry setter on every assignment, even when the clamped value does not
        /// change.
        /// </summary>
        public static System.Action<FightActor> onActorChangeAngry;
        /// <summary>
        /// Team is stored as the model's yaw. Setting true puts the object on the team A layer
        /// facing 0 degrees, and false uses the team B layer at 180 degrees. The getter reads the
        /// yaw back, so it needs model to be assigned.
        /// </summary>
        public virtual bool TeamA
        {
            set
            {
                (fightHandler as PVSZFightHandler).SetGameObjectLayer(gameObject, value ? PVSZFightHandler.Layer.TEAM_A_ACTOR : PVSZFightHandler.Layer.TEAM_B_ACTOR);
                model.transform.localEulerAngles = new Vector3(0,value ? 0f : 180f,0);
            }
            get
            {
                return model.transform.localEulerAngles.y == 0f;
            }
        }
        public bool Pause
        {
            set { 
                pause = value; }
            get { return pause; }
        }
        public int UnitLevelId { set { unitLevelId = value; } get{ return unitLevelId;} }
        /// <summary>
        /// Actors with a negative user id are treated as AI.
        /// </summary>
        public bool IsAI { get { return UserId < 0; } }
        public bool CanBeAttacked { set { canBeAttacked = value; } get { return canBeAttacked; } }
        int angry = 0;
        int maxAngry = 0;
        public int Angry { 
            get { return angry; }
            set { 
                // Clamped to 0..MaxAngry, so with MaxAngry 0 anger stays 0; with MaxAngry 100 and
                // Angry 90, adding 30 yields 100.
                angry = Mathf.Clamp(value, 0, MaxAngry);
                onActorChangeAngry?.Invoke(this);
            }
        }
        public int MaxAngry { get { return maxAngry; }
            set
            {
                maxAngry = value;
            }
        }
        
        /// <summary>
        /// Adds the anger value of the unit's normal or special throw object from the config; the
        /// Angry setter caps the result.
        /// </summary>
        public void AddAngry(bool common)
        {
            if (common)
                Angry += UnitLevelRef.throwObj.angry;
            else
                Angry += UnitLevelRef.throwSpecialObj.angry;
        }
        /// <summary>
        /// Empties the meter only when it is full; otherwise nothing changes.
        /// </summary>
        public virtual void ReleaseAngry()
        {
            if (Angry >= MaxAngry)
            {
                Angry = 0;
            }
        }
        /// <summary>
        /// Looked up again by UnitLevelId on each access, so it is valid only after InitProperty
        /// has set the id.
        /// </summary>
        protected ConfigTable.UnitLevelRef UnitLevelRef
        {
            get { return UnitLevelRefMgr.Get(UnitLevelId); }
        }

        /// <summary>
        /// Damage is scaled by 100/(100+defense) and rounded up: attack 50 against defense 30 gives
        /// 5000/130 = 38.46, so Hp drops by 39, while defense 0 lets the full attack through.
        /// </summary>
        public virtual void Hurt(int attack)
        {
            Hp -= Mathf.CeilToInt(attack * 100f / (100 + UnitLevelRef.defense));
        }
        protected override void InitProperty()
        {
            base.InitProperty();
            // model must be set before the TeamA setter below, which rotates it.
            model = transform.GetChild(0);
            pause = true;
            // userData carries level id, grid cell and team in slots 0, 1 and 2; the id is set
            // first because every UnitLevelRef read below depends on it.
            UnitLevelId = (int)userData[0];
            Hp = MaxHp = UnitLevelRef.hp;
            PosInt = (Vector2Int)userData[1];
            // World position is derived from the grid cell through the map config.
            Pos = SingletonMonoBehaviour<MapConfigInfo>.Instance.GetPos(PosInt);
            TeamA = (bool)userData[2];
            MaxAngry = UnitLevelRef.maxAngry;
            CanBeAttacked = true;
        }

        /// <summary>
        /// Returns the first enemy in the same row that is ahead of this actor and closer than 1.5
        /// times grid_size_y. Ahead means greater x for team A and smaller x for team B. Candidates
        /// are checked in the order the actor table yields them, so the result is not necessarily
        /// the nearest.
        /// </summary>
        protected virtual FightActor FindEnemy()
        {
            List<FightActorBase> allActors = new List<FightActorBase>();
            allActors.AddRange(fightHandler.actors.Values);
            for (int i = 0; i < allActors.Count; i++)
            {
                FightActor actor = allActors[i] as FightActor;
                if (TeamA != actor.TeamA && actor.Hp > 0 && actor.CanBeAttacked && Mathf.Abs(actor.Pos.y - Pos.y) < 0.1f)
                {
                    if (TeamA)
                    {
                        if (actor.Pos.x > Pos.x && Mathf.Abs(actor.Pos.x - Pos.x) < SingletonMonoBehaviour<MapConfigInfo>.Instance.grid_size_y * 1.5f)
                        {
                            return actor;
                        }
                    }
                    else
                    {
                        if (Pos.x > actor.Pos.x && Mathf.Abs(Pos.x - actor.Pos.x) < SingletonMonoBehaviour<MapConfigInfo>.Instance.grid_size_y * 1.5f)
                        {
                            return actor;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the same-row enemy with the smallest x distance below dist, and ties keep the
        /// earlier one. Enemies at x distances 1, 3 and 6 with dist 5 give the one at 1.
        /// </summary>
        protected virtual FightActor FindNearestEnemy(float dist)
        {
            List<FightActorBase> allActors = new List<FightActorBase>();
            allActors.AddRange(fightHandler.actors.Values);
            float minDist = float.MaxValue;
            int index = -1;
            for (int i = 0; i < allActors.Count; i++)
            {
                FightActor actor = allActors[i] as FightActor;
                if (TeamA != actor.TeamA && actor.Hp > 0 && actor.CanBeAttacked && Mathf.Abs(actor.Pos.y - Pos.y) < 0.1f)
                {
                    float d = Mathf.Abs(actor.Pos.x - Pos.x);
                    if (d < dist && d < minDist)
                    {
                        minDist = d;
                        index = i;
                    }
                }
            }
            if (index >= 0)
                return allActors[index] as FightActor;
            return null;
        }

        /// <summary>
        /// Mirror of FindNearestEnemy that keeps the largest x distance still below dist: with
        /// distances 1, 3 and 6 and dist 5 it returns the one at 3.
        /// </summary>
        protected virtual FightActor FindFarestEnemy(float dist)
        {
            List<FightActorBase> allActors = new List<FightActorBase>();
            allActors.AddRange(fightHandler.actors.Values);
            float minDist = float.MinValue;
            int index = -1;
            for (int i = 0; i < allActors.Count; i++)
            {
                FightActor actor = allActors[i] as FightActor;
                if (TeamA != actor.TeamA && actor.Hp > 0 && actor.CanBeAttacked && Mathf.Abs(actor.Pos.y - Pos.y) < 0.1f)
                {
                    float d = Mathf.Abs(actor.Pos.x - Pos.x);
                    if (d < dist && d > minDist)
                    {
                        minDist = d;
                        index = i;
                    }
                }
            }
            if (index >= 0)
                return allActors[index] as FightActor;
            return null;
        }
        /// <summary>
        /// Collects every live, attackable enemy whose world position maps to the given grid cell,
        /// and returns an empty list if there are none.
        /// </summary>
        public virtual List<FightActorBase> FindEnemyInPosInt(Vector2Int posInt)
        {
            List<FightActorBase> actors = new List<FightActorBase>();
            List<FightActorBase> allActors = new List<FightActorBase>();
            allActors.AddRange(fightHandler.actors.Values);
            for (int i = 0; i < allActors.Count; i++)
            {
                FightActor actor = allActors[i] as FightActor;
                if (TeamA != actor.TeamA && actor.Hp > 0 && actor.CanBeAttacked && SingletonMonoBehaviour<MapConfigInfo>.Instance.WorldToGrid(actor.Pos) == posInt)
                {
                    actors.Add(allActors[i]);
                }
            }
            return actors;
        }

        /// <summary>
        /// All live, attackable enemies in this row that are FightZombie instances, regardless of
        /// direction or distance.
        /// </summary>
        protected virtual List<FightActor> FindAllEnemyZombiesInLine()
        {
            List<FightActor> actors = new List<FightActor>();
            List<FightActorBase> allActors = new List<FightActorBase>();
            allActors.AddRange(fightHandler.actors.Values);
            for (int i = 0; i < allActors.Count; i++)
            {
                FightActor actor = allActors[i] as FightActor;
                if (TeamA != actor.TeamA && actor.Hp > 0 && actor.CanBeAttacked && Mathf.Abs(actor.Pos.y - Pos.y) < 0.1f)
                {
                    if (allActors[i] is FightZombie)
                    {
                        actors.Add(actor);
                    }
                }
            }
            return actors;
        }

        /// <summary>
        /// Searches every row for the enemy zombie with the smallest x distance. Because the bound
        /// starts at 100, zombies 100 or more units away on x are never returned, and the result is
        /// then null.
        /// </summary>
        public virtual FightActor FindNearestEnemyZombie()
        {
            FightActor actor = null;
            List<FightActorBase> allActors = new List<FightActorBase>();
            allActors.AddRange(fightHandler.actors.Values);
            float minDist = 100;
            float d = 0;
            for (int i = 0; i < allActors.Count; i++)
            {
                FightActor candidate = allActors[i] as FightActor;
                if (TeamA != candidate.TeamA && candidate.Hp > 0)
                {
                    if ((allActors[i] is FightZombie) && candidate.CanBeAttacked)
                    {
                        d = Mathf.Abs(candidate.Pos.x - Pos.x);
                        if (minDist > d)
                        {
                            minDist = d;
                            actor = candidate;
                        }
                    }
                }
            }
            return actor;
        }

        /// <summary>
        /// Gathers live, attackable FightZombie actors on this actor's team and picks one through
        /// RandomManager; returns null when there are none.
        /// </summary>
        public virtual FightZombie FindRandomZombieOfMyTeam()
        {
            List<FightActorBase> allActors = new List<FightActorBase>();
            List<FightActorBase> zombies = new List<FightActorBase>();
            allActors.AddRange(fightHandler.actors.Values);
            for (int i = 0; i < allActors.Count; i++)
            {
                FightActor actor = allActors[i] as FightActor;
                if (TeamA == actor.TeamA && actor.Hp > 0)
                {
                    if ((allActors[i] is FightZombie) && actor.CanBeAttacked)
                    {
                        zombies.Add(allActors[i]);
                    }
                }
            }
            if (zombies.Count == 0)
                return null;
            return zombies[RandomManager.Range(0, zombies.Count - 1)] as FightZombie;
        }

        /// <summary>
        /// First buff with this id, or null when none matches.
        /// </summary>
        public Buff GetBuff(BUffID Id)
        {
            return buffs.Find(buff => buff.id == Id);
        }

        /// <summary>
        /// StartBuff runs before the buff joins the list, and adding the same id twice keeps both
        /// buffs.
        /// </summary>
        public void AddBuff(Buff buf)
        {
            buf.StartBuff();
            buffs.Add(buf);
        }

        /// <summary>
        /// Creates the name label from the fight window, fills it with the owning player's name and
        /// places it at once.
        /// </summary>
        public virtual void CreatePlayerInfo()
        {
            plyaerInfoUI = SingletonWindow<PVSZFightWindow>.Instance.CreatePlayerInfo();
            plyaerInfoUI.name_text.text = (fightHandler.GetPlayer(UserId) as PVSZFightPlayer).info.playerName;
            UpdatePlayerInfoPos();
        }

        public virtual void update(float time)
        {
            UpdatePlayerInfoPos();
            // Walks buffs backwards so that RemoveAt does not shift an unvisited entry into the
            // current index.
            for (int i = buffs.Count - 1; i >= 0; i--)
            {
                if (buffs[i].Update(time))
                {
                    buffs.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Projects the actor's world position to the screen with the main camera, then back into
        /// the UI camera's world space to place the label. Does nothing until CreatePlayerInfo has
        /// made a label.
        /// </summary>
        void UpdatePlayerInfoPos()
        {
            if(plyaerInfoUI != null)
            {
                Vector2 windowPos = SingletonMonoBehaviour<GameMgr>.Instance.mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 0 ));
                plyaerInfoUI.transform.position = SingletonMonoBehaviour<UGUIManager>.Instance.uiCamera_2d.ScreenToWorldPoint(windowPos);
            }
        }
    }
}
