/*
 * Turns config objects into runtime combat objects. Each Reflect overload is chosen at compile
 * time from the static type of its argument; most switch on the config's type enum and call the
 * matching constructor with that same config, so each call returns a new object. In the
 * switch-based overloads INVALID, and any type value without a case, leave the result null.
 * Layouts are always built, modifiers come from ConfigManager, shapes are copied field by field,
 * and prefabs are spawned and moved to the Units layer.
 */
using UnityEngine;
using mud.combat;
using mud.combat.buff;
using mud.combat.layout;
using mud.combat.missile;
using mud.combat.modifier;
using mud.combat.physics;
using mud.combat.region;
using mud.combat.spell;
using mud.combat.action;
using mud.combat.condition;
using mud.combat.aura;
using mud.combat.trigger;
using mud.utility;

namespace mud.combat
{
// 注意事项：添加Class前 先检查是否添加到本类中
public class CombatReflection
{
	public CombatReflection()
	{
	}

	/// <summary>
	/// Only COMMON spell configs produce a spell; CombatManager.OnSkill feeds this method with
	/// SkillConfig.spell.
	/// </summary>
	public static ISpell Reflect(ISpellConfig config)
	{
		ISpell spell = null;
		switch (config.spellType)
		{
			// INVALID
			case mud.combat.spell.SpellType.INVALID:
				break;
			// COMMON
			case mud.combat.spell.SpellType.COMMON:
				spell = new CommonSpell(config);
				break;
		}
		return spell;
	}

	/// <summary>
	/// Trigger types map one to one to classes; each variant, such as SINGLE and SINGLE_CRITICAL or
	/// REGION_RANDOM and REGION_RANDOM_CRITICAL, has its own class built from the same config.
	/// </summary>
	public static ITrigger Reflect(ITriggerConfig config)
	{
		ITrigger trigger = null;
		switch (config.triggerType)
		{
			// INVALID
			case mud.combat.trigger.TriggerType.INVALID:
				break;
			// TIMER
			case mud.combat.trigger.TriggerType.TIMER:
				trigger = new TimerTrigger(config);
				break;
			// SINGLE
			case mud.combat.trigger.TriggerType.SINGLE:
				trigger = new SingleTrigger(config);
				break;
			// SINGLE_CRITICAL
			case mud.combat.trigger.TriggerType.SINGLE_CRITICAL:
				trigger = new SingleCriticalTrigger(config);
				break;
			// REGION
			case mud.combat.trigger.TriggerType.REGION:
				trigger = new RegionTrigger(config);
				break;
			// ROT
			case mud.combat.trigger.TriggerType.ROT:
				trigger = new ROTTrigger(config);
				break;
			// REGION_RANDOM
			case mud.combat.trigger.TriggerType.REGION_RANDOM:
				trigger = new RegionRandomTrigger(config);
				break;
			// REGION_RANDOM_CRITICAL
			case mud.combat.trigger.TriggerType.REGION_RANDOM_CRITICAL:
				trigger = new RegionRandomCriticalTrigger(config);
				break;
				// RROT
			case mud.combat.trigger.TriggerType.RROT:
				trigger = new RROTTrigger(config);
				break;
			// LIGHTNINGCHAIN
			case mud.combat.trigger.TriggerType.LIGHTNINGCHAIN:
				trigger = new LightningChainTrigger(config);
				break;
			// FATALBONDS
			case mud.combat.trigger.TriggerType.FATALBONDS:
				trigger = new FatalBondsTrigger(config);
				break;
			// BREAK
			case mud.combat.trigger.TriggerType.BREAK:
				trigger = new BreakTrigger(config);
				break;
		}

		return trigger;
	}

	/// <summary>
	/// Only REGION and LEVELFIGHT conditions are built; any other conditionType yields null.
	/// </summary>
	public static ICondition Reflect(IConditionConfig config)
	{
		ICondition condition = null;
		switch (config.conditionType)
		{
			// INVALID
			case mud.combat.condition.ConditionType.INVALID:
				break;
			// REGION
			case mud.combat.condition.ConditionType.REGION:
				condition = new RegionCondition(config);
				break;
			// LEVELFIGHT
			case mud.combat.condition.ConditionType.LEVELFIGHT:
				condition = new LevelFightCondition(config);
				break;
		}
		return condition;
	}

