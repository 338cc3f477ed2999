/*
 * Moves a combat agent's transform up and back down along a fixed curve after a delay, like a
 * short launch into the air. START captures the agent's transform, and UPDATE waits for the delay
 * and then records the start time. Each TRIGGER tick after that calls Puncture, which samples a
 * static curve at the elapsed fraction of 0.6 seconds and writes the resulting position. Once the
 * time is used up it returns the offset to 0 and goes to END, which returns true.
 */
using UnityEngine;
using mud.combat.agent;
using mud.utility;

namespace mud.combat.buff
{
    public class PunctureBuff : IBuff
    {
        private BuffState buffState = BuffState.START;

        private float delay;

        private int interruptTypes;

        private float timeout;

        private float initial;
        private float accumulative;
        private Transform transform;
        private float height;
        private float y;

        private IAgent owner;
        private IAgent agent;
        private Vector3 position;
        private int level;

        public PunctureBuff(IBuffConfig config)
        {
            PunctureBuffConfig punctureBuffConfig = config as PunctureBuffConfig;

            buffType = BuffType.PUNCTURE;
            buffState = BuffState.START;

            buffID = punctureBuffConfig.buffID;
            delay = punctureBuffConfig.delay;

            interruptTypes = punctureBuffConfig.interruptTypes;

            timeout = 0.0f;

            initial = 0.0f;
            accumulative = 0.0f;
            transform = null;
            height = 0.0f;
            y = 0.0f;

            owner = null;
            agent = null;
            position = Vector3.zero;
            level = 0;
        }

        /// <summary>
        /// Shared by all instances. The normalized curve climbs from 0 at t=0 to 0.7 at t=0.2,
        /// peaks at 1.0 at t=0.5, and falls back through 0.7 at t=0.8 to 0 at t=1.
        /// </summary>
        private static AnimationCurve animationCurve = new AnimationCurve(
            new Keyframe[]{
                new Keyframe(0.0f, 0.0f,  4.5f, 4.5f),
                new Keyframe(0.2f, 0.7f,  2.0f, 2.0f),
                new Keyframe(0.5f, 1.0f,  0.0f, 0.0f),
                new Keyframe(0.8f, 0.7f, -2.0f, -2.0f),
                new Keyframe(1.0f, 0.0f, -4.5f, -4.5f)});

        /// <summary>
        /// Length in seconds of the rise and fall; dividing elapsed time by it maps the motion onto
        /// the curve's 0 to 1 range.
        /// </summary>
        private static float duration = 0.6f;

        /// <summary>
        /// Multiplies the curve value, so the peak offset is 1.0 × 6.0 = 6.0.
        /// </summary>
        private static float scale = 6.0f;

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

        public override int Level
        {
            get { return level; }
            set { level = value; }
        }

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
            return true;
        }

        /// <summary>
        /// Ignores every event, so death, interrupts or mission completion do not cut the motion
        /// short; only the timed curve ends it.
        /// </summary>
        public override void OnEvent(IEvent e)
        {

        }

        private void ChangeState(BuffState state)
        {
            buffState = state;
        }

        private bool OnInvalid()
        {
            return true;
        }

        private bool OnStart()
        {
            timeout = delay + Time.realtimeSinceStartup;

            initial = 0.0f;
            accumulative = 0.0f;

            // Reads the agent here, so Agent must be set before the first Excute call.
            transform = agent.transform;
            height = agent.Height;
            height = 2.0f;
            y = 0.0f;

            ChangeState(BuffState.UPDATE);

            return false;
        }

        private bool OnUpdate()
        {
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);

                // Records the real time the motion starts; Puncture measures elapsed time from
                // this point.
                initial = Time.realtimeSinceStartup;
                accumulative = 0.0f;
            }

            return false;
        }

        private bool OnTrigger()
        {
            // accumulative is set by the previous Puncture call, so the tick after elapsed time
            // reaches 0.6 s puts the offset back to 0 and ends.
            if (accumulative >= duration)
            {
                y = 0.0f;
                transform.position = RaycastUtility.RaycastPosition(transform.position, height, y);

                ChangeState(BuffState.END);

                return false;
            }

            Puncture();

            return false;
        }

        private bool Puncture()
        {
            // For example, 0.12 s elapsed gives t = 0.2, a curve value of 0.7 and y = 4.2, while
            // 0.3 s gives t = 0.5 and y = 6.0.
            accumulative = Time.realtimeSinceStartup - initial;
            y = animationCurve.Evaluate(accumulative/duration);
            y *= scale;

            // Each tick works from the current position, passing it with height and the y offset
            // to RaycastUtility.RaycastPosition and storing the result.
            transform.position = RaycastUtility.RaycastPosition(transform.position, height, y);

            return false;
        }

        private bool OnEnd()
        {
            return true;
        }
    }
}
