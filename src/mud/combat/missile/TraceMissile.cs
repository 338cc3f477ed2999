/*
 * Runs a homing missile as a state machine that advances once per Excute call. OnStart places it,
 * and after the delay it steers each frame toward a target transform and casts its spell on
 * arrival. Unlike Missile it has no duration and registers no physics collider. It ends on
 * reaching the target point or on a DEAD event, and destroys its effects and dummy transform when
 * Excute next sees END and returns true.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.layout;
using mud.combat.spell;
using mud.combat.physics;
using mud.utility;

namespace mud.combat.missile
{
	public class TraceMissile : IMissile
	{
		public MissileState missileState;
		
		private GameObject gameObject;
		private Transform transform;
		
		private float delay;
		private float speed;
		private IProjectile[] projectiles;
		private ILayout layoutA;
		private ILayout layoutB;
		private ISpell spell;
		private IShape shape;
		
		private ulong key;
		
		private float delayTimeout;
		private Vector3 direction;
		/// <summary>
		/// Step length for the current frame.
		/// </summary>
		private float distance;
		/// <summary>
		/// Squared distance to T, compared with the squared step so no square root is needed.
		/// </summary>
		private float sqrMagnitude;
		
		private IAgent attacker;
		private IAgent attackee;
		private IAgent target;

		private Vector3 position;
		private int level;
		/// <summary>
		/// The transform the missile homes on, returned by the layoutB adjustment of target in
		/// OnStart. OnMissile reads its position every frame.
		/// </summary>
		private Transform T;
		public TraceMissile(IMissileConfig config)
		{
			TraceMissileConfig mc = (TraceMissileConfig)config;
			missileType = MissileType.TRACEMISSILE;
			missileState = MissileState.START;
			key = 0;
			
			delay = mc.delay;
			speed = mc.speed;
			transform = CombatReflection.Reflect("Dummy");
			gameObject = transform.gameObject;
			
			int count = mc.projectiles.Length;
			projectiles = new IProjectile[count];
			for (int i = 0; i < count; i++)
			{
				projectiles[i] = CombatReflection.Reflect(mc.projectiles[i]);
			}
			layoutA = CombatReflection.Reflect(mc.layoutA);
			layoutB = CombatReflection.Reflect(mc.layoutB);
			spell = CombatReflection.Reflect(mc.spell);
			shape = CombatReflection.Reflect(mc.shape);
			
			// Effects start hidden; OnStart pauses them again before the delay.
			Pause(true);
		}
		
		public override IAgent Attacker
		{
			get
			{
				return attacker;
			}
			set
			{
				attacker = value;
			}
		}
		
		public override IAgent Attackee
		{
			get
			{
				return attackee;
			}
			set
			{
				attackee = value;
			}
		}

		public override IAgent Target
		{
			get
			{
				return target;
			}
			set
			{
				target = value;
			}
		}

		public override Vector3 Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
		
		public override int Level
		{
			get
			{
				return level;
			}
			set
			{
				level = value;
			}
		}
		
		public void Play(bool withChildren)
		{
			int count = projectiles.Length;
			for (int i = 0; i < count; i++)
			{
				projectiles[i].Play(withChildren);
			}
		}
		
		public void Pause(bool withChildren)
		{
			int count = projectiles.Length;
			for (int i = 0; i < count; i++)
			{
				projectiles[i].Pause(withChildren);
			}
		}

		/// <summary>
		/// Pauses first so the effects stop before they are destroyed.
		/// </summary>
		public void Destory()
		{
			Pause(true);
			int count = projectiles.Length;
			for (int i = 0; i < count; i++)
			{
				projectiles[i].Destory();
			}
			
			CombatUtility.Destory(transform);
		}
		
		public override bool Excute()
		{
			switch (missileState)
			{
				case MissileState.INVALID:
					return true;
				case MissileState.START:
					OnStart();
					break;
				case MissileState.UPDATE:
					if (delayTimeout <= Time.realtimeSinceStartup)
					{
						Play(true);
						
						ChangeState(MissileState.MISSILE);
					}
					break;
				// There is no timeout here; the missile flies until OnMissile reaches T or an
				// event ends it.
				case MissileState.MISSILE:
					OnMissile();
					break;
				case MissileState.EVENT:
					break;
				case MissileState.END:
					Destory();
					return true;
				default:
					return true;
			}
			return false;
		}
		
		public override void OnEvent(IEvent e)
		{
			if (e.eventType == EventType.DEAD)
			{
				ChangeState(MissileState.END);
			}
		}
		private void ChangeState(MissileState state)
		{
			missileState = state;
		}
		
		private void OnStart()
		{
			// Only the delay is scheduled; no end time is set.
			delayTimeout = delay + Time.realtimeSinceStartup;
			CombatUtility.AdjustBuffLayout(transform, attackee, position, Vector3.zero, layoutA);
			// The returned transform is kept in T, and the first heading points at it, flattened
			// onto the ground plane.
			T = CombatUtility.AdjustBuffLayout(target, layoutB);
	
			direction = T.position - transform.position;
			direction.y = 0.0f;
			direction.Normalize();
			
			if (direction != Vector3.zero)
			{
				transform.rotation = Quaternion.LookRotation(direction);
			}

			key = KeyGenerator.Key;
			FixMissisle();
			Pause(true);
			
			ChangeState(MissileState.UPDATE);
		}
		
		private void OnMissile()
		{	
			// Example: speed 10 at 0.02 s per frame gives a 0.2 step. With 0.15 left, 0.04 is not
			// below 0.0225, so the missile hits instead of moving.
			distance = Time.deltaTime * speed;
			// The direction is recomputed toward T each frame and, unlike in OnStart, keeps its
			// vertical part, so the missile also closes any height difference.
			direction = T.position - transform.position;
			sqrMagnitude = direction.sqrMagnitude;

			direction.Normalize();
			if (distance * distance < sqrMagnitude)
			{
				transform.position += distance * direction;
			}
			else
			{
				// On the arrival frame the position is not advanced; the spell fires from where
				// the missile already is.
				OnCollision();
			}

			if (direction != Vector3.zero)
			{
				// Turns a fraction speed*deltaTime of the way to the new heading each frame, e.g.
				// 0.2 in the example above. Quaternion.Lerp clamps that value, so 1 or more snaps
				// straight to the heading.
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), speed * Time.deltaTime);
			}
			
			FixMissisle();
		}
		
		private void FixMissisle()
		{
			int count = projectiles.Length;
			for (int i = 0; i < count; i++)
			{
				projectiles[i].transform.position = transform.position;
				projectiles[i].transform.rotation = transform.rotation;
				projectiles[i].transform.localScale = transform.localScale;
			}
		}
		
		private bool OnCollision()
		{
			// The spell is cast at the hit point, facing back along the flight.
			CombatManager.OnSpell(spell, level, attacker.Key, target.Key, transform.position, -transform.forward);
			// END makes the next Excute destroy the missile and report it finished.
			ChangeState(MissileState.END);
			return true;
		}
	}
}
