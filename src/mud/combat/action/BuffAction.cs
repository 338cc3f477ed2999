/*
 * Creates the buffs in a buff action config and puts them on an agent. Execute picks the recipient
 * from the caster flag and sets per-type extras from Decay, FatalBondsChain and its direction
 * argument. It then adds each buff to the recipient's buff list. Decay and FatalBondsChain start
 * at 0 and null and must be set before Execute for the buffs to get them.
 */
namespace mud.combat.action
{
    using mud.combat;
    using mud.combat.agent;
    using mud.combat.buff;
    using System;
    using UnityEngine;

    [CLSCompliant(false)]
    public class BuffAction : IAction
    {
        private BuffActionConfig config;
        private float decay;
        private FatalBondsChainManager fatalBondsChainManager;
        private Vector3 direction;

        public BuffAction(IActionConfig config)
        {
            this.config = (BuffActionConfig) config;
            base.actionType = ActionType.BUFF;
            this.decay = 0f;
            this.fatalBondsChainManager = null;
        }

        public override bool Execute(int level, IAgent attacker, IAgent attackee, IAgent target, Vector3 position, Vector3 direction)
        {
            IAgent agent = !this.config.caster ? target : attacker;
            int length = this.config.buffs.Length;
            for (int i = 0; i < length; i++)
            {
                IBuff buff = CombatReflection.Reflect(this.config.buffs[i]);
                buff.Owner = attacker;
                buff.Agent = agent;
                // Only the listed types get extra settings; any other type gets just owner, agent,
                // position and level.
                switch (buff.buffType)
                {
                    case BuffType.DAMAGE:
                        ((DamageBuff) buff).Decay = this.decay;
                        break;

                    case BuffType.DOT:
                        ((DOTBuff) buff).Decay = this.decay;
                        break;

                    case BuffType.THUNDERLINE:
                        // A thunder line buff's Agent is reset to the attacker or the attackee,
                        // but the buff is still added to the list of the agent picked above.
                        buff.Agent = !this.config.caster ? attackee : attacker;
                        ((ThunderLineBuff) buff).Target = target;
                        break;

                    case BuffType.FATALBONDS:
                        ((FatalBondsBuff) buff).FatalBondsChain = this.fatalBondsChainManager;
                        break;

                    // These four cases read the direction argument of Execute, which shadows the
                    // field, so the Direction property does not reach them.
                    case BuffType.ANIMATION:
                        ((AnimationBuff) buff).Direction = direction;
                        break;

                    case BuffType.AUDIO:
                        ((AudioBuff) buff).Direction = direction;
                        break;

                    case BuffType.PARTICLE:
                        ((ParticleBuff) buff).Direction = direction;
                        break;

                    case BuffType.MESH:
                        ((MeshBuff) buff).Direction = direction;
                        break;
                }
                buff.Position = position;
                buff.Level = level;
                // With no recipient, such as a non-caster action whose target is null, the buff
                // goes on the attacker instead.
                if (agent != null)
                {
                    agent.Buffs.Buff(buff);
                }
                else
                {
                    attacker.Buffs.Buff(buff);
                }
            }
            return true;
        }

        public float Decay
        {
            get
            {
                return this.decay;
            }
            set
            {
                this.decay = value;
            }
        }

        public FatalBondsChainManager FatalBondsChain
        {
            get
            {
                return this.fatalBondsChainManager;
            }
            set
            {
                this.fatalBondsChainManager = value;
            }
        }

        public Vector3 Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
    }
}
