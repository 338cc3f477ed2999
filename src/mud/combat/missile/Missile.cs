/*
 * Runs one straight-flying missile as a state machine that advances once per Excute call. START
 * sets it up, UPDATE waits out the delay, MISSILE flies until the duration ends, and END destroys
 * it and reports it finished. The missile itself is an invisible dummy transform. Its projectile
 * effects are shown and hidden with it and copied onto its pose after each move. OnStart registers
 * a physics collider whose callback casts the spell on each new entity hit and ends the missile
 * when penetrations run out, and a DEAD event also forces END.
 */
using UnityEngine;
using System.Collections.Generic;
using mud.combat.agent;
using mud.combat.physics;
using mud.combat.spell;
using mud.combat.layout;
using mud.utility;

namespace mud.combat.missile
{
	public class Missile : IMissile
	{
		public MissileState missileState;

		private GameObject gameObject;
		private Transform transform;
		
		private float delay;
		private float duration;
		private float speed;
		private int penetrateCount;
		/// <summary>
		/// Keys of colliders already hit, so one missile never strikes the same entity twice.
		/// </summary>
		private List<ulong> hits = new List<ulong>();
		private float angle;
		private IProjectile[] projectiles;
		private ILayout layout;
		private ISpell spell;
		private IShape shape;

		/// <summary>
		/// Collider key from RegisterCollision. It stays 0 until OnStart runs, and Physics.Remove
		/// ignores 0, so destroying an unstarted missile queues no removal.
		/// </summary>
		private ulong key;
		public Vector3 forward;

		/// <summary>
		/// Absolute times on the realtimeSinceStartup clock, both set in OnStart.
		/// </summary>
		private float delayTimeout;
		private float durationTimeout;
		private float height;
		private Vector3 direction;

		private IAgent attacker;
		private IAgent attackee;
		private IAgent target;
		private Vector3 position;
		private int level;

		public Missile(IMissileConfig config)
		{
			// The cast throws if the config is not a MissileConfig.
			MissileConfig mc = (MissileConfig)config;
			missileType = MissileType.MISSILE;
			missileState = MissileState.START;
			key = 0;
			
			delay = mc.delay;
			duration = mc.duration;
			speed = mc.speed;
			penetrateCount = mc.penetrateCount;
			angle = mc.angle;	
			// Each missile gets its own dummy transform; the collider follows it and OnMissile
			// moves it.
			transform = CombatReflection.Reflect("Dummy");
			gameObject = transform.gameObject;
			
			int count = mc.projectiles.Length;
			projectiles = new IProjectile[count];
			for (int i = 0; i < count; i++)
			{
				projectiles[i] = CombatReflection.Reflect(mc.projectiles[i]);
			}
			layout = CombatReflection.Reflect(mc.layout);
			spell = CombatReflection.Reflect(mc.spell);
			shape = CombatReflection.Reflect(mc.shape);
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

		public void Destory()
		{
			// Removal is only queued here; the next physics step drops the collider.
			RemoveCollision(key);
			int count = projectiles.Length;
			for (int i = 0; i < count; i++)
			{
				projectiles[i].Destory();
			}
			
			CombatUtility.Destory(transform);
		}
		
		/// <summary>
		/// Returns true when the caller should drop this missile: on END after Destory, on INVALID,
		/// or on an unknown state. Every other state returns false, and EVENT just waits.
		/// </summary>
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
					// The missile stays still and hidden until the delay has passed, because
					// OnMissile runs only in MISSILE.
					if (delayTimeout <= Time.realtimeSinceStartup)
					{
						Play(true);
						
						ChangeState(MissileState.MISSILE);
					}
					break;
				case MissileState.MISSILE:
					if (durationTimeout <= Time.realtimeSinceStartup)
					{
						Pause(true);
						
						ChangeState(MissileState.END);
					}
					else
					{
						OnMissile();
					}
					break;
				case MissileState.EVENT:
					break;
				case MissileState.END:
					// Destory runs once here, since returning true makes MissileManager remove the
					// missile.
					Destory();
					return true;
				default:
					return true;
			}
			return false;
		}
		
		public override void OnEvent(IEvent e)
		{
			// Any DEAD event ends the missile; the event's subject is not checked.
			if (e.eventType == EventType.DEAD)
			{
				Debuger.LogError("DEAD");
				ChangeState(MissileState.END);
			}
		}

