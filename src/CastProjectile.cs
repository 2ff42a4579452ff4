/*
 * Flies a lobbed projectile along a parabola from where it spawns to a point just beside its
 * target. Init fixes the flight time from distance and speed, then solves the launch velocity so
 * that gravity brings the shot down on that point. Each Moving tick adds velocity plus accumulated
 * gravity, tilts the shot along its path, and triggers the hit once elapsed time reaches the
 * flight time.
 */
using UnityEngine;
using Eel.RtsFrameSync;

public class CastProjectile : ProjectileBase
{
	private float time = 0;
	private Transform pointA;
	private Vector3 pointB;
	private Vector3 vectorSpeed;
	private Vector3 Gravity = new Vector3();
	private Vector3 currentAngle = new Vector3();
	private float offset = -0.3f;
	private Collider2D collider2D;
	private Animator animator;
	private bool destination;
	private float dTime;
	private void Start()
	{

	}

	public override void Init()
	{
		base.Init();
		dTime = 0;
		destination = false;
		currentAngle = Vector3.zero;
		collider2D = gameObject.GetComponent<Collider2D>();
		collider2D.enabled = false;
		animator = gameObject.GetComponentInChildren<Animator>();
		pointA = transform;                 //子弹当前位置
		pointB = target.transform.position; //目标点位置

		if (!isTeamA)
		{
			currentAngle.y = 180;
			// The aim point moves -0.3 on x for team A and +0.3 for the other team, which is also
			// mirrored by the 180 turn on y.
			offset = Mathf.Abs(offset);
		}
		pointB += new Vector3(offset, 0, 0);
		time = Vector3.Distance(pointA.position, pointB) / proso.speed; //当前位置和目标位置的距离除以子弹速度，算出子弹运行所需时间

		// Vertical launch speed subtracts half of gravity times time so the arc ends on pointB.
		// For example, distance 5 at speed 2.5 gives time 2, and with no height change and gravity
		// -10 the vertical launch speed is 10.
		vectorSpeed = new Vector3((pointB.x - pointA.position.x) / time, ((pointB.y - pointA.position.y) / time) - 0.5f * proso.gravity * time, 0);//算出子弹在X轴,Y轴上的V0(分速度）
		Gravity = Vector3.zero;
	}
	public override void Moving(float deltaTime)
	{
		if (destination)
		{
			return;
		}
		//当前运行时间大于或者等于总飞行时间时，触发击中事件
		if (dTime >= time && !destination)
		{
			HitTheTarget(pointB);
			animator?.Play("pea_projectile_hit");
			destination = true;
		}
		//子弹在飞行过程中加一个重力加速度
		Gravity.y = proso.gravity * (dTime += deltaTime);
		//子弹朝目标飞行
		transform.position += (vectorSpeed + Gravity) * deltaTime;

		//根据分速度，给子弹换一个角度(要保障子弹炮弹方向和运动轨迹一直)
		currentAngle.z = Mathf.Atan((vectorSpeed.y + Gravity.y) / vectorSpeed.x) * Mathf.Rad2Deg; // tan = y/x
		// Team B shots are turned 180 on y, so their tilt is mirrored.
		if (!isTeamA)
		{
			currentAngle.z = -currentAngle.z;
		}
		transform.eulerAngles = currentAngle;
	}

	public override void SetTarget(GameObject target)
	{
		base.SetTarget(target);
		pointB = target.transform.position;
	}
}