	/// <summary>
	/// Builds the action object only; the missile actions share names with MissileType values, but
	/// the missile itself is built by the IMissileConfig overload.
	/// </summary>
	public static IAction Reflect(IActionConfig config)
	{
		IAction action = null;
		switch (config.actionType)
		{
			// INVALID
			case mud.combat.action.ActionType.INVALID:
				break;
			// BUFF
			case mud.combat.action.ActionType.BUFF:
				action = new BuffAction(config);
				break;
			// AURA
			case mud.combat.action.ActionType.AURA:
				action = new AuraAction(config);
				break;
			// ANIMATION
			case mud.combat.action.ActionType.ANIMATION:
				action = new AnimationAction(config);
				break;
			// FIXEDANIMATION
			case mud.combat.action.ActionType.FIXEDANIMATION:
				action = new FixedAnimationAction(config);
				break;
			// MISSILE
			case mud.combat.action.ActionType.MISSILE:
				action = new MissileAction(config);
				break;
			// TRACEMISSILE
			case mud.combat.action.ActionType.TRACEMISSILE:
				action = new TraceMissileAction(config);
				break;
			// BEZIERMISSILE
			case mud.combat.action.ActionType.BEZIERMISSILE:
				action = new BezierMissileAction(config);
				break;
		}
		return action;
	}

	/// <summary>
	/// One region class per regionType, with MAP handled like the geometric types.
	/// </summary>
	public static IRegion Reflect(IRegionConfig config)
	{
		IRegion region = null;
		switch (config.regionType)
		{
			// INVALID
			case mud.combat.region.RegionType.INVALID:
				break;
			// SINGLE
			case mud.combat.region.RegionType.SINGLE:
				region = new SingleRegion(config);
				break;
			// LINE
			case mud.combat.region.RegionType.LINE:
				region = new LineRegion(config);
				break;
			// RECTANGLE
			case mud.combat.region.RegionType.RECTANGLE:
				region = new RectangleRegion(config);
				break;
			// SECTOR
			case mud.combat.region.RegionType.SECTOR:
				region = new SectorRegion(config);
				break;
			// CIRCLE
			case mud.combat.region.RegionType.CIRCLE:
				region = new CircleRegion(config);
				break;
			// MAP
			case mud.combat.region.RegionType.MAP:
				region = new MapRegion(config);
				break;
		}
		return region;
	}

	/// <summary>
	/// Does no construction of its own: the result is whatever ConfigManager.GetSpellModifier
	/// returns for this key and level pair.
	/// </summary>
	public static Modifier Reflect(int key,int level)
	{
        return ConfigManager.GetSpellModifier(key,level);
	}

