/*
 * Drives the fight that FightScene sets up through its helpers. StartFight builds the board and
 * players, Summon places actors, Round feeds server command rounds to the handler, and Turns or
 * Seconds step lock-step time. Preparation tests drag cards and click shop buttons through
 * TextScreen, then check the handler's actors and the players' gold. Answer and unit tests first
 * call ReservePlantCells and EndPreparation so the board holds only what they summoned, then step
 * time and check hp, buffs, projectiles and looks. Game-end tests run an in-process server and
 * wait for its fight-over answer.
 */
extern alias server;
using System.Globalization;
using System.Linq;
using com.lormenia.game.protobuf.data;
using Eel;
using Eel.RtsFrameSync;
using Eel.UGUI;
using UnityEngine;
using UnityStandIn;
using Xunit;
using Camp = Eel.PVSZFightPlayer.Camp;

namespace Game.Tests
{
    /// <summary>Job 8: placing plants and buying equipment while the fight prepares.</summary>
    public class PreparationTests : FightScene
    {
        /// <summary>
        /// Turns a board cell into the "x,y" screen text that TextScreen's drag command takes: cell
        /// to world through MapConfigInfo.GetPos, then world to screen through the main camera. The
        /// invariant culture keeps the decimal point a dot, so the comma stays the only separator
        /// in any locale.
        /// </summary>
        private static string ScreenAt(int x, int y)
        {
            Vector3 p = GameMgr.Instance.mainCamera.WorldToScreenPoint(MapConfigInfo.Instance.GetPos(new Vector2Int(x, y)));
            return p.x.ToString(CultureInfo.InvariantCulture) + "," + p.y.ToString(CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ACardDroppedOnATakenOrForeignCellTipsAndTheRoundPlacesItOnAnOwnEmptyOne()
        {
            // The local player is student 2, in camp A with 300 gold. The nut at (3,2) makes that
            // cell taken, and column 14 lies on camp B's side, so each of the first two drops is
            // refused with its own tip and nothing is added.
            StartFight(2, (2, Camp.A, 300), (4, Camp.A, 300));
            Summon<FightNut>(400101, 3, 2, true);

            TextScreen.Execute("drag SelectPlants/Hor/1002 " + ScreenAt(3, 2));
            Assert.Contains("lab_text: \"位置上有单位\"", TextScreen.Show());
            TextScreen.Execute("drag SelectPlants/Hor/1002 " + ScreenAt(14, 2));
            Assert.Contains("lab_text: \"非法位置\"", TextScreen.Show());
            Assert.Single(Handler.actors);

            // A drop on an own empty cell goes to the server, tipless; its round places the plant.
            TextScreen.Execute("drag SelectPlants/Hor/1002 " + ScreenAt(1, 2));
            // The two tips from the refused drops are still the only tip lines. The third drop
            // adds none, and its cell stays empty until a round arrives.
            Assert.Equal(2, TextScreen.Show().Split('\n').Count(line => line.Contains("lab_text:")));
            Assert.True(MapConfigInfo.Instance.IsPosEmpty(new Vector2Int(1, 2)));
            // Both camp A students ask for (1,2) in the same round. Only student 2's card 1002 is
            // placed, as unit level 100201, so the actor count is 2: the nut and this plant.
            Round(From(2, new CreateAction(1002, 1, 2)), From(4, new CreateAction(1001, 1, 2)));
            var plant = Assert.IsType<FightPlant>(Handler.GetActor(new Vector2Int(1, 2)));
            Assert.Equal(100201, plant.UnitLevelId);
            Assert.Equal(2, plant.UserId);
            Assert.True(plant.TeamA);
            Assert.Equal(Handler.MyActorId, plant.ActorId);
            Assert.Equal(2, Handler.actors.Count);
            // The shop moves on to the covers.
            string screen = TextScreen.Show();
            // Placing spent no gold, so the shop still shows all 300 once it lists the covers.
            Assert.Contains("BuyEquip/Hor/6001/Name: \"花盆\"", screen);
            Assert.Contains("BuyEquip/Hor/6002/Cost: \"200\"", screen);
            Assert.Contains("BuyEquip/gold: \"300\"", screen);
        }

        [Fact]
        public void EquipmentIsBoughtWithEnoughGoldOnlyAndACoverTakesTheHitsFirst()
        {
            // Student 2 has 150 gold and cover 6002 costs 200. The click shows a tip, and the
            // round carrying the same buy also leaves PenId at 0 and the gold at 150, so the
            // handler checks the price too, not only the UI.
            StartFight(2, (2, Camp.A, 150), (4, Camp.B, 300));
            Round(From(2, new CreateAction(1001, 2, 1)));
            var plant = (FightPlant)Handler.GetActor(Handler.MyActorId);
            var factory = Summon<FightFactory>(200101, 16, 2, false, 4);

            TextScreen.Execute("click BuyEquip/Hor/6002");
            Assert.Contains("lab_text: \"金币不足\"", TextScreen.Show());
            // GetActor(MyActorId) finds the local player's plant placed by the round just before.
            Round(From(2, new BuyEquipAction(plant.ActorId, 6002)));
            Assert.Equal(0, plant.PenId);
            Assert.Equal(150, Player(2).Gold);

            // Cover 6001 is affordable, so after the click the shop's gold line is gone from the
            // screen.
            TextScreen.Execute("click BuyEquip/Hor/6001");
            Assert.DoesNotContain("BuyEquip/gold", TextScreen.Show());
            // Both buys go in one round. 6001 takes student 2 from 150 to 50, and the factory's
            // 8001 takes student 4 from 300 to 150.
            Round(From(2, new BuyEquipAction(plant.ActorId, 6001)), From(4, new BuyEquipAction(factory.ActorId, 8001)));
            Assert.Equal(6001, plant.PenId);
            Assert.Equal(50, Player(2).Gold);
            Assert.Equal(8001, factory.TongId);
            Assert.Equal(150, Player(4).Gold);
            // The bought cover is instantiated under the plant's body hierarchy, at this child
            // path.
            Assert.Equal("6001(Clone)", plant.transform.GetChild(0).GetChild(1).GetChild(0).name);

            // The cover's 150 hp go first, and what is left of a blow does not carry over.
            Assert.Equal(150, plant.Hp);
            // While a cover is on, Hp reports the cover's 150. Seven 20-point hits take it to 10,
            // and the eighth breaks it. Its leftover 10 is dropped, so the plant is still at 300
            // and only the next hit brings it to 280.
            for (int i = 0; i < 8; i++)
            {
                plant.Hurt(20);
            }
            Assert.Equal(0, plant.PenId);
            Assert.Equal(300, plant.Hp);
            plant.Hurt(20);
            Assert.Equal(280, plant.Hp);
        }

        [Fact]
        public void WhenPreparationEndsStudentsWithoutAUnitGetTheDefaultPlantAndAIPlantsFillTheRest()
        {
            // Camp A has students 2 and 4 and camp B has student 3. The teacher gets no plant.
            // Student 4 places 1002 at (1,0) before preparation ends.
            StartFight((2, Camp.A, 0), (3, Camp.B, 0), (4, Camp.A, 0));
            Round(From(4, new CreateAction(1002, 1, 0)));
            EndPreparation();

            FightPlant[] plants = Handler.actors.Values.OfType<FightPlant>().ToArray();
            // The plant cells are columns 1, 2, 14 and 15 over five rows, 20 in all. Student 4's
            // plant, the default 100101 plants for students 2 and 3, and 17 AI plants fill each
            // cell exactly once. None is paused once the fight starts.
            Assert.Equal(20, plants.Length);
            Assert.Equal(20, plants.Select(p => p.PosInt).Distinct().Count());
            Assert.All(plants, p => Assert.False(p.Pause));
            Assert.Equal(100201, plants.Single(p => p.UserId == 4).UnitLevelId);
            FightPlant a = plants.Single(p => p.UserId == 2), b = plants.Single(p => p.UserId == 3);
            Assert.Equal(100101, a.UnitLevelId);
            Assert.True(a.TeamA && (a.PosInt.x == 1 || a.PosInt.x == 2));
            Assert.Equal(100101, b.UnitLevelId);
            Assert.True(!b.TeamA && (b.PosInt.x == 14 || b.PosInt.x == 15));
            Assert.DoesNotContain(plants, p => p.UserId == Teacher);
            Assert.Equal(17, plants.Count(p => p.IsAI && p.UnitLevelId == 100101));
        }
    }

    /// <summary>Job 10: what right and wrong answers do.</summary>
    public class AnswerTests : FightScene
    {
        /// <summary>
        /// Switches the player to question bank "1-1-1" and picks the topic for the given word, so
        /// that each answer's scoring is known.
        /// </summary>
        private void Ask(int userId, string word)
        {
            PVSZFightPlayer player = Player(userId);
            player.ChangeQuestion("1", 1, 1);
            player.topic = QBManager.Instance.DicQuestionBank["1-1-1"].topics.First(t => t.WordInfo.word == word);
        }

        private void Answer(int userId, bool right)
        {
            PVSZFightPlayer player = Player(userId);
            // The choice whose answers entry is 0 counts as the right one. A wrong answer takes
            // the next of the four choices, wrapping with % 4. Each answer is sent through the
            // player's first actor.
            int index = player.answers.IndexOf(0);
            FightActorBase actor = player.GetActors()[0];
            Round(From(userId, new AnswerAction(actor.ActorId, player.topic.WordInfo.word, right ? index : (index + 1) % 4)));
        }

        [Fact]
        public void RightAnswersScoreShootAndLevelAPlantUpAndAWrongOneLetsTheMirroredEnemyShoot()
        {
            // Student 2's plant sits in row 3 on camp A's side. The enemy plant stands in the
            // mirrored cell on camp B's side, and it is the one that fires back on a wrong answer.
            StartFight((2, Camp.A, 0));
            var plant = Summon<FightPlant>(100101, 2, 3, true, 2);
            var enemy = Summon<FightPlant>(100101, 14, 3, false);
            ReservePlantCells();
            EndPreparation();

            Ask(2, "apple");
            Answer(2, true);
            // The projectile only exists after a lock-step turn has run.
            Turns(1);
            FightProjectileBase shot = Assert.Single(Handler.projectiles.Values);
            Assert.Equal(plant.ActorId, shot.ActorId);
            Assert.Equal(enemy.ActorId, shot.TargetActorId);
            Assert.True(shot.Correct);
            PVSZFightPlayer player = Player(2);
            Assert.Equal((1, 80, 1), (player.CorrectNum, player.Score, player.Combo));
            Assert.Equal("apple", Assert.Single(player.RightQuestions).en);

            // The second right answer lifts the score from 80 to 200 and earns one bean.
            Ask(2, "teacher");
            Answer(2, true);
            Assert.Equal(1, player.Bean);
            Assert.Equal((200, 2), (player.Score, player.Combo));

            Ask(2, "banana");
            // A wrong answer resets the combo to 0 and lets the enemy's red, not-Correct shot fire
            // at the plant. Single picks out the enemy's shot, since the plant's may still be in
            // the air.
            Answer(2, false);
            Turns(1);
            FightProjectileBase back = Handler.projectiles.Values.Single(p => p.ActorId == enemy.ActorId);
            Assert.False(back.Correct);
            Assert.Equal(Color.red, back.GetComponent<SpriteRenderer>().color);
            Assert.Equal((1, 0), (player.WrongNum, player.Combo));
            Assert.Equal("banana", Assert.Single(player.WrongQuestions).en);

            // The third right answer reaches level 2: the level's hp and a new look.
            Ask(2, "apple");
            // This is the plant's third right answer. It moves the plant to unit level 100102 and
            // refills Hp to that level's 400.
            Answer(2, true);
            Assert.Equal((100102, 2), (plant.UnitLevelId, plant.Level));
            Assert.Equal(400, plant.MaxHp);
            Assert.Equal(400, plant.Hp);
        }

        [Fact]
        public void AFactoryEarnsAFlaggedZombieOnEveryThirdRightAnswerAndAWrongOneTakesOneBack()
        {
            // The factory is student 2's, on camp A's side at column 0.
            StartFight((2, Camp.A, 0));
            var factory = Summon<FightFactory>(200101, 0, 2, true, 2);
            ReservePlantCells();
            EndPreparation();

            // Right, wrong, right, right leaves ZombieRight at 2, so a wrong answer takes one
            // right answer back. The next right answer reaches 3, which spawns a zombie and resets
            // the count to 0.
            Ask(2, "apple");
            Answer(2, true);
            Answer(2, false);
            Assert.Equal(0, factory.ZombieRight);
            Answer(2, true);
            Answer(2, true);
            Assert.Equal(2, factory.ZombieRight);
            Assert.Empty(Handler.actors.Values.OfType<FightZombie>());

            Answer(2, true);
            Assert.Equal(0, factory.ZombieRight);
            FightZombie zombie = Assert.Single(Handler.actors.Values.OfType<FightZombie>());
            Assert.True(zombie.TeamA);
            Assert.Equal(1, zombie.PosInt.x);
            Assert.True(zombie.Flag);
            // The zombie shows its flag with the blue marker active and the yellow one hidden.
            Transform flag = zombie.transform.GetChild(0).Find("flag");
            Assert.True(flag.gameObject.activeSelf);
            Assert.True(flag.Find("blue").gameObject.activeSelf);
            Assert.False(flag.Find("yellow").gameObject.activeSelf);

            // A word over 100 earns a bean, and the factory's bean makes one of its zombies stronger.
            Ask(2, "teacher");
            // This is the factory's fifth right answer, counting the one the wrong answer took
            // back.
            Answer(2, true);
            Assert.Equal(1, Player(2).Bean);
            // That was the factory's fifth right answer: level 2, whose beans multiply by 1.75.
            Assert.Equal(200102, factory.UnitLevelId);
            // Spending the bean takes the player from 1 to 0 and raises the flagged zombie's max
            // hp to 262.
            Round(From(2, new BeanAction(factory.ActorId)));
            Assert.Equal(0, Player(2).Bean);
            Assert.Equal(262, zombie.MaxHp);
        }
    }

    /// <summary>Job 12: plants, projectiles and their buffs, zombies, towers.</summary>
    public class UnitTests : FightScene
    {
        /// <summary>Turns until a shot is in the air, then until it has landed.</summary>
        private void UntilAShotLands(float seconds = 5f)
        {
            // The turn budget for the given seconds bounds both waits. The first loop waits for
            // any projectile to appear, and the second, sharing i, waits for them all to land
            // within twice the budget. Each assert fails the test if its wait runs out.
            int turns = Mathf.CeilToInt(seconds / LockStep.RenderFrameUpdateTime);
            int i = 0;
            for (; i < turns && Handler.projectiles.Count == 0; i++)
            {
                Turns(1);
            }
            Assert.NotEmpty(Handler.projectiles);
            for (; i < 2 * turns && Handler.projectiles.Count > 0; i++)
            {
                Turns(1);
            }
            Assert.Empty(Handler.projectiles);
        }

        [Fact]
        public void APlantShootsOnItsIntervalAndItsPeaHitsTheNearestEnemyInItsRow()
        {
            // Row 1 holds the plant at column 2, a zombie at 10 and a nut at 13. Another zombie is
            // in row 2. The pea should hit the nearer zombie only.
            StartFight();
            var plant = Summon<FightPlant>(100101, 2, 1, true);
            var far = Summon<FightNut>(400101, 13, 1, false);
            var zombie = Summon<FightZombie>(500101, 10, 1, false);
            var other = Summon<FightZombie>(500101, 9, 2, false);
            ReservePlantCells();
            EndPreparation();

            // No shot has gone yet at 2.9 seconds, so the first one comes just after.
            Seconds(2.9f);
            Assert.Empty(Handler.projectiles);
            UntilAShotLands();
            // One pea takes 20: the zombie drops from 150 to 130, while the farther nut and the
            // other row are untouched.
            Assert.Equal(130, zombie.Hp);
            Assert.Equal(600, far.Hp);
            Assert.Equal(150, other.Hp);

            // The plant's attack look plays once and goes back to idle, shot after shot.
            var body = plant.transform.GetChild(0).GetChild(0).GetComponent<AnimationPlayer>();
            for (int shot = 0; shot < 2; shot++)
            {
                // The attack look is checked just after a shot lands. Five 0.1-second render
                // frames, with no lock-step turns, bring it back to idle. Two more peas take the
                // zombie from 130 to 90.
                Assert.Equal(EAnimType.Attack, body.animType);
                PlayerLoop.Frames(5, 0.1f);
                Assert.Equal(EAnimType.Idle, body.animType);
                UntilAShotLands();
            }
            Assert.Equal(90, zombie.Hp);
        }

        [Fact]
        public void APlantsCommonShotsFollowTheCommonThrowsPeriod()
        {
            StartFight();
            var plant = Summon<FightPlant>(100102, 2, 1, true);
            Summon<FightNut>(400101, 13, 1, false);
            ReservePlantCells();
            EndPreparation();

            // A level whose special throw is paced slower than its common one.
            ConfigTable.UnitLevelRef.ThrowObject special = ConfigTable.UnitLevelRefMgr.Get(100102).throwSpecialObj;
            // The config row is shared by every test, so finally puts the original period back
            // even if an assert fails.
            int period = special.timePeriod;
            special.timePeriod = 1000;
            try
            {
                // With the special throw slowed to 1000, the second projectile within 0.2 seconds
                // has to come from the common throw's own period.
                plant.CreateProjectile(true, true);
                Seconds(0.2f);
                Assert.Equal(2, Handler.projectiles.Count);
            }
            finally
            {
                special.timePeriod = period;
            }
        }

        [Fact]
        public void APlantLevellingUpUnderACoverGetsItsOwnHealthBackAndTheCoverKeepsWhatItHas()
        {
            StartFight();
            var plant = Summon<FightPlant>(100101, 1, 4, true);
            ReservePlantCells();
            EndPreparation();

            // The plant's 300 drops to 200. The 150-point cover then takes the next 20, and Hp
            // reports the cover's 130.
            plant.Hurt(100);
            plant.PenId = 6001;
            plant.Hurt(20);
            // Three right answers level the plant to 100102, which restores its own health to the
            // level's 400. The cover keeps its 130.
            plant.CorrectNum = 3;
            Assert.Equal(100102, plant.UnitLevelId);
            Assert.Equal(130, plant.Hp);
            // The 200 hit breaks the cover and the rest is dropped, leaving the plant at 400.
            plant.Hurt(200);
            Assert.Equal(0, plant.PenId);
            Assert.Equal(400, plant.Hp);
        }

        [Fact]
        public void AFireBallHurtsAndBurnsEveryEnemyInTheCellItLandsIn()
        {
            StartFight();
            // The fire plant's shot lands in the cell at (9,1), where both zombies stand.
            Summon<FightPlant>(100201, 2, 1, true);
            var first = Summon<FightZombie>(500101, 9, 1, false);
            var second = Summon<FightZombie>(500101, 9, 1, false);
            ReservePlantCells();
            EndPreparation();

            UntilAShotLands();
            // The impact takes 20 from each. The burn then takes 5 a second, to 125 and 120, and
            // has ended by 3.1 seconds.
            Assert.Equal(new[] { 130, 130 }, new[] { first.Hp, second.Hp });
            Assert.NotNull(first.GetBuff(BUffID.Fire));
            Assert.NotNull(second.GetBuff(BUffID.Fire));
            Assert.NotNull(first.transform.Find("fire(Clone)"));
            // 5 a second for 3 seconds.
            Seconds(1);
            Assert.Equal(new[] { 125, 125 }, new[] { first.Hp, second.Hp });
            Seconds(1);
            Assert.Equal(new[] { 120, 120 }, new[] { first.Hp, second.Hp });
            Seconds(1.1f);
            Assert.Null(first.GetBuff(BUffID.Fire));
            Assert.Null(second.GetBuff(BUffID.Fire));
        }

        [Fact]
        public void AnIceShotHurtsAndSlowsTheZombiesInItsCellForAWhile()
        {
            StartFight();
            Summon<FightPlant>(100301, 2, 1, true);
            var zombie = Summon<FightZombie>(500101, 9, 1, false);
            var second = Summon<FightZombie>(500101, 9, 1, false);
            ReservePlantCells();
            EndPreparation();

            UntilAShotLands();
            // The ice shot takes 15 from each zombie and halves its speed, with animation speed
            // going from 10 to 5.
            Assert.Equal(new[] { 135, 135 }, new[] { zombie.Hp, second.Hp });
            Assert.Equal(0.5f, zombie.ReductionRatio);
            Assert.Equal(5, zombie.animationPlayer.anim_speed);
            // A walker covers 0.6 a second, so the slowed zombie moves 0.3 toward negative x, camp
            // A's side, in one second.
            float x = zombie.Pos.x;
            Seconds(1);
            Assert.Equal(x - 0.3f, zombie.Pos.x, 2);
            // By three seconds after the hit the slow has worn off: ratio 1, animation speed 10,
            // and the tint back to white.
            Seconds(2);
            Assert.Equal(1f, zombie.ReductionRatio);
            Assert.Equal(10, zombie.animationPlayer.anim_speed);
            Assert.Equal(Color.white, zombie.GetComponentInChildren<SpriteRenderer>().color);
        }

        [Fact]
        public void ZombiesWalkEatDieAndScoreWhenTheyCross()
        {
            StartFight();
            var nut = Summon<FightNut>(400101, 13, 1, false);
            var eater = Summon<FightZombie>(500101, 11, 1, true);
            var walker = Summon<FightZombie>(500101, 5, 3, true);
            ReservePlantCells();
            EndPreparation();

            // A team A zombie walks toward positive x at 0.6 a second.
            float x = walker.Pos.x;
            Seconds(1);
            Assert.Equal(x + 0.6f, walker.Pos.x, 2);
            Assert.False(Handler.IsEnd);

            // 1.8 apart: it walks up to the nut, then bites once a second.
            Seconds(1.5f);
            // After 2.5 seconds the eater has stopped 1.2 short of the nut and bitten once, 600 to
            // 580. Five more seconds give five more 20-point bites, down to 480.
            Assert.Equal(eater.Pos.x, nut.Pos.x - 1.2f, 1);
            Assert.Equal(580, nut.Hp);
            Seconds(5);
            Assert.Equal(480, nut.Hp);

            // 150 is the walker's full hp. At zero its collider goes off and it plays the dead
            // look, and 1.7 seconds later it is removed from the handler.
            walker.Hurt(150);
            Assert.False(walker.transform.GetChild(0).GetComponent<Collider2D>().enabled);
            Assert.Equal(EAnimType.Dead, walker.animationPlayer.animType);
            Seconds(1.7f);
            Assert.Null(Handler.GetActor(walker.ActorId));

            // Over the edge at |x| > 7 (in its second second from column 15): team A scores and
            // the fight is over.
            var crosser = Summon<FightZombie>(500101, 15, 0, true);
            // From column 15 it is still on the board after one second and gone by 1.5. Its
            // crossing adds 1 to TeamAZombie, ends the fight and moves the state machine to
            // GameOver.
            Seconds(1);
            Assert.NotNull(Handler.GetActor(crosser.ActorId));
            Seconds(0.5f);
            Assert.Null(Handler.GetActor(crosser.ActorId));
            Assert.Equal((1, 0), (Handler.TeamAZombie, Handler.TeamBZombie));
            Assert.True(Handler.IsEnd);
            Assert.Equal(StateBase.Name.GameOver, Handler.state.CurrentState.name);
        }

        [Fact]
        public void ABucketTakesTheHitsFirstAndShowsItsWearWhenTheZombieNextAttacks()
        {
            StartFight();
            // The bucket zombie walks from column 9 toward the camp A nut at column 3.
            Summon<FightNut>(400101, 3, 2, true);
            var zombie = Summon<FightZombie>(500201, 9, 2, false);
            zombie.HasBucket = true;
            ReservePlantCells();
            EndPreparation();

            // Seven 20-point hits all go to the bucket, so the zombie keeps its own 150 and the
            // bucket shows its first wear look.
            for (int i = 0; i < 7; i++)
            {
                zombie.Hurt(20);
            }
            Assert.Equal(150, zombie.Hp);
            Assert.Equal(EAnimType.WB1, zombie.animationBucket.animType);
            // After 8 seconds the zombie has reached the nut and attacks, and the bucket switches
            // to its attack wear look.
            Seconds(8);
            Assert.Equal(EAnimType.Attack, zombie.animationPlayer.animType);
            Assert.Equal(EAnimType.AtkB3, zombie.animationBucket.animType);

            // By the end of these four hits the bucket is gone and hidden, and a later hit has
            // reached the zombie, 150 to 130.
            for (int i = 0; i < 4; i++)
            {
                zombie.Hurt(20);
            }
            Assert.False(zombie.animationBucket.gameObject.activeSelf);
            Assert.Equal(130, zombie.Hp);

            // A walker told it has no bucket takes the hits itself.
            var bare = Summon<FightZombie>(500201, 9, 3, false);
            // With HasBucket set false, the first hit goes straight to hp.
            bare.HasBucket = false;
            bare.Hurt(20);
            Assert.Equal(130, bare.Hp);
        }

        [Fact]
        public void APlantDiesOutOfTheFightAndComesBackWhole()
        {
            StartFight();
            var plant = Summon<FightPlant>(100101, 1, 4, true);
            ReservePlantCells();
            EndPreparation();

            // 300 is the plant's full hp. Dead, it stops attacking and hides its body and
            // collider.
            plant.Hurt(300);
            Assert.False(plant.IsStateAttack());
            Assert.False(plant.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
            Assert.False(plant.transform.GetChild(0).GetComponent<Collider2D>().enabled);
            // It comes back between 9.9 and 10.1 seconds, with all 300 hp and its body and
            // collider shown again.
            Seconds(9.9f);
            Assert.False(plant.IsStateAttack());
            Seconds(0.2f);
            Assert.True(plant.IsStateAttack());
            Assert.Equal(300, plant.Hp);
            Assert.True(plant.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
            Assert.True(plant.transform.GetChild(0).GetComponent<Collider2D>().enabled);
        }

        [Fact]
        public void AFactorySendsAZombieDownALaneEachInterval()
        {
            // Student 2 is in camp B and owns the factory at column 16.
            StartFight((2, Camp.B, 0));
            var factory = Summon<FightFactory>(200101, 16, 2, false, 2);
            ReservePlantCells();
            EndPreparation();

            // The first zombie comes between 11.9 and 12.1 seconds, at column 15 and on its lane's
            // y.
            Seconds(11.9f);
            Assert.Empty(Handler.actors.Values.OfType<FightZombie>());
            Seconds(0.2f);
            FightZombie zombie = Assert.Single(Handler.actors.Values.OfType<FightZombie>());
            Assert.False(zombie.TeamA);
            Assert.Equal(2, zombie.UserId);
            Assert.Equal(15, zombie.PosInt.x);
            Assert.Equal(MapConfigInfo.Instance.GetPos(zombie.PosInt).y, zombie.Pos.y, 3);
            // Its lane stays taken for half a second of turns, however the frames run between them.
            Assert.Equal(new[] { zombie.PosInt.y }, Handler.TeamBCreateZombies);
            PlayerLoop.Frames(10, 0.1f);
            Assert.Single(Handler.TeamBCreateZombies);
            Seconds(0.5f);
            Assert.Empty(Handler.TeamBCreateZombies);
            Seconds(12);
            Assert.Equal(2, Handler.actors.Values.OfType<FightZombie>().Count());
        }

        [Fact]
        public void AFactoryOrTowerPausedForSeveralIntervalsActsOnceWhenItResumes()
        {
            StartFight((2, Camp.B, 0));
            var factory = Summon<FightFactory>(200101, 16, 2, false, 2);
            var tower = Summon<FightTower>(300101, 0, 2, true);
            var nut = Summon<FightNut>(400101, 3, 2, false);
            ReservePlantCells();
            EndPreparation();

            // Forty seconds spans more than three 12-second factory intervals. On resuming, within
            // four turns, the factory makes one zombie and the tower hits the nut once, 600 to
            // 575.
            factory.Pause = tower.Pause = true;
            Seconds(40);
            Assert.Empty(Handler.actors.Values.OfType<FightZombie>());
            Assert.Equal(600, nut.Hp);
            factory.Pause = tower.Pause = false;
            Turns(4);
            Assert.Single(Handler.actors.Values.OfType<FightZombie>());
            Assert.Equal(575, nut.Hp);
        }

        [Fact]
        public void TowersLaserTheZombiesNearThemAndTakeTheirLanesZombiesWhenTheyFall()
        {
            StartFight();
            // The tower is on camp A's side at column 0, in lane 2. One zombie is near it, one far
            // behind in the same lane, and one in the next lane.
            var tower = Summon<FightTower>(300101, 0, 2, true);
            var near = Summon<FightZombie>(500101, 3, 2, false);
            var behind = Summon<FightZombie>(500101, 8, 2, false);
            var otherLane = Summon<FightZombie>(500101, 3, 3, false);
            ReservePlantCells();
            EndPreparation();

            Seconds(2);
            // Within two seconds only the near zombie is lasered once, 150 to 125. The beam's hit
            // end sits at that zombie's x.
            Assert.Equal(125, near.Hp);
            Assert.Equal(150, behind.Hp);
            Assert.Equal(150, otherLane.Hp);
            Transform laser = tower.transform.GetChild(0).Find("laser");
            Assert.True(laser.GetChild(0).gameObject.activeSelf);
            Assert.Equal(near.Pos.x, laser.Find("hit").position.x, 1);
            // The beam is hidden again 0.4 seconds later.
            Seconds(0.4f);
            Assert.False(laser.GetChild(0).gameObject.activeSelf);

            // When the tower falls, every zombie in its lane drops to 0 hp, while the other lane
            // keeps 150.
            tower.Hurt(300);
            Assert.Equal(0, near.Hp);
            Assert.Equal(0, behind.Hp);
            Assert.Equal(150, otherLane.Hp);
        }
    }

    /// <summary>Job 13: the winner the fight reports, and the result the server's answer shows.</summary>
    public class GameEndTests : FightScene
    {
        /// <summary>
        /// xUnit makes a new instance for each case, so each case gets its own server, stopped in
        /// Dispose.
        /// </summary>
        private readonly server::GameServer.Server m_server = new server::GameServer.Server();

        [Theory]
        [InlineData(1, 0, 90, 120, 1, "Win")]
        [InlineData(0, 2, 120, 90, 2, "Lost")]
        [InlineData(3, 3, 120, 90, 1, "Win")]
        [InlineData(3, 3, 90, 120, 2, "Lost")]
        [InlineData(0, 0, 100, 100, 3, "Draw")]
        public void MoreCrossedZombiesWinAndOnATieTheHigherTeamScoreDoes(int zombiesA, int zombiesB, int scoreA, int scoreB, int winner, string shown)
        {
            // The client is pointed at the server started here for the whole block.
            using (Setting.GameServerAt(m_server.Start(0)))
            {
                // Team A's score is scoreA from student 2. Team B's is (scoreB − 10) + 10 from
                // students 3 and 4. The teacher, in camp A, stays at 0.
                StartFight((2, Camp.A, 0), (3, Camp.B, 0), (4, Camp.B, 0));
                Player(2).Score = scoreA;
                Player(3).Score = scoreB - 10;
                Player(4).Score = 10;
                // Crossed zombies decide first; on a tie the higher team score does. In the cases,
                // winner 1 is A, 2 is B and 3 is a draw.
                Handler.TeamAZombie = zombiesA;
                Handler.TeamBZombie = zombiesB;
                pbFightOverAck result = null;
                Module.gameEnd += ack => result = ack;

                // Marking the fight over and checking sends it to the server. The test then waits
                // up to 10 seconds for gameEnd to deliver the ack.
                Handler.IsEnd = true;
                Handler.CheckIfIntoGameOver();
                Assert.True(PlayerLoop.RunUntil(() => result != null, 10f));
                Assert.Equal(winner, result.winner);
                // The local player (the teacher) is in camp A.
                PlayerLoop.Step();
                Assert.True(SingletonWindow<ResultWindow>.Instance.IsOpened);
                Assert.Contains("ResultWindow(Clone)/" + shown + ":", TextScreen.Show());
                Assert.False(SingletonWindow<PVSZFightWindow>.Instance.IsOpened);
            }
        }

        public override void Dispose()
        {
            // The fight and framework are torn down before the server stops.
            base.Dispose();
            m_server.Stop();
        }
    }
}
