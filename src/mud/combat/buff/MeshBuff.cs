/*
 * Shows a spawned object for a set time at a place worked out from a layout, then destroys it, as
 * a state machine stepped by repeated Excute calls. The constructor loads the object and hides it.
 * START sets a deadline delay seconds ahead and UPDATE waits for it. The first TRIGGER places and
 * shows the object and sets a second deadline duration seconds ahead, and the second TRIGGER hides
 * it and moves to END, which destroys it. OnEvent can jump to END from any state, skipping any
 * wait still left.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.layout;

namespace mud.combat.buff
{
    /// <summary>
    /// Timed mesh effect: after the delay it shows the spawned object at the layout's place for
    /// the duration, then destroys it. Modelled on ParticleBuff, showing by activation as
    /// MeshProjectile does.
    /// </summary>
    public class MeshBuff : IEffectBuff
    {
        /// <summary>
        /// A state change only records the next state; its work runs on the following Excute call,
        /// so every step costs one call.
        /// </summary>
        private BuffState buffState = BuffState.START;

        private float delay;
        private float duration;

        private int interruptTypes;

        private Layout layout;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private Vector3 direction;
        private int level;

        /// <summary>
        /// Lets TRIGGER tell its first entry, which shows the object, from its second, which hides
        /// it and finishes.
        /// </summary>
        private bool triggered;
        /// <summary>
        /// Absolute deadline on the realtimeSinceStartup clock, reused for both the delay and the
        /// display time.
        /// </summary>
        private float timeout;

        /// <summary>
        /// config must be a MeshBuffConfig; for any other type the as cast gives null and the next
        /// field read throws.
        /// </summary>
        public MeshBuff(IBuffConfig config)
        {
            MeshBuffConfig meshBuffConfig = config as MeshBuffConfig;

            buffType = BuffType.MESH;
            buffState = BuffState.START;

            buffID = meshBuffConfig.buffID;
            delay = meshBuffConfig.delay;
            duration = meshBuffConfig.duration;

            transform = CombatReflection.Reflect(meshBuffConfig.buffname);
            gameObject = transform.gameObject;

            interruptTypes = meshBuffConfig.interruptTypes;

            layout = CombatReflection.Reflect(meshBuffConfig.layout) as Layout;

            // Keeps the reflected object inactive until OnTrigger shows it, so nothing is visible
            // during the delay.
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
        /// Returns true only from END, after destroying the object; every other state, INVALID
        /// included, returns false.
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

        /// <summary>
        /// DEAD, DEBUFF and MISSIONCOMPLETE always end the buff, INTERRUPT ends it only when
        /// CheckInterruptType accepts the event's type against interruptTypes, and other event
        /// types are ignored.
        /// </summary>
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
            // realtimeSinceStartup ignores Time.timeScale, so slowing game time does not stretch
            // the delay. Example: delay 0.5 at time 10.0 sets the deadline to 10.5.
            timeout = delay + Time.realtimeSinceStartup;
            ChangeState(BuffState.UPDATE);
            triggered = false;

            return false;
        }

        private bool OnUpdate()
        {
            // Because the test is <=, a zero delay still spends one call in UPDATE before TRIGGER.
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);
            }

            return false;
        }

        private bool OnTrigger()
        {
            // First entry places the object, shows it and starts the display timer. Example:
            // reached at 10.5 with duration 2, it stays shown until 12.5.
            if (triggered == false)
            {
                // Layout runs before Play, so the object is already placed when it becomes active;
                // agent, position and direction must be set by now.
                CombatUtility.AdjustBuffLayout(transform, agent, position, direction, layout);

                Play(true);
                timeout = duration + Time.realtimeSinceStartup;
                // UPDATE's deadline check is reused, and when the display deadline passes TRIGGER
                // runs again with triggered set.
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
        /// SetActive also hides or shows the whole child hierarchy, so withChildren makes no
        /// difference here.
        /// </summary>
        public override void Play(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }
        }

        public override void Pause(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        public override void Destory()
        {
            CombatUtility.Destory(transform);
        }
    }
}
