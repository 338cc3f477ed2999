/*
 * Plays a configured particle effect on a combat agent after a delay, keeps it showing for a set
 * duration, then hides and destroys it. The constructor loads the effect object and its layout
 * through CombatReflection and hides the effect at once. Each Excute call runs one step of a state
 * machine. START stamps the delay deadline and UPDATE waits for it. The first TRIGGER places and
 * plays the effect and stamps the duration deadline, and the second hides it. END destroys the
 * object and returns true, and death, debuff, mission-complete and matching interrupt events jump
 * straight to END.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.layout;

namespace mud.combat.buff
{
    public class ParticleBuff : IEffectBuff
    {
        private BuffState buffState = BuffState.START;

        private float delay;
        private float duration;

        private ParticleSystem particleSystem;

        /// <summary>
        /// Interrupt kinds that end this buff, tested in OnInterrupt through
        /// CombatUtility.CheckInterruptType.
        /// </summary>
        private int interruptTypes;

        private Layout layout;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private Vector3 direction;
        private int level;

        /// <summary>
        /// triggered separates the first TRIGGER pass, which starts the effect, from the second,
        /// which stops it; timeout holds the realtimeSinceStartup deadline for the current UPDATE
        /// wait.
        /// </summary>
        private bool triggered;
        private float timeout;

        public ParticleBuff(IBuffConfig config)
        {
            ParticleBuffConfig particleBuffConfig = config as ParticleBuffConfig;

            buffType = BuffType.PARTICLE;
            buffState = BuffState.START;

            buffID = particleBuffConfig.buffID;
            delay = particleBuffConfig.delay;
            duration = particleBuffConfig.duration;

            transform = CombatReflection.Reflect(particleBuffConfig.buffname);
            gameObject = transform.gameObject;
            particleSystem = gameObject.particleSystem;

            interruptTypes = particleBuffConfig.interruptTypes;

            layout = CombatReflection.Reflect(particleBuffConfig.layout) as Layout;

            // Starts hidden so nothing shows during the delay; Play activates it again at the
            // trigger.
            Pause(true);

            owner = null;
            agent = null;
            position = Vector3.zero;
            direction = Vector3.zero;
            level = 0;

            triggered = false;
            timeout = 0.0f;
        }

        public override IAgent Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public override IAgent Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        public override Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Not an override, so only code holding a ParticleBuff can set it, and it must be set
        /// before the trigger, where AdjustBuffLayout reads it.
        /// </summary>
        public Vector3 Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public override int Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// Runs one step per call and returns true only from END, after the effect has been
        /// destroyed; every other state returns false.
        /// </summary>
        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return OnInvalid();
                case BuffState.START:
                    return OnStart();
                case BuffState.UPDATE:
                    return OnUpdate();
                case BuffState.TRIGGER:
                    return OnTrigger();
                case BuffState.END:
                    return OnEnd();
            }
            return false;
        }

        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.DEBUFF:
                    OnDebuff(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
            }
        }

        private void OnDead(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnDebuff(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent interruptEvent = e as InterruptEvent;

            // Ends the buff only when the event's interrupt type passes CheckInterruptType against
            // this buff's interruptTypes; other interrupts are ignored.
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)interruptEvent.interruptType) == true)
            {
                ChangeState(BuffState.END);
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void ChangeState(BuffState state)
        {
            buffState = state;
        }

        private bool OnInvalid()
        {
            return false;
        }

        private bool OnStart()
        {
            // The deadline uses real time, so Time.timeScale does not stretch it; for example,
            // delay 0.5 at time 12.0 gives a timeout of 12.5.
            timeout = delay + Time.realtimeSinceStartup;
            ChangeState(BuffState.UPDATE);
            triggered = false;

            return false;
        }

        private bool OnUpdate()
        {
            // The switch to TRIGGER takes effect on the next Excute call, so the effect starts one
            // tick after the deadline passes.
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);
            }

            return false;
        }

        private bool OnTrigger()
        {
            if (triggered == false)
            {
                // Placement comes before Play so the effect starts already set from the agent,
                // position, direction and layout.
                CombatUtility.AdjustBuffLayout(transform, agent, position, direction, layout);

                Play(true);
                // Goes back to UPDATE with a new deadline; when that passes, the next TRIGGER pass
                // takes the else branch.
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
                triggered = true;
            }
            else
            {
                Pause(true);
                ChangeState(BuffState.END);
            }

            return false;
        }

        private bool OnEnd()
        {
            Destory();

            return true;
        }

        /// <summary>
        /// Activates the object first, then stops and replays the particle system so it restarts
        /// from the beginning instead of resuming.
        /// </summary>
        public override void Play(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }

            if (particleSystem != null)
            {
                particleSystem.Stop();
                particleSystem.Play(withChildren);
            }
        }

        /// <summary>
        /// Clears live particles before deactivating, so a later Play shows no leftovers from an
        /// earlier run.
        /// </summary>
        public override void Pause(bool withChildren)
        {
            if (particleSystem != null)
            {
                particleSystem.Clear(withChildren);
            }

            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Called from END; hands the reflected transform to CombatUtility.Destory.
        /// </summary>
        public override void Destory()
        {
            CombatUtility.Destory(transform);
        }
    }
}