    /// <summary>
    /// Largest mapping here: each buffType with a constructor call in its case gets its own class,
    /// and the config object is handed to it unchanged.
    /// </summary>
    public static IBuff Reflect(IBuffConfig config)
    {
        IBuff buff = null;
        switch (config.buffType)
        {
            // INVALID
            case mud.combat.buff.BuffType.INVALID:
                break;
            // AUDIO
            case mud.combat.buff.BuffType.AUDIO:
                buff = new AudioBuff(config);
                break;
            // PARTICLE
            case mud.combat.buff.BuffType.PARTICLE:
                buff = new ParticleBuff(config);
                break;
            // ANIMATION
            case mud.combat.buff.BuffType.ANIMATION:
                buff = new AnimationBuff(config);
                break;
            // MESH
            case mud.combat.buff.BuffType.MESH:
                buff = new MeshBuff(config);
                break;
            // THUNDERLINE
            case mud.combat.buff.BuffType.THUNDERLINE:
                buff = new ThunderLineBuff(config);
                break;
            // COMMON
            case mud.combat.buff.BuffType.COMMON:
                buff = new CommonBuff(config);
                break;
            // COT
            case mud.combat.buff.BuffType.COT:
                buff = new COTBuff(config);
                break;
            // DAMAGE
            case mud.combat.buff.BuffType.DAMAGE:
                buff = new DamageBuff(config);
                break;
            // DOT
            case mud.combat.buff.BuffType.DOT:
                buff = new DOTBuff(config);
                break;
            // HEAL
            case mud.combat.buff.BuffType.HEAL:
                buff = new HealBuff(config);
                break;
            // HOT
            case mud.combat.buff.BuffType.HOT:
                buff = new HOTBuff(config);
			break;
			// STUN
            case mud.combat.buff.BuffType.STUN:
                buff = new StunBuff(config);
                break;
			// FREEZE
            case mud.combat.buff.BuffType.FREEZE:
                buff = new FreezeBuff(config);
                break;
			// BEATOFF
            case mud.combat.buff.BuffType.BEATOFF:
                buff = new BeatOffBuff(config);
                break;
			// KNOCK
            case mud.combat.buff.BuffType.KNOCK:
                buff = new KnockBuff(config);
                break;
			// KNOCKDOWN
            case mud.combat.buff.BuffType.KNOCKDOWN:
                break;
			// SILENCE
            case mud.combat.buff.BuffType.SILENCE:
                buff = new SilenceBuff(config);
                break;
			// DISARM
            case mud.combat.buff.BuffType.DISARM:
                buff = new DisarmBuff(config);
                break;
			// ENSNARE
            case mud.combat.buff.BuffType.ENSNARE:
                buff = new EnsnareBuff(config);
                break;
			// ETHEREAL
            case mud.combat.buff.BuffType.ETHEREAL:
                buff = new EtherealBuff(config);
                break;
			// INVULNERABILITY
            case mud.combat.buff.BuffType.INVULNERABILITY:
                buff = new InvulnerabilityBuff(config);
                break;
			// PHYSICALIMMUNITY
            case mud.combat.buff.BuffType.PHYSICALIMMUNITY:
                buff = new PhysicalImmunityBuff(config);
                break;
			// MAGICIMMUNITY
            case mud.combat.buff.BuffType.MAGICIMMUNITY:
                buff = new MagicImmunityBuff(config);
                break;
			// TAUNT
            case mud.combat.buff.BuffType.TAUNT:
                buff = new TauntBuff(config);
                break;
			// BLIND
            case mud.combat.buff.BuffType.BLIND:
                buff = new BlindBuff(config);
                break;
			// ENCHANTMENT
            case mud.combat.buff.BuffType.ENCHANTMENT:
                buff = new EnchantmentBuff(config);
                break;
			// SUMMON
            case mud.combat.buff.BuffType.SUMMON:
                buff = new SummonBuff(config);
                break;
			// REINCARNATION
            case mud.combat.buff.BuffType.REINCARNATION:
                buff = new ReincarnationBuff(config);
                break;
			// PUNCTURE
            case mud.combat.buff.BuffType.PUNCTURE:
                buff = new PunctureBuff(config);
                break;
			// BLINK
            case mud.combat.buff.BuffType.BLINK:
                buff = new BlinkBuff(config);
                break;
			// IMPRISONMENT
            case mud.combat.buff.BuffType.IMPRISONMENT:
                buff = new ImprisonmentBuff(config);
                break;
			// STATEIMMUNITY
            case mud.combat.buff.BuffType.STATEIMMUNITY:
                buff = new StateImmunityBuff(config);
                break;
			// CULLINGBLADE
            case mud.combat.buff.BuffType.CULLINGBLADE:
                buff = new CullingBladeBuff(config);
                break;
			// ESSENCESHIFT
            case mud.combat.buff.BuffType.ESSENCESHIFT:
                buff = new EssenceShiftBuff(config);
                break;
			// APHOTICSHIELD
            case mud.combat.buff.BuffType.APHOTICSHIELD:
                buff = new AphoticShieldBuff(config);
                break;
			// COUNTERHELIX
            case mud.combat.buff.BuffType.COUNTERHELIX:
                buff = new CounterHelixBuff(config);
                break;
			// FATALBONDS
            case mud.combat.buff.BuffType.FATALBONDS:
                buff = new FatalBondsBuff(config);
                break;
			// NECROMASTERY
            case mud.combat.buff.BuffType.NECROMASTERY:
                buff = new NecromasteryBuff(config);
                break;
			// CAMERASHAKE
            case mud.combat.buff.BuffType.CAMERASHAKE:
                buff = new CameraShakeBuff(config);
                break;
			// LEVEL
            case mud.combat.buff.BuffType.LEVEL:
                buff = new LevelBuff(config);
                break;
			// Text
			case mud.combat.buff.BuffType.TEXT:
                buff = new TextBuff(config);
                break;
		}
		return buff;
	}

	/// <summary>
	/// Only COMMON auras are built.
	/// </summary>
	public static IAura Reflect(IAuraConfig config)
	{
		IAura aura = null;
		switch (config.auraType)
		{
			//INVALID
			case mud.combat.aura.AuraType.INVALID:
				break;
			//COMMON
			case mud.combat.aura.AuraType.COMMON:
				aura = new CommonAura(config);
				break;
		}
		return aura;
	}

	/// <summary>
	/// No type switch: every call creates a new Layout, and the config is passed on without a null
	/// check.
	/// </summary>
	public static ILayout Reflect(ILayoutConfig config)
	{
		return new Layout(config);
	}

