/*
 * A visual buff that shows a reflected object and plays one animation clip on it for a set time.
 * Excute starts in START and waits out delay in UPDATE. The first TRIGGER places and plays the
 * object and arms a second wait of duration; the next TRIGGER hides the object and moves to END,
 * where the object is destroyed and true is returned. DEAD, MISSIONCOMPLETE, DEBUFF and matching
 * interrupt events jump straight to END. With delay 0.2 and duration 1.5, the clip shows from
 * about 0.2 s to 1.7 s after the first Excute.
 */
using UnityEngine;
using mud.combat.agent;
using mud.combat.effect;
using mud.combat.effect.config;
using mud.combat.layout;
using mud.combat.missile;
using mud.combat.missile.config;
using mud.combat.trigger;
using mud.combat.utility;
using mud.utility;

namespace mud.combat.buff
{
    public class AnimationBuff : IEffectBuff
    {
        private BuffState buffState;

        private float delay;
        private float duration;

        private Animation animation;
        private string clipname;
        private int interruptTypes;

        private Layout layout;

        private IAgent owner;
        public override IAgent Owner {
            get { return owner; }
            set { owner = value; }
        }

        private IAgent agent;
        public override IAgent Agent {
            get { return agent; }
            set { agent = value; }
        }

        private Vector3 position;
        public override Vector3 Position {
            get { return position; }
            set { position = value; }
        }

        private Vector3 direction;
        public Vector3 Direction {
            get { return direction; }
            set { direction = value; }
        }

        private int level;
        public override int Level {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// triggered tells the two TRIGGER passes apart: false means show the object, true means
        /// hide it and finish.
        /// </summary>
        private bool triggered;

        /// <summary>
        /// The realtimeSinceStartup deadline of the current wait.
        /// </summary>
        private float timeout;

        public AnimationBuff(IBuffConfig config)
        {
            AnimationBuffConfig animationBuffConfig = (AnimationBuffConfig)config;

            this.buffType = BuffType.ANIMATION;
            this.buffState = BuffState.START;

            this.buffID = animationBuffConfig.buffID;
            this.delay = animationBuffConfig.delay;
            this.duration = animationBuffConfig.duration;

            // The buff's object comes from CombatReflection by name, and gameObject and its
            // Animation are cached from it, so the constructor expects a non-null transform.
            this.transform = CombatReflection.Reflect(animationBuffConfig.buffname);
            this.gameObject = this.transform.gameObject;
            this.animation = gameObject.animation;
            this.clipname = animationBuffConfig.clipname;
            this.interruptTypes = animationBuffConfig.interruptTypes;

            this.layout = (Layout)CombatReflection.Reflect(animationBuffConfig.layout);

            // The object is hidden right away, so nothing shows during the delay.
            this.Pause(true);

            this.owner = null;
            this.agent = null;
            this.position = Vector3.zero;
            this.direction = Vector3.zero;
            this.level = 0;

            this.triggered = false;

            this.timeout = 0.0f;
        }

        public override bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return false;
                case BuffState.START:
                    // The delay is counted from the first Excute, not from construction.
                    timeout = delay + Time.realtimeSinceStartup;
                    ChangeState(BuffState.UPDATE);
                    triggered = false;
                    return false;
                case BuffState.UPDATE:
                    // UPDATE only waits; the first and second waits differ only in what TRIGGER
                    // does with triggered.
                    if (timeout <= Time.realtimeSinceStartup)
                    {
                        ChangeState(BuffState.TRIGGER);
                    }
                    return false;
                case BuffState.TRIGGER:
                    OnTrigger();
                    return false;
                case BuffState.END:
                    Destory();
                    // Returning true reports the buff as finished to its caller.
                    return true;
                default:
                    return false;
            }
        }

        public override void OnEvent(IEvent e)
        {
            switch (e.eventType)
            {
                case EventType.DEAD:
                    OnDead(e);
                    break;
                case EventType.CORPSE:
                    break;
                case EventType.USESKILL:
                    break;
                case EventType.MISSIONCOMPLETE:
                    OnMissionComplete(e);
                    break;
                default:
                    break;
            }

            // Every event goes through both switches, but since an event has one type, at most one
            // handler fires. CORPSE and USESKILL are accepted and ignored.
            switch (e.eventType)
            {
                case EventType.DEBUFF:
                    OnDebuff(e);
                    break;
                case EventType.INTERRUPT:
                    OnInterrupt(e);
                    break;
                default:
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
            InterruptEvent ie = (InterruptEvent)e;
            if (CombatUtility.CheckInterruptType(interruptTypes, (int)ie.interruptType))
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

        private void OnTrigger()
        {
            if (!triggered)
            {
                // Places the object from the agent, position, direction and layout before it is
                // shown.
                CombatUtility.AdjustBuffLayout(transform, this.agent, position, direction, layout);
                Play(true);
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
                triggered = true;
            }
            else
            {
                // Reaching END through an event skips this Pause and goes straight to Destory.
                Pause(true);
                ChangeState(BuffState.END);
            }
        }

        public override void Play(bool withChildren)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }
            // Without a clip name, Play still activates the object.
            if (animation != null && !string.IsNullOrEmpty(clipname))
            {
                // Stopping first clears any clip still running, so CrossFade starts clipname from
                // a stopped state.
                animation.Stop();
                animation.CrossFade(clipname);
            }
        }

        public override void Pause(bool withChildren)
        {
            if (animation != null)
            {
                animation.Stop();
            }
            if (gameObject != null)
            {
                // The object is deactivated after the animation stops, so it stays hidden while
                // idle.
                gameObject.SetActive(false);
            }
        }

        public override void Destory()
        {
            CombatUtility.Destory(this.transform);
        }
    }
}
