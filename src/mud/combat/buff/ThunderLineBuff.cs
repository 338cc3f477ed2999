/*
 * Shows a lightning line between two anchors, one placed against the buff's agent and one against
 * its target, for a configured duration after a delay. The constructor spawns the effect named in
 * the config, takes its ThunderLineController, gives it two fresh Dummy anchors and the line
 * settings, and hides it with Pause. The polled Excute then runs START, UPDATE and TRIGGER like
 * the other buffs. The first TRIGGER lays out the anchors and plays the line, the second hides it,
 * and END destroys the anchors and the effect.
 */
using mud;
using mud.combat;
using mud.combat.agent;
using mud.utility;
using mud.combat.layout;


using UnityEngine;

namespace mud.combat.buff
{
    public class ThunderLineBuff : IEffectBuff
    {
        private BuffState buffState = BuffState.START;

        // config
        private float delay;
        private float duration;
        /// <summary>
        /// Component on the spawned effect that draws the line between its a and b transforms; if
        /// it is null, the buff goes into INVALID.
        /// </summary>
        private ThunderLineController thunderLineController;
        private int interruptTypes;
        private Layout layoutA;
        private Layout layoutB;

        // variable
        private IAgent owner = null;
        private IAgent agent = null;
        /// <summary>
        /// Second end of the line; it is set only through the Target property, and the constructor
        /// leaves it null.
        /// </summary>
        private IAgent target = null;
        private Vector3 position = Vector3.zero;
        private int level = 0;        
        private bool triggered = false;
        private float timeout = 0f;

        public ThunderLineBuff(IBuffConfig config)
        {
            ThunderLineBuffConfig tlbc = config as ThunderLineBuffConfig;

            this.buffType = BuffType.THUNDERLINE;
            this.buffState = BuffState.START;
            this.buffID = tlbc.buffID;
            this.delay = tlbc.delay;
            this.duration = tlbc.duration;
            this.interruptTypes = tlbc.interruptTypes;

            this.layoutA = CombatReflection.Reflect(tlbc.layoutA) as Layout;
            this.layoutB = CombatReflection.Reflect(tlbc.layoutB) as Layout;

            // The spawned effect goes into the inherited transform and gameObject, which Play,
            // Pause and Destory work on.
            this.transform = CombatReflection.Reflect(tlbc.buffname);
            this.gameObject = this.transform.gameObject;            
            this.thunderLineController = this.gameObject.GetComponent<ThunderLineController>();

            if (this.thunderLineController == null)
            {
                // Without the controller nothing else is set up and no anchors are created; Excute
                // then returns false on every call.
                this.buffState = BuffState.INVALID;
                return;
            }

            this.thunderLineController.a = CombatReflection.Reflect("Dummy");
            this.thunderLineController.b = CombatReflection.Reflect("Dummy");
            this.thunderLineController.frequency = tlbc.frequency;
            this.thunderLineController.amplitude = tlbc.amplitude;
            this.thunderLineController.strike = tlbc.strike;
            this.thunderLineController.section = tlbc.section;
            this.thunderLineController.thickness = tlbc.thickness;
            this.thunderLineController.color = tlbc.color;
            this.thunderLineController.lightIntensity = tlbc.lightIntensity;

            // Hidden right away, so the line cannot be seen during the delay.
            this.Pause(true);

            // variable
            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.level = 0;
            this.target = null;
            this.triggered = false;
            this.timeout = 0;
        }

        public override IAgent Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        public override IAgent Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
            }
        }

        public IAgent Target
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

        /// <summary>
        /// Returns true only from END, after the anchors and effect are destroyed; START measures
        /// the delay in unscaled real time.
        /// </summary>
        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return false;
                case BuffState.START:
                    {
                        timeout = delay + Time.realtimeSinceStartup;
                        ChangeState(BuffState.UPDATE);
                        triggered = false;
                    }
                    return false;
                case BuffState.UPDATE:
                    {
                        if (timeout <= Time.realtimeSinceStartup)
                        {
                            ChangeState(BuffState.TRIGGER);
                        }
                    }
                    return false;
                case BuffState.TRIGGER:
                    OnTrigger();
                    return false;
                case BuffState.END:
                    Destory();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Any listed event jumps to END. If the line is showing it is not paused first, but
        /// Destory removes it along with its anchors.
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

        // For OnEvent
        #region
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
            InterruptEvent ie = e as InterruptEvent;

            if (CombatUtility.CheckInterruptType(interruptTypes, (int)ie.interruptType))
            {
                ChangeState(BuffState.END);
            }
        }

        private void OnMissionComplete(IEvent e)
        {
            ChangeState(BuffState.END);
        }
        #endregion

        // For state machine
        #region
        private void ChangeState(BuffState state)
        {
            buffState = state;
        }

        private void OnTrigger()
        {
            if (!triggered)
            {
                // The anchors are laid out once, when the line appears: anchor a by layoutA
                // against agent and anchor b by layoutB against target, both from the buff's
                // position with zero offset.
                CombatUtility.AdjustBuffLayout(this.thunderLineController.a, agent, position, Vector3.zero, layoutA);
                CombatUtility.AdjustBuffLayout(this.thunderLineController.b, target, position, Vector3.zero, layoutB);

                this.Play(true);

                // The duration reuses UPDATE; when it runs out, TRIGGER runs a second time and
                // takes the else branch. With a delay of 0.5 and a duration of 2, the line shows
                // from about 0.5 s to 2.5 s after START.
                timeout = duration + Time.realtimeSinceStartup;;
                ChangeState(BuffState.UPDATE);
                triggered = true;
            }
            else
            {
                this.Pause(true);

                ChangeState(BuffState.END);
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// The object is activated before the controller starts playing; Pause does the reverse,
        /// stopping the controller before deactivating the object.
        /// </summary>
        override public void Play(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }

            if (thunderLineController != null)
            {
                thunderLineController.Play();
            }
        }

        override public void Pause(bool withChildren)
        {
            if (thunderLineController != null)
            {
                thunderLineController.Stop();
            }

            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Anchors are destroyed only when a controller exists, because only then were they
        /// created; the effect transform is always destroyed.
        /// </summary>
        override public void Destory()
        {
            if (thunderLineController != null)
            {
                CombatUtility.Destory(thunderLineController.a);
                CombatUtility.Destory(thunderLineController.b);
            }

            CombatUtility.Destory(transform);
        }
        #endregion
    }
}