	/// <summary>
	/// MISSILE, TRACEMISSILE and BEZIERMISSILE each get their own class; INVALID gives null.
	/// </summary>
	public static IMissile Reflect(IMissileConfig config)
	{
		IMissile missile = null;
		switch (config.missileType)
		{
			//INVALID
			case mud.combat.missile.MissileType.INVALID:
				break;
			//MISSILE
			case mud.combat.missile.MissileType.MISSILE:
				missile = new Missile(config);
				break;
			//TRACEMISSILE
			case mud.combat.missile.MissileType.TRACEMISSILE:
				missile = new TraceMissile(config);
				break;
			//BEZIERMISSILE
			case mud.combat.missile.MissileType.BEZIERMISSILE:
				missile = new BezierMissile(config);
				break;
		}
		return missile;
	}

	/// <summary>
	/// Eight projectile types map to their own classes; SMOOTHTRAIL is handled like the others even
	/// though its case has no label comment.
	/// </summary>
	public static IProjectile Reflect(IProjectileConfig config)
	{
		IProjectile projectile = null;
		switch (config.projectileType)
		{
			//INVALID
			case mud.combat.missile.ProjectileType.INVALID:
				break;
			//AUDIO
			case mud.combat.missile.ProjectileType.AUDIO:
				projectile = new AudioProjectile(config);
				break;
			//ANIMATION
			case mud.combat.missile.ProjectileType.ANIMATION:
				projectile = new AnimationProjectile(config);
				break;
			//MESH
			case mud.combat.missile.ProjectileType.MESH:
				projectile = new MeshProjectile(config);
				break;
			//PARTICLE
			case mud.combat.missile.ProjectileType.PARTICLE:
				projectile = new ParticleProjectile(config);
				break;
			//TRAIL
			case mud.combat.missile.ProjectileType.TRAIL:
				projectile = new TrailProjectile(config);
				break;
			//SMOKETRAIL
			case mud.combat.missile.ProjectileType.SMOKETRAIL:
				projectile = new SmokeTrailProjectile(config);
				break;
			//SMOKEPLUME
			case mud.combat.missile.ProjectileType.SMOKEPLUME:
				projectile = new SmokePlumeProjectile(config);
				break;
            case mud.combat.missile.ProjectileType.SMOOTHTRAIL:
                projectile = new SmoothTrailProjectile(config);
                break;

		}
		return projectile;
	}

	/// <summary>
	/// Copies data out of the config instead of keeping it. The config must be the class its
	/// shapeType names, CircleConfig or PolygonConfig, or the cast throws InvalidCastException.
	/// RegisterCollision in CombatManager reaches here with a CircleConfig holding the agent's
	/// radius.
	/// </summary>
	public static IShape Reflect(IShapeConfig config)
	{
		IShape shape = null;
		switch (config.shapeType)
		{
			case ShapeType.INVALID:
				break;
			case ShapeType.CIRCLE:
				{
					// 此处应该用模板偏特化实现
					CircleConfig cc = (CircleConfig)config;
					Circle circle = new Circle();
					circle.shapeType = ShapeType.CIRCLE;
					// Center and Position start at zero and only the radius comes from the config;
					// an agent of radius 0.5 gets a 0.5 circle at the origin.
					circle.center = Vector3.zero;
					circle.radius = cc.radius;
					circle.Position = Vector3.zero;
					shape = circle;
					break;
				}

			case ShapeType.RECTANGLE:
				{
					break;
				}

			case ShapeType.POLYGON:
				{
					// 此处应该用模板偏特化实现
					PolygonConfig pc = (PolygonConfig)config;
					Polygon polygon = new Polygon();
					polygon.shapeType = ShapeType.POLYGON;
					// The count comes from the config array length, so four config vertexes give a
					// four-element array, and an empty array gives a zero-count polygon.
					polygon.vertexCount = pc.vertexes.Length;
					polygon.vertexes = new Vector3[polygon.vertexCount];
					// Vector3 is a struct, so each element is copied by value and the polygon owns
					// its own array; later edits to pc.vertexes do not move this shape.
					for(var i = 0;i<polygon.vertexCount;i++)
					{
						polygon.vertexes[i]= pc.vertexes[i];
					}
					polygon.Position = Vector3.zero;
					shape = polygon;
					break;
				}
		}

		return shape;
	}

	/// <summary>
	/// Spawns an instance by prefab name through ResourceUtility; only a non-null instance is moved
	/// to the Units layer, and a null from Spawn is returned as is.
	/// </summary>
	public static Transform Reflect(string prefabname)
	{
		Transform instance = ResourceUtility.Spawn(prefabname);
		if (instance != null) {
			// LayerMask.NameToLayer returns -1 when the project defines no layer named Units.
			NGUITools.SetLayer(instance.gameObject , LayerMask.NameToLayer("Units"));
		}
		return instance;
	}

}
}
