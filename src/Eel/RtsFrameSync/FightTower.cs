/*
 * A tower that, each timeInterval seconds, fires its laser at the nearest enemy within range 3 and
 * deals UnitLevelRef.attack damage. On its own death it sets Hp to zero on every actor returned by
 * FindAllEnemyZombiesInLine. InitProperty nudges it 0.2 along x and binds the laser, which update
 * advances every frame.
 */
using UnityEngine;
using XLua;

namespace Eel.RtsFrameSync
{
    [Hotfix(HotfixFlag.Stateless)]
    public class FightTower : FightActor
    {
        private float waitTime;
        private Laser laser;

        public override void update(float time)
        {
            base.update(time);
            waitTime += time;
            if (!Pause
                && waitTime >= UnitLevelRef.timeInterval)
            {
                // Keeping the remainder instead of zeroing keeps the firing rate steady when
                // frames overshoot. While paused, time keeps accruing and fires once on resume.
                waitTime %= UnitLevelRef.timeInterval;
                // The interval is already spent, so when no enemy is in range the next attempt
                // waits a full interval.
                var enemy = FindNearestEnemy(3);
                if (enemy != null)
                {
                    laser.SetTarget(enemy.transform);
                    laser.StartLaser();
                    enemy.Hurt(UnitLevelRef.attack);
                    AudioManager.PlayAudio(106);
                }
            }
            laser.update(time);
        }

        protected override void InitProperty()
        {
            base.InitProperty();
            // Team A moves 0.2 toward +x, team B toward -x.
            if (TeamA)
            {
                Pos = Pos + new Vector3(0.2f, 0, 0);
            }
            else
            {
                Pos = Pos - new Vector3(0.2f, 0, 0);
            }
            laser = transform.GetChild(0).Find("laser").GetComponent<Laser>();
        }

        protected override void HpChange()
        {
            // The line is cleared before base.HpChange runs.
            if (Hp <= 0)
            {
                var zombies = FindAllEnemyZombiesInLine();
                for (int i = 0; i < zombies.Count; i++)
                {
                    zombies[i].Hp = 0;
                }
            }
            base.HpChange();
        }
    }
}
