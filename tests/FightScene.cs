using Eel;
using Eel.RtsFrameSync;
using Eel.UGUI;
using UnityEngine;
using UnityStandIn;

namespace Game.Tests
{
    /// <summary>A small fight: the host's boot scene (the board, GameMgr with LockStep and Schedule,
    /// the UI) with the fight window open, and FightMgr's PVSZFightHandler in its Fight state with
    /// the given players, in BeforeFight, its board empty but for what a test summons. The teacher
    /// is user 1, in camp A; the local player is the teacher unless a test says otherwise.</summary>
    public abstract class FightScene : SceneTest
    {
        public const int Teacher = 1;

        protected PVSZFightHandler Handler;
        protected RtsFrameSyncFightModule Module => CacheData.Instance.rtsFrameSyncFightModule;

        /// <summary>Students by user id, with camp and starting gold.</summary>
        protected void StartFight(params (int userId, PVSZFightPlayer.Camp camp, int gold)[] students)
        {
            StartFight(Teacher, students);
        }

        protected void StartFight(int me, params (int userId, PVSZFightPlayer.Camp camp, int gold)[] students)
        {
            PlayerLoop.BuildScene(Host.BootScene.Build);
            // The fight is entered here, not through Login.
            UnityEngine.Object.DestroyImmediate(GameMgr.Instance.GetComponent<GameStart>());
            Framework.Instance.GetService().playerId = me;
            RandomManager.Seed(7);

            Handler = (PVSZFightHandler)FightMgr.Instance.RtsFrameSyncFightHandler;
            AddPlayer(Teacher, PVSZFightPlayer.Camp.A, 0);
            foreach (var s in students)
            {
                AddPlayer(s.userId, s.camp, s.gold);
            }
            foreach (string window in new[] { "PVSZFightWindow", "TinyTip", "TinyTip2", "MessageBox", "ResultWindow" })
            {
                WindowManager.Instance.Register(new WindowData(window, WindowDef.NGuiAnchorType.AnchorCenter, false, false));
            }
            SingletonWindow<PVSZFightWindow>.Instance.Open();

            Handler.state = FsmManager.Instance.CreateFsm<FightHandlerBase>("FightHandler", Handler,
                new StateLoadingBase(), new PVSZStateFight(), new StateGameOverBase());
            Handler.state.Start(StateBase.Name.Fight);
            // The server's answer to the loading handshake: lock-step on, BeforeFight.
            Module.AllPlayersHasFinishLoadingHandle();
        }

        private void AddPlayer(int userId, PVSZFightPlayer.Camp camp, int gold)
        {
            var info = new BookGameFightInfo(userId, "p" + userId, "", 1, Teacher, "1", 1, 1, 0, gold,
                camp == PVSZFightPlayer.Camp.A ? "A" : "B", "", "c", "lesson", "A", 0, "B", 0);
            Handler.AddPlayer(userId, new PVSZFightPlayer { info = info, camp = camp });
        }

        protected PVSZFightPlayer Player(int userId) => (PVSZFightPlayer)Handler.GetPlayer(userId);

        /// <summary>An actor of the unit level at the cell, as the fight summons them.</summary>
        protected T Summon<T>(int unitLevelId, int x, int y, bool teamA, int owner = -1) where T : FightActor
        {
            T made = null;
            MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(x, y));
            Handler.SummonActorAtOnce<T>(ConfigTable.UnitLevelRefMgr.Get(unitLevelId).model, owner,
                new object[] { unitLevelId, new Vector2Int(x, y), teamA }, a => made = a);
            return made;
        }

        /// <summary>Reserves every plant cell, so the end of preparation adds no AI plants.</summary>
        protected void ReservePlantCells()
        {
            foreach (int x in new[] { 1, 2, 14, 15 })
            {
                for (int y = 0; y < 5; y++)
                {
                    MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(x, y));
                }
            }
        }

        /// <summary>One server round carrying the actions, run as LockStep runs it.</summary>
        protected void Round(params NetAction[] actions)
        {
            var round = new com.lormenia.game.protobuf.data.pbFightRound();
            foreach (NetAction action in actions)
            {
                var cmd = new com.lormenia.game.protobuf.data.pbFightCmd();
                action.SaveTo(cmd);
                round.cmds.Add(cmd);
            }
            Handler.MsgHandle(round);
        }

        protected static T From<T>(int userId, T action) where T : NetAction
        {
            action.userId = userId;
            return action;
        }

        /// <summary>Lock-step turns of the handler.</summary>
        protected void Turns(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Handler.Update(LockStep.RenderFrameUpdateTime);
            }
        }

        protected void Seconds(float seconds) => Turns(Mathf.CeilToInt(seconds / LockStep.RenderFrameUpdateTime));

        /// <summary>Runs the preparation time out, into Fighting.</summary>
        protected void EndPreparation() => Seconds(ConfigTable.ConstantRefMgr.Get().prepareTime + 0.1f);

        public override void Dispose()
        {
            Handler?.Clear();
            Framework.Instance?.Dispose();
            base.Dispose();
        }
    }
}
