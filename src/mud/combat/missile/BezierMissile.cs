/*
 * Moves a carrier object along a cubic Bezier arc from a launch point to a possibly moving target,
 * then fires a spell on arrival. Excute is polled repeatedly and advances a state machine: START
 * builds the curve, UPDATE waits out the delay, MISSILE steps the flight on each call, and END
 * destroys everything. OnEvent with a DEAD event jumps straight to END. The projectiles are the
 * visible or audible parts, and every step copies the carrier's pose onto each of them.
 */
using System;
using mud.combat.agent;
using mud.combat.missile;
using mud.combat.spell;

using UnityEngine;

namespace mud.combat.missile
{
	public class BezierMissile : IMissile
	{
        public  MissileState			missileState;

		private GameObject				gameObject;
		private Transform				transform;

        private float                   delay;
        private float                   height;
        private float                   knot;//曲率
        private float                   scale;
		private float					sampling;
		private float					speed;
		private float					gravity;

		private IProjectile[]			projectiles;
		private mud.combat.layout.ILayout			layoutA;
		private mud.combat.layout.ILayout			layoutB;
		private ISpell					spell;
        private mud.combat.physics.IShape shape;

        //运行参数
        private float                   delayTimeout;

        //子弹运行位置
        private Vector3 direction;

        //子弹前进距离
        private float distance = 0;
        private float sqrMagnitude;

        private IAgent					attacker;
		private IAgent					attackee;
		private IAgent					target;
		private Vector3					position;
		private int						level;

        /// <summary>
        /// T is the target attachment point found through layoutB; A, B and C are the start, raised
        /// knot and end of the arc.
        /// </summary>
        private Transform T;
        private Vector3 A;
        private Vector3 B;
        private Vector3 C;
        private Vector3[] controls;
        private Bezier bezier;

        /// <summary>
        /// P advances in a straight line toward the target; its horizontal progress sets the curve
        /// parameter t.
        /// </summary>
        private Vector3 P;
		private float LA2Missile;
		private float LA2Target;
		private float t;
		private Vector3 bezierPosition;

        public BezierMissile(IMissileConfig config)
		{
            BezierMissileConfig c = (BezierMissileConfig)config;

			missileType = MissileType.BEZIERMISSILE;
			missileState = MissileState.START;

			delay = c.delay;
			height = c.height;
			knot = c.knot;
			scale = c.scale;
			sampling = c.sampling;
			speed = c.speed;

            // An empty carrier object whose pose drives all projectiles.
            transform       = CombatReflection.Reflect("Dummy");
			gameObject      = transform.gameObject;

			int n = c.projectiles.Length;
			projectiles = new IProjectile[n];
			for (int i = 0; i < n; ++i)
			{
				projectiles[i] = CombatReflection.Reflect(c.projectiles[i]);
			}

            layoutA         = CombatReflection.Reflect(c.layoutA);
            layoutB         = CombatReflection.Reflect(c.layoutB);
			spell			= CombatReflection.Reflect(c.spell);
            shape           = CombatReflection.Reflect(c.shape);
        }

		public override IAgent Attacker { get { return attacker; } set { attacker = value; } }
		public override IAgent Attackee { get { return attackee; } set { attackee = value; } }
		public override IAgent Target { get { return target; } set { target = value; } }
		public override Vector3 Position { get { return position; } set { position = value; } }
		public override int Level { get { return level; } set { level = value; } }

		public void Play(bool withChildren)
		{
			int n = projectiles.Length;
			for (int i = 0; i < n; i++)
			{
                projectiles[i].Play(withChildren);
            }
		}

		public void Pause(bool withChildren)
		{
			int n = projectiles.Length;
			for (int i = 0; i < n; i++)
			{
                projectiles[i].Pause(withChildren);
            }
        }

        public void Destory()
        {
            int n = projectiles.Length;
            for (int i = 0; i < n; i++)
            {
                projectiles[i].Destory();
            }
            CombatUtility.Destory(transform);
        }

		/// <summary>
		/// Returns false while the missile is still running, and true once it has ended or is
		/// invalid.
		/// </summary>
		public override bool Excute()
		{
			switch(missileState)
			{
                case MissileState.INVALID:
                    {
                        return true;
                    }

				case MissileState.START:
					{
                        OnStart();
						return false;
					}

                case MissileState.UPDATE:
                    {
                        // delayTimeout is in real time since startup, so the delay ignores
                        // Time.timeScale, while flight uses the scaled deltaTime.
                        if (delayTimeout <= Time.realtimeSinceStartup)
                        {
                            Play(true);
                            ChangeState(MissileState.MISSILE);
                        }
                        return false;
                    }

                case MissileState.MISSILE:
                    {
                        OnMissile();
                        return false;
                    }


                case MissileState.EVENT:
                    {
                        return false;
                    }

				case MissileState.END:
					{
                        Destory();
                        return true;
                    }

				default:
					{
						return true;
					}
			}
		}

