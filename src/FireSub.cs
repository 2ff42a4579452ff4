/*
 * Burns a target over time, driven by Unity's Update rather than Moving. It hurts the target's
 * FightActor by one at each whole second until destroyTime passes or the target's Hp reaches zero,
 * then plays the end animation and destroys itself.
 */
using UnityEngine;
using Eel.RtsFrameSync;
using Debug = Debuger;
public class FireSub : ProjectileBase
{
	private float destroyTime;
	private FightActor fightActor;
	private int damage = 1;
	public float timer = 0;
	private float nextTime;
	private Animator animator;
	private void Start()
	{

	}
	public override void Init()
	{
		base.Init();
		animator = gameObject.GetComponent<Animator>();
		nextTime = 1;
		destroyTime = proso.destroyTime;
		fightActor = target.GetComponent<FightActor>();
	}
	private void Update()
	{
		timer += Time.deltaTime;//计时器
		if (timer < destroyTime)
		{
			if (timer < nextTime)
			{
				return;
			}
			// nextTime starts at 1 and steps by one per hit, so with destroyTime 3.5 hits land at
			// 1, 2 and 3 seconds. A long frame still lands at most one hit.
			nextTime++;
			if (fightActor.Hp > 0)
			{
				fightActor.Hurt(damage);
			}

			if (fightActor.Hp <= 0)
			{
				end();
				return;
			}
		}
		else
		{
			end();
		}
	}

	public override void Moving(float deltaTime)
	{
	}

	private void end()
	{
		animator.SetBool("End", true);
		Destroy(gameObject);
	}
}
