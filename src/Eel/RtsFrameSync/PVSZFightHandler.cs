/*
 * Sets up and scores a two-team lane match that is driven by the fight state machine of its base
 * handler. Load runs four steps in order: load the scene and register the players, open the
 * window, place the players and the units, then finish. During placement the student players of
 * each camp are shuffled, and some become factory controllers in lanes 1 to 3. Towers, nuts and
 * factories are then summoned at fixed columns for both sides, and every occupied cell is recorded
 * in MapConfigInfo. When the match ends, the zombie counters and the camp scores decide the
 * winner, which is sent with the per-player results and the answer results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Eel.UGUI;
using ConfigTable;
using com.lormenia.game.protobuf.data;

namespace Eel.RtsFrameSync
{
    public class PVSZFightHandler : FightHandler
    {
        /// <summary>
        /// Holds the physics layer indices for each team's actors and projectiles. Unity's
        /// LayerMask.NameToLayer returns -1 for a layer name that is missing from the project
        /// settings.
        /// </summary>
        public class Layer
        {
            public static int TEAM_A_ACTOR = LayerMask.NameToLayer("TeamA_Actor");
            public static int TEAM_A_Projectile = LayerMask.NameToLayer("TeamA_Projectile");
            public static int TEAM_B_ACTOR = LayerMask.NameToLayer("TeamB_Actor");
            public static int TEAM_B_Projectile = LayerMask.NameToLayer("TeamB_Projectile");
        }

        public enum QuestionType
        {
            CH,//单词配图
            EN,//中文释义
            SOUND,//单词发音
        }

        /// <summary>
        /// Holds the ActorId of the factory whose UserId matches the local player id. It is set in
        /// the factory summon callbacks, so it stays 0 unless the local player controls a factory.
        /// </summary>
        public int MyActorId = 0;

        /// <summary>
        /// When true, IsGameOver reports the match as over whatever the timer shows. Begin resets
        /// it to false.
        /// </summary>
        public bool IsEnd = false;

        //小僵尸数量
        public int TeamAZombie = 0;
        /// <summary>
        /// GameEndSend compares the two zombie counters before it looks at the scores. Begin resets
        /// both counters to 0.
        /// </summary>
        public int TeamBZombie = 0;
        //出生的小僵尸
        public List<int> TeamACreateZombies = new List<int>();
        public List<int> TeamBCreateZombies = new List<int>();

        /// <summary>
        /// Begin sets this to true.
        /// </summary>
        public bool isLoading;

        /// <summary>
        /// Starts as EN, and Begin resets it to EN.
        /// </summary>
        public QuestionType questionType = QuestionType.EN;

        public PVSZFightHandler()
            : base()
        {
            // Takes the frame-sync fight module from the CacheData singleton. Begin, LoadAllRes,
            // GameEndSend and Clear all use this module.
            this.fightModule = SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule;
            fightState = GameStateDef.RtsFrameSyncFight;
        }

        /// <summary>
        /// Opens the window only in Play mode. The wait on Wnd makes sure the window exists before
        /// InitPlayer and the later steps run. In any other mode the coroutine ends at once.
        /// </summary>
        protected override IEnumerator LoadUI()
        {
            switch (mode)
            {
                case RunMode.Play:
                    {
                        SingletonWindow<PVSZFightWindow>.Instance.Open();
                        yield return new WaitUntil(() => SingletonWindow<PVSZFightWindow>.Instance.Wnd != null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets all per-match fields after the base setup, so counters, zombie lists and the
        /// actor id from an earlier Begin don't carry over. The module events are hooked only when
        /// a module exists.
        /// </summary>
        public override void Begin()
        {
            base.Begin();

            MyActorId = 0;
            IsEnd = false;

            TeamAZombie = 0;
            TeamBZombie = 0;
            isLoading = true;
            questionType = QuestionType.EN;

            TeamACreateZombies.Clear();
            TeamBCreateZombies.Clear();

            if (fightModule != null)
            {
                fightModule.gameEnd += OnReceiveGameResult;
                fightModule.gamePause += OnReceiveGamePause;
            }
        }

        /// <summary>
        /// Handles a pause from the module by showing message box 3002. Both callbacks passed to
        /// the box call AndroidMsg.QuitGame.
        /// </summary>
        private void OnReceiveGamePause()
        {
            SingletonWindow<MessageBox>.Instance.Open(3002, (objs) => {
                AndroidMsg.QuitGame();
            }, null, () => {
                AndroidMsg.QuitGame();
            });
        }

        /// <summary>
        /// No extra work is done after loading, in any mode.
        /// </summary>
        protected override IEnumerator OnLoadDone()
        {
            switch (mode)
            {
                case RunMode.Play:
                    break;
            }

            yield break;
        }


        /// <summary>
        /// Loads the fixed match scene. The info argument is not used.
        /// </summary>
        protected override IEnumerator LoadMap(pbFightInfo info)
        {
            yield return LoadScene("Scene/PVSZFight.unity");
        }

        /// <summary>
        /// No resources are loaded per player. LoadAllRes still yields to this method once for each
        /// player.
        /// </summary>
        protected override IEnumerator LoadPlayer(FightInfoBase info)
        {
            yield break;
        }

        /// <summary>
        /// Builds a new array on every get, with states in the order loading, fight, game over.
        /// </summary>
        protected override FsmState<FightHandlerBase>[] states
        {
            get
            {
                return new FsmState<FightHandlerBase>[]{
                    new StateLoadingBase(),
                    new PVSZStateFight(),
                    new StateGameOverBase()
                };
            }
        }

        protected override void OnReceiveGameResult(pbFightOverAck pbData)
        {
            base.OnReceiveGameResult(pbData);
        }

        /// <summary>
        /// Closes the window that LoadUI opened.
        /// </summary>
        protected override void CloseFightWindow()
        {
            SingletonWindow<PVSZFightWindow>.Instance.Close();
        }

        /// <summary>
        /// Passes the countdown value straight to the fight window.
        /// </summary>
        protected override void RefleshCountDown(int time)
        {
            SingletonWindow<PVSZFightWindow>.Instance.RefleshCountDown(time);
        }

        /// <summary>
        /// Loads the scene first. It then works out which team name means camp A, and registers one
        /// player object for each fight info.
        /// </summary>
        protected override IEnumerator LoadAllRes()
        {
            yield return LoadMap(fightModule.fightInfo);

            string TeamAName = "";
            foreach (var fightInfo in fightModule.fightInfoBaseList)
            {
                var bookInfo = fightInfo as BookGameFightInfo;
                // The first entry seeds the fallback name as its LessonsId followed by "A". For
                // example, LessonsId 12 gives "12A". The first entry with a non-empty teamAName
                // replaces it and ends the scan.
                if (TeamAName.Equals(""))
                {
                    TeamAName = bookInfo.LessonsId + "A";
                }

                if (!bookInfo.teamAName.Equals(""))
                {
                    TeamAName = bookInfo.teamAName;
                    break;
                }
            }

            foreach (var fightInfo in fightModule.fightInfoBaseList)
            {
                var player = new PVSZFightPlayer();
                player.info = fightInfo as BookGameFightInfo;

                // A player joins camp A when its TeamName equals the resolved name or the literal
                // "A". Every other player goes to camp B.
                player.camp = ((fightInfo as BookGameFightInfo).TeamName.Equals(TeamAName) || (fightInfo as BookGameFightInfo).TeamName.Equals("A")) ? PVSZFightPlayer.Camp.A : PVSZFightPlayer.Camp.B;

                // Registers the player before InitPlayer runs, because InitPlayer reads the
                // players back through GetAllPlayers.
                AddPlayer(fightInfo.userId, player);
                yield return LoadPlayer(fightInfo);
            }
        }

        /// <summary>
        /// Order matters here. Players must be registered by LoadAllRes and the window opened
        /// before InitPlayer summons units, and doneCb runs only after every step has finished.
        /// </summary>
        public override IEnumerator Load(Action doneCb)
        {
            yield return LoadAllRes();

            yield return LoadUI();

            yield return InitPlayer();

            yield return OnLoadDone();

            if (doneCb != null)
            {
                doneCb();
            }
        }

        /// <summary>
        /// Splits the non-teacher players by camp and shuffles each camp. It gives factory control
        /// and distinct lanes to a number of students that depends on team size, then summons
        /// factories, nuts and towers.
        /// </summary>
        private IEnumerator InitPlayer()
        {
            List<FightPlayerBase> players = GetAllPlayers();
            List<FightPlayerBase> playersA = new List<FightPlayerBase>();
            List<FightPlayerBase> playersB = new List<FightPlayerBase>();

            // Teachers are left out here, so they never get a factory or a lane.
            for (int i = players.Count - 1; i >= 0; i--)
            {
                if ((players[i] as PVSZFightPlayer).IsTeacher == false)
                {
                    if ((players[i] as PVSZFightPlayer).camp == PVSZFightPlayer.Camp.A)
                    {
                        playersA.Add(players[i]);
                    }
                    else
                    {
                        playersB.Add(players[i]);
                    }
                }
            }

            // Walks from the end of the list and swaps each slot with an index drawn between 0 and
            // i + 1. A draw equal to i leaves the slot as it is. The players who end up at the
            // front become factory controllers.
            for (int i = playersA.Count - 1; i >= 0; i--)
            {
                int k = RandomManager.Range(0, i + 1);
                if (i == k) continue;

                FightPlayerBase temp = playersA[i];
                playersA[i] = playersA[k];
                playersA[k] = temp;
            }

            for (int i = playersB.Count - 1; i >= 0; i--)
            {
                int k = RandomManager.Range(0, i + 1);
                if (i == k) continue;

                FightPlayerBase temp = playersB[i];
                playersB[i] = playersB[k];
                playersB[k] = temp;
            }

            // Lane numbers 1 to 3 are the factory rows. Taking them in order from the shuffled
            // list gives each factory player of a camp a different lane.
            List<int> posList = new List<int>();
            posList.Add(1);
            posList.Add(2);
            posList.Add(3);

            // Each slot is swapped with an index drawn over the whole list, so any lane can end up
            // first.
            for (int i = posList.Count - 1; i >= 0; i--)
            {
                int k = RandomManager.Range(0, posList.Count);
                if (i == k) continue;

                int temp = posList[i];
                posList[i] = posList[k];
                posList[k] = temp;
            }

            // Team size decides how many students get factories. Fewer than 3 students give one
            // factory with a 33-in-100 draw, and 3 to 5 give one sure factory plus one by chance.
            // 6 to 8 give two sure factories plus a chance at a third, and 9 or more give three.
            // For example, 4 students give playersA[0] the lane posList[0], and playersA[1] gets
            // posList[1] only if the draw is below 33.
            if (playersA.Count < 3)
            {
                if (playersA.Count >= 1)
                {
                    if (RandomManager.Range(0, 100) < 33)
                    {
                        (playersA[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                        (playersA[0] as PVSZFightPlayer).Pos = posList[0];
                    }
                }
            }
            else if (playersA.Count >= 3 && playersA.Count < 6)
            {
                (playersA[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersA[0] as PVSZFightPlayer).Pos = posList[0];

                if (RandomManager.Range(0, 100) < 33)
                {
                    (playersA[1] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                    (playersA[1] as PVSZFightPlayer).Pos = posList[1];
                }
            }
            else if (playersA.Count >= 6 && playersA.Count < 9)
            {
                (playersA[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersA[0] as PVSZFightPlayer).Pos = posList[0];

                (playersA[1] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersA[1] as PVSZFightPlayer).Pos = posList[1];

                if (RandomManager.Range(0, 100) < 33)
                {
                    (playersA[2] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                    (playersA[2] as PVSZFightPlayer).Pos = posList[2];
                }
            }
            else
            {
                (playersA[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersA[0] as PVSZFightPlayer).Pos = posList[0];

                (playersA[1] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersA[1] as PVSZFightPlayer).Pos = posList[1];

                (playersA[2] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersA[2] as PVSZFightPlayer).Pos = posList[2];
            }


            // Shuffles the lanes again so that camp B's lanes are picked separately from camp A's.
            for (int i = posList.Count - 1; i >= 0; i--)
            {
                int k = RandomManager.Range(0, posList.Count);
                if (i == k) continue;

                int temp = posList[i];
                posList[i] = posList[k];
                posList[k] = temp;
            }

            // Uses the same tiers for camp B as for camp A, drawing lanes from the reshuffled
            // list.
            if (playersB.Count < 3)
            {
                if (playersB.Count >= 1)
                {
                    if (RandomManager.Range(0, 100) < 33)
                    {
                        (playersB[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                        (playersB[0] as PVSZFightPlayer).Pos = posList[0];
                    }
                }
            }
            else if (playersB.Count >= 3 && playersB.Count < 6)
            {
                (playersB[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersB[0] as PVSZFightPlayer).Pos = posList[0];

                if (RandomManager.Range(0, 100) < 33)
                {
                    (playersB[1] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                    (playersB[1] as PVSZFightPlayer).Pos = posList[1];
                }
            }
            else if (playersB.Count >= 6 && playersB.Count < 9)
            {
                (playersB[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersB[0] as PVSZFightPlayer).Pos = posList[0];

                (playersB[1] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersB[1] as PVSZFightPlayer).Pos = posList[1];

                if (RandomManager.Range(0, 100) < 33)
                {
                    (playersB[2] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                    (playersB[2] as PVSZFightPlayer).Pos = posList[2];
                }
            }
            else
            {
                (playersB[0] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersB[0] as PVSZFightPlayer).Pos = posList[0];

                (playersB[1] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersB[1] as PVSZFightPlayer).Pos = posList[1];

                (playersB[2] as PVSZFightPlayer).Ctrl = PVSZFightPlayer.Control.Factory;
                (playersB[2] as PVSZFightPlayer).Pos = posList[2];
            }

            // Summons factories first, then nuts, then towers. All three add their cells to
            // notEmptyPoss.
            yield return CreateFactory(playersA, playersB);
            yield return CreateNut();
            yield return CreateTower();
        }

        /// <summary>
        /// Places one tower in each row from 0 to 4 at column 0, owned by -1 with the flag true,
        /// and one at column 16, owned by -2 with the flag false. The model comes from the level
        /// table entry for unit 300101.
        /// </summary>
        private IEnumerator CreateTower()
        {
            for(int i = 0; i < 5; i ++)
            {
                MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(0, i));
                MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(16, i));

                var unitId = 300101;
                ConfigTable.UnitLevelRef tableRef = UnitLevelRefMgr.Get(unitId);

                SummonActorAtOnce<FightTower>(tableRef.model, -1, new object[]
                    {
                        unitId, new Vector2Int(0, i), true
                    }, (actor) => {
                        
                    });

                SummonActorAtOnce<FightTower>(tableRef.model, -2, new object[]
                    {
                        unitId, new Vector2Int(16, i), false 
                    }, (actor) => {

                    });
            }

            yield break;
        }

        /// <summary>
        /// Gives each factory player of a camp a factory in its lane, owned by that player's
        /// UserId. Any lane out of 1 to 3 that no player claimed gets a factory owned by the side
        /// instead.
        /// </summary>
        private IEnumerator CreateFactory(List<FightPlayerBase> playersA, List<FightPlayerBase> playersB)
        {
            List<int> posList = new List<int>();

            posList.Add(1);
            posList.Add(2);
            posList.Add(3);

            for (int i = 0; i < playersA.Count; i++)
            {
                if ((playersA[i] as PVSZFightPlayer).Ctrl == PVSZFightPlayer.Control.Factory)
                {
                    // Records column 0 at the player's lane as occupied.
                    MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(0, (playersA[i] as PVSZFightPlayer).Pos));

                    var unitId = 200101;
                    ConfigTable.UnitLevelRef tableRef = UnitLevelRefMgr.Get(unitId);

                    int pos = (playersA[i] as PVSZFightPlayer).Pos;
                    // Removes a lane claimed by a student, so the loop below fills only the
                    // unclaimed lanes with side-owned factories (owner -1, -2 for B). With no
                    // student factory, all three lanes get one.
                    if (posList.Contains(pos))
                    {
                        posList.Remove(pos);
                    }

                    SummonActorAtOnce<FightFactory>(tableRef.model, (playersA[i] as PVSZFightPlayer).UserId, new object[]
                    {
                        unitId,new Vector2Int(0, pos),true
                    }, (actor) => {
                        // The callback creates player info on the actor and records the actor id
                        // when the factory belongs to the local player.
                        actor.CreatePlayerInfo();

                        if (actor.UserId == Framework.Instance.GetService().playerId)
                        {
                            MyActorId = actor.ActorId;
                        }
                    });
                }
            }

            // For example, if one student took lane 2, lanes 1 and 3 get factories owned by -1.
            for(int i = 0; i < posList.Count; i ++)
            {
                var unitId = 200101;
                ConfigTable.UnitLevelRef tableRef = UnitLevelRefMgr.Get(unitId);

                MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(0, posList[i]));
                SummonActorAtOnce<FightFactory>(tableRef.model, -1, new object[]
                {
                    unitId, new Vector2Int(0, posList[i]), true
                }, (actor) => {
                    
                });
            }


            // Refills the lane list so camp B's unclaimed lanes are worked out on their own.
            posList.Clear();

            posList.Add(1);
            posList.Add(2);
            posList.Add(3);

            for (int i = 0; i < playersB.Count; i++)
            {

                // Mirrors camp A at column 16, with the flag false.
                if ((playersB[i] as PVSZFightPlayer).Ctrl == PVSZFightPlayer.Control.Factory)
                {
                    var unitId = 200101;
                    ConfigTable.UnitLevelRef tableRef = UnitLevelRefMgr.Get(unitId);

                    MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(16, (playersB[i] as PVSZFightPlayer).Pos));
                    if (posList.Contains((playersB[i] as PVSZFightPlayer).Pos))
                    {
                        posList.Remove((playersB[i] as PVSZFightPlayer).Pos);
                    }
                    SummonActorAtOnce<FightFactory>(tableRef.model, (playersB[i] as PVSZFightPlayer).UserId, new object[]
                    {
                        unitId , new Vector2Int(16, (playersB[i]as PVSZFightPlayer).Pos), false
                    }, (actor) => {
                        actor.CreatePlayerInfo();

                        if (actor.UserId == Framework.Instance.GetService().playerId)
                        {
                            MyActorId = actor.ActorId;
                        }
                    });
                }
            }

            // Any camp B lanes left unclaimed get factories owned by -2.
            for (int i = 0; i < posList.Count; i++)
            {
                var unitId = 200101;
                ConfigTable.UnitLevelRef tableRef = UnitLevelRefMgr.Get(unitId);

                MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(16, posList[i]));
                SummonActorAtOnce<FightFactory>(tableRef.model, -2, new object[]
                {
                    unitId, new Vector2Int(16, posList[i]), false
                }, (actor) => {
                    
                });
            }

            yield break;
        }

        /// <summary>
        /// Places one nut in each row from 0 to 4 at column 3 for side A (owner -1) and at column
        /// 13 for side B (owner -2). The model comes from unit 400101, and both cells are marked
        /// occupied.
        /// </summary>
        private IEnumerator CreateNut()
        {
            for (int i = 0; i < 5; i++)
            {
                MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(3, i));
                MapConfigInfo.Instance.notEmptyPoss.Add(new Vector2Int(13, i));

                //先添加A 再添加B
                var unitId = 400101;
                ConfigTable.UnitLevelRef tableRef = UnitLevelRefMgr.Get(unitId);

                SummonActorAtOnce<FightNut>(tableRef.model, -1, new object[]
                {
                    unitId, new Vector2Int(3, i), true
                }, (actor) => {
                    
                });

                SummonActorAtOnce<FightNut>(tableRef.model, -2, new object[]
                {
                    unitId, new Vector2Int(13, i), false
                }, (actor) => {
                    
                });
            }

            yield break;
        }

        /// <summary>
        /// The match ends when IsEnd is set or when the lock-step server timeline reaches the
        /// configured room countdown.
        /// </summary>
        public override bool IsGameOver()
        {
            return IsEnd || ConstantRefMgr.Get().roomCountdown <= LockStep.Instance.ServerTimeLine;
        }

        /// <summary>
        /// Adds up the Score of every player in camp A. Teachers are not filtered out, so a teacher
        /// in camp A counts as well. It returns 0 when there are no players.
        /// </summary>
        public int GetTeamATotalScore()
        {
            List<FightPlayerBase> players = GetAllPlayers();
            int temp = 0;
            for (int i = players.Count - 1; i >= 0; i--)
            {
                if ((players[i] as PVSZFightPlayer).camp == PVSZFightPlayer.Camp.A)
                {
                    temp += (players[i] as PVSZFightPlayer).Score;
                }
            }
            return temp;
        }

        /// <summary>
        /// Same total as for camp A, taken over camp B.
        /// </summary>
        public int GetTeamBTotalScore()
        {
            List<FightPlayerBase> players = GetAllPlayers();
            int temp = 0;
            for (int i = players.Count - 1; i >= 0; i--)
            {
                if ((players[i] as PVSZFightPlayer).camp == PVSZFightPlayer.Camp.B)
                {
                    temp += (players[i] as PVSZFightPlayer).Score;
                }
            }
            return temp;
        }

        /// <summary>
        /// Returns teamAName from the first teacher found while scanning from the end of the player
        /// list. Without a teacher it returns an empty string.
        /// </summary>
        public string GetTeamAName()
        {
            List<FightPlayerBase> players = GetAllPlayers();
            for(int i = players.Count - 1; i >= 0; i --)
            {
                var player = (players[i] as PVSZFightPlayer);
                if (player.IsTeacher)
                {
                    return player.info.teamAName;
                }
            }
            return "";
        }

        /// <summary>
        /// Like GetTeamAName, but reads teamBName from the teacher.
        /// </summary>
        public string GetTeamBName()
        {
            List<FightPlayerBase> players = GetAllPlayers();
            for (int i = players.Count - 1; i >= 0; i--)
            {
                var player = (players[i] as PVSZFightPlayer);
                if (player.IsTeacher)
                {
                    return player.info.teamBName;
                }
            }
            return "";
        }

        /// <summary>
        /// Returns only students of camp A, in the reverse order of GetAllPlayers.
        /// </summary>
        public List<PVSZFightPlayer> GetTeamAPlayers()
        {
            List<PVSZFightPlayer> playersA = new List<PVSZFightPlayer>();
            List<FightPlayerBase> players = GetAllPlayers();
            for (int i = players.Count - 1; i >= 0; i--)
            {
                var player = (players[i] as PVSZFightPlayer);
                if (!player.IsTeacher && player.camp == PVSZFightPlayer.Camp.A)
                {
                    playersA.Add(player);
                }
            }
            return playersA;
        }

        /// <summary>
        /// Returns only students of camp B, in the reverse order of GetAllPlayers.
        /// </summary>
        public List<PVSZFightPlayer> GetTeamBPlayers()
        {
            List<PVSZFightPlayer> playersB = new List<PVSZFightPlayer>();
            List<FightPlayerBase> players = GetAllPlayers();
            for (int i = players.Count - 1; i >= 0; i--)
            {
                var player = (players[i] as PVSZFightPlayer);
                if (!player.IsTeacher && player.camp == PVSZFightPlayer.Camp.B)
                {
                    playersB.Add(player);
                }
            }
            return playersB;
        }

        /// <summary>
        /// Builds one result per student from the registered players. Teachers are skipped.
        /// </summary>
        public List<PlayerResult> GetPlayerResult()
        {
            List<PlayerResult> tempPVZPlayerPB = new List<PlayerResult>();

            List<FightPlayerBase> temp = new List<FightPlayerBase>();
            temp.AddRange(this.players.Values);

            for (int i = 0; i < temp.Count; i++)
            {
                var tempPlayer = temp[i] as PVSZFightPlayer;
                if (tempPlayer.IsTeacher)
                {
                    continue;
                }

                PlayerResult pvzPlayerPB = new PlayerResult();
                pvzPlayerPB.sid = tempPlayer.info.userId;
                pvzPlayerPB.right_sum = tempPlayer.CorrectNum;
                pvzPlayerPB.wrong_sum = tempPlayer.WrongNum;
                pvzPlayerPB.score = tempPlayer.Score;
                pvzPlayerPB.bp_cur = tempPlayer.SxCoin;
                pvzPlayerPB.game_cur = tempPlayer.Gold;
                // Team codes 1 and 2 match the team ids that GameEndSend passes for camps A and B.
                pvzPlayerPB.team = (tempPlayer.camp == PVSZFightPlayer.Camp.A) ? 1 : 2;
                tempPVZPlayerPB.Add(pvzPlayerPB);
            }

            return tempPVZPlayerPB;
        }

        /// <summary>
        /// Builds one answer record for every registered player. Unlike GetPlayerResult, teachers
        /// are not skipped here.
        /// </summary>
        public List<AnswerResult> GetAnswerResult()
        {
            List<AnswerResult> tempAnswerResults = new List<AnswerResult>();

            List<FightPlayerBase> temp = new List<FightPlayerBase>();
            temp.AddRange(this.players.Values);

            for (int i = 0; i < temp.Count; i++)
            {
                var player = temp[i] as PVSZFightPlayer;

                AnswerResult answerResult = new AnswerResult();
                answerResult.sid = player.info.userId;
                // Both score fields get the player's Score.
                answerResult.total_score = answerResult.score = player.Score;
                answerResult.level = player.info.vipLevel;
                answerResult.right.AddRange(player.RightQuestions);
                answerResult.wrong.AddRange(player.WrongQuestions);
                answerResult.book = player.info.bookId;
                answerResult.chapter = player.info.chapter;
                answerResult.section = player.info.section;
                // The server time is stored as its string form.
                answerResult.time = TimeManager.serverTime.ToString();

                tempAnswerResults.Add(answerResult);
            }

            return tempAnswerResults;
        }

        /// <summary>
        /// Only Play mode reports a result. The result is sent only when there is a fight
        /// module, while OnSendGameOver runs either way.
        /// </summary>
        public override void GameEndSend()
        {
            switch (mode)
            {
                case RunMode.Play:
                    {
                        if (fightModule != null)
                        {
                            fightModule.gameEnd += OnReceiveGameResult;

                            // Looks up the local player by the service's player id. Its LessonsId
                            // is what gets sent.
                            PVSZFightPlayer player = GetPlayer(Framework.Instance.GetService().playerId) as PVSZFightPlayer;
                            // Winner code 1 means camp A and 2 means camp B, and 3 is used when
                            // both the zombie counts and the scores are equal. The zombie counts
                            // decide first. For example, 5 zombies each with scores of 40 for A
                            // and 30 for B give 1.
                            int winner = 0;
                            if (TeamAZombie > TeamBZombie)
                            {
                                winner = 1;
                            }
                            else if (TeamAZombie < TeamBZombie)
                            {
                                winner = 2;
                            }
                            else if (GetTeamATotalScore() > GetTeamBTotalScore())
                            {
                                winner = 1;
                            }
                            else if (GetTeamATotalScore() < GetTeamBTotalScore())
                            {
                                winner = 2;
                            }
                            else
                            {
                                winner = 3;
                            }
                            // Team ids 1 and 2 are sent with their names, followed by the winner
                            // code and both result lists.
                            fightModule.GameEndSend(player.info.LessonsId, 1, GetTeamAName(), 2, GetTeamBName(), winner, GetPlayerResult(), GetAnswerResult(), 3);
                        }

                        OnSendGameOver();
                    }
                    break;
                
            }
        }

        /// <summary>
        /// Runs the base cleanup first, then detaches the pause handler that Begin attached.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            fightModule.gamePause -= OnReceiveGamePause;
        }
    }
}