		private void ChangeState(MissileState state)
		{
			missileState = state;
		}

		private void OnStart()
		{
			// Effects stay hidden during the delay, and UPDATE plays them once delayTimeout
			// passes.
			Pause(true);
			// Example: delay 0.5 and duration 2 at time 10 give delayTimeout 10.5 and
			// durationTimeout 12.5, so the missile flies for 2 seconds after it appears.
			delayTimeout = delay + Time.realtimeSinceStartup;
			durationTimeout = delay + duration + Time.realtimeSinceStartup;

			// Runs before the height raycast and the collider registration, both of which read
			// this transform's position.
			CombatUtility.AdjustBuffLayout(transform, attackee, position, Vector3.zero, layout);

			// The attacker's facing is flattened onto the ground plane. If it points straight up
			// or down it becomes zero and the rotation below is skipped.
			forward = attacker.Direction;
			forward.y = 0.0f;
			forward.Normalize();

			// angle turns the heading in degrees about the vertical axis; with angle 90, a forward
			// of (0,0,1) becomes (1,0,0).
			direction = Quaternion.Euler(0.0f, angle, 0.0f) * forward;
			direction.y = 0.0f;
			direction.Normalize();
					
			if (direction != Vector3.zero)
			{
				transform.rotation = Quaternion.LookRotation(direction);
			}
			
			
			// Height is sampled once here and reused every frame by OnMissile.
			height = RaycastUtility.RaycastHeight(transform.position, 0.0f);

			// Registration only queues the collider, so it takes part from the next physics step
			// on.
			key = RegisterCollision();
			
			FixMissisle();
			
			ChangeState(MissileState.UPDATE);
		}
		
		private void OnMissile()
		{
			// Moves speed units per second along the fixed direction, then lets RaycastPosition
			// adjust the position using the start height.
			transform.position += direction * Time.deltaTime * speed;
			transform.position = RaycastUtility.RaycastPosition(transform.position, 2.0f, height);
		
			if (direction != Vector3.zero)
			{
				transform.rotation = Quaternion.LookRotation(direction);
			}
			
			FixMissisle();
		}
		
		/// <summary>
		/// Copies the dummy's position, rotation and scale onto every projectile so the effects
		/// follow the missile.
		/// </summary>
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
		
		/// <summary>
		/// The collider follows the dummy transform and carries the attacker's team, so same-team
		/// colliders are never tested against it. Its collider flag starts false so the pair checks
		/// accept it.
		/// </summary>
		private ulong RegisterCollision()
		{
			mud.combat.physics.Collider collider = new mud.combat.physics.Collider();
			collider.transform = transform;
			collider.shape = shape;
			collider.key = KeyGenerator.Key;
			collider.collider = false;
			collider.teamID = attacker.TeamID;
			collider.entityType = EntityType.MISSILE;
			collider.onCollision = new OnCollision(OnCollisionCallback);
			
			mud.combat.physics.Physics.Register(collider);

			return collider.key;
		}
		
		private void RemoveCollision(ulong key)
		{
			mud.combat.physics.Physics.Remove(key);
		}
		
		/// <summary>
		/// CollisionManager calls this when the missile's shape overlaps another collider, and only
		/// ENTITY colliders count. The return value is stored as this collider's flag, and true
		/// stops all further collisions for it.
		/// </summary>
		private bool OnCollisionCallback(mud.combat.physics.Collider other)
		{
			Debuger.Log("missile collision " + Time.realtimeSinceStartup);
			if (other == null || other.entityType != EntityType.ENTITY)
			{
				return false;
			}

			// An entity already hit is passed through, so each penetration hits another one.
			if (hits.Contains(other.key))
			{
				return false;
			}
			hits.Add(other.key);

			// The spell goes from the attacker onto the hit entity, at the missile's current
			// position and facing.
			CombatManager.OnSpell(spell, level, attacker.Key, other.key, transform.position, transform.forward);
			
			// Each hit uses one penetration; the missile keeps flying while some remain.
			penetrateCount--;
			// With penetrateCount 3 the missile hits three different entities and the third hit
			// returns true. A start value of 0 or less ends on the first hit.
			if (penetrateCount > 0)
			{
				return false;
			}

			// The missile ends on the last allowed hit, and Destory runs on the next Excute.
			ChangeState(MissileState.END);

			return true;
		}
	}
}