		public override void OnEvent(IEvent e)
		{
            if(e.eventType == EventType.DEAD)
            {
                ChangeState(MissileState.END);
            }
        }

        void ChangeState(MissileState state)
        {
			missileState = state;
        }

        void OnStart()
        {
			Pause(true);
            delayTimeout = delay + Time.realtimeSinceStartup;
            // Places the carrier by layoutA relative to the attackee and the stored position, then
            // finds the target point through layoutB.
            CombatUtility.AdjustBuffLayout(transform, attackee, position, Vector3.zero, layoutA);

			T = CombatUtility.AdjustBuffLayout(target, layoutB);
            direction = T.position - transform.position;
            direction.Normalize();

			P = transform.position;
			A = transform.position;
			C = T.position;
			// Example: A = (0,0,0), C = (10,0,0), knot 0.5 and height 3 give B = (5,3,0). The
			// Bezier receives its inner controls as offsets from A and C.
			B = AjustKnot(A, C, knot, height);
			controls = BezierUtility.Slerp(A, B, C, scale);
			bezier = new Bezier(A, controls[0] - A, controls[1] - C, C);

            direction.Normalize();
            if (direction != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }

			// Aligns the still-hidden projectiles to the start pose before the delay runs out.
			FixMissisle();
			ChangeState(MissileState.UPDATE);
        }

        void OnMissile()
        {
			direction = T.position - C;
			// sampling is compared with a squared length: the curve end follows the target only
			// after it has moved that far, and the start A is kept.
			if (direction.sqrMagnitude >= sampling)
			{
				C = T.position;
				B = AjustKnot(A, C, knot, height);
				controls = BezierUtility.Slerp(A, B, C, scale);
				bezier.P0 = A;
				bezier.P1 = controls[0] - A;
				bezier.P2 = controls[1] - C;
				bezier.P3 = C;
			}

			// move position
			distance = Time.deltaTime * speed;
            // P moves this frame's distance, speed * deltaTime, straight toward the current
            // target.
            direction = T.position - transform.position;
            direction.Normalize();
			P += distance * direction;

			direction = A - P;
			direction.y = 0;
			LA2Missile = direction.magnitude;

			direction = A - T.position;
			direction.y = 0;
			LA2Target = direction.magnitude;

			// t is P's horizontal distance from A divided by the target's; epsilon avoids division
			// by zero when the target is straight above or below A. A target 10 units away with P
			// 4 units along gives t = 0.4.
			t = LA2Missile / (LA2Target + float.Epsilon);
			if (!Mathf.Approximately(t, 1.0f))
			{
				bezierPosition = bezier.Evaluate(t);
			}
			else
			{
				transform.position = T.position;
				OnCollision();
			}

			direction = T.position - bezierPosition;
			direction.y = 0;
			// When the horizontal gap from the curve point to the target is no larger than one
			// step, the missile snaps to the target and hits.
			if (distance * distance < direction.sqrMagnitude)
			{
				transform.position = bezierPosition;
			}
			else
			{
                transform.position = T.position;
                OnCollision();
            }

			direction.Normalize();
            if (direction != Vector3.zero)
            {
                // Turns gradually toward the horizontal heading, at a rate of speed * deltaTime
                // per frame.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), speed * Time.deltaTime);
			}

			FixMissisle();
        }

		/// <summary>
		/// Copies the carrier's position, rotation and scale onto every projectile.
		/// </summary>
		void FixMissisle()
		{
			int n = projectiles.Length;
			for (int i = 0; i < n; ++i)
			{
				projectiles[i].transform.position = transform.position;
				projectiles[i].transform.rotation = transform.rotation;
				projectiles[i].transform.localScale = transform.localScale;
			}
		}

        private bool OnCollision()
        {
            // Needs attacker and target set; the hit direction passed is the reverse of the
            // carrier's facing.
            CombatManager.OnSpell(spell, level, attacker.Key, target.Key, transform.position, -transform.forward);

            ChangeState(MissileState.END);
            return true;
        }

		/// <summary>
		/// Returns the point knot of the way from A to B, lifted by height on the y axis; knot 0
		/// lies at A and 1 at B.
		/// </summary>
		private Vector3 AjustKnot(Vector3 A, Vector3 B, float knot, float height)
		{
			Vector3 Dir = (B - A);
			float Len = Dir.magnitude;
			Dir.Normalize();
			Vector3 E = A + Dir * knot * Len;
			E.y += height;
			return E;
		}
	}
}
