/*
 * Tests a blink skill as a two-level state machine that runs on real time. Pressing "b" calls
 * PreBlink, which sets a target 15 units ahead and remembers the start point. Excute then runs
 * each frame. START arms a timeout; UPDATE waits for it; TRIGGER runs one Blink phase, which plays
 * a clip, arms the next timeout, moves back to UPDATE and advances the phase. The phases are
 * forward cast, a jump to the target, skill, backward cast, and a jump back. After the last phase
 * sets triggered, the next trigger moves to END, and a DEBUFF event moves to END at once.
 */
using UnityEngine;

namespace mud.combat.buff
{
    public class BlinkTest : MonoBehaviour
    {
        private BuffState buffState;

        private BlinkState blinkState;

        public float delay;
        public float forwardCast;
        public float forwardEnd;
        public float skill;
        public float backwardCast;
        public float backwardEnd;
        public string forwardCastClip;
        public string forwardEndClip;
        public string skillClip;
        public string backwardCastClip;
        public string backwardEndClip;
        public float backwardAngle;

        /// <summary>
        /// Set by the last phase; OnTrigger then ends the buff instead of running another phase.
        /// </summary>
        private bool triggered;
        /// <summary>
        /// An absolute time in realtimeSinceStartup, not a duration.
        /// </summary>
        private float timeout;
        private Vector3 position1;
        private Vector3 position2;
        private Vector3 direction;
        private Quaternion rotation;

        private void Start()
        {
            // INVALID makes Excute do nothing until "b" is pressed.
            buffState = BuffState.INVALID;
        }


        void Update()
        {
            if (Input.GetKeyDown("b"))
            {
                PreBlink();
            }
            // Excute returns true when idle or finished and false while a blink runs; the value is
            // ignored here.
            Excute();
        }

        /// <summary>
        /// Pressing "b" during a blink restarts it from START.
        /// </summary>
        public void PreBlink()
        {
            buffState = BuffState.START;
            blinkState = BlinkState.INVALID;
            triggered = false;
            timeout = 0.0f;
            // The target is 15 units ahead of the current position. position2 records the
            // start point to return to.
            position1 = transform.position + transform.forward * 15;
            position2 = transform.position;
        }

        public bool Excute()
        {
            switch (buffState)
            {
                case BuffState.INVALID:
                    return true;
                case BuffState.START:
                    return OnStart();
                case BuffState.UPDATE:
                    return OnUpdate();
                case BuffState.TRIGGER:
                    return OnTrigger();
                case BuffState.END:
                    return OnEnd();
                default:
                    return true;
            }


        }

        /// <summary>
        /// A DEBUFF ends the blink wherever it is; the object stays where the last phase left it.
        /// </summary>
        public void OnEvent(IEvent e)
        {
            if (e.eventType == EventType.DEBUFF)
            {
                ChangeState(BuffState.END);
            }
        }

        private void ChangeState(BuffState state)
        {
            buffState = state;
        }

        private bool OnStart()
        {
            // With a delay of 0.5 at real time 10, timeout is 10.5. If every phase time is 1, the
            // forward jump happens at about 11.5, the jump back at 14.5, and END is reached near
            // 15.5.
            timeout = delay + Time.realtimeSinceStartup;
            triggered = false;
            ChangeState(BuffState.UPDATE);
            ChangeBlinkState(BlinkState.FORWARDCAST);
            Debug.Log("Blink State : " + blinkState + " Time : " + Time.realtimeSinceStartup);
            return false;
        }

        private bool OnUpdate()
        {
            // Uses real time, so a changed time scale does not stretch the phases.
            if (timeout <= Time.realtimeSinceStartup)
            {
                ChangeState(BuffState.TRIGGER);
            }

            // While the backward cast runs, the object turns gradually toward the angled direction
            // set in BackwardCast.
            if (blinkState == BlinkState.BACKWARDEND && transform.rotation != rotation)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * GameDefine.hero_rotate_speed);
            }
            return false;
        }

        private bool OnTrigger()
        {
            if (!triggered)
            {
                return Blink();
            }
            else
            {
                ChangeState(BuffState.END);
                return false;
            }
        }

        private bool OnEnd()
        {
            return true;
        }

        private bool Blink()
        {
            switch (blinkState)
            {
                case BlinkState.INVALID:
                    return true;
                case BlinkState.FORWARDCAST:
                    return ForwardCast();
                case BlinkState.FORWARDEND:
                    return ForwardEnd();
                case BlinkState.SKILL:
                    return Skill();
                case BlinkState.BACKWARDCAST:
                    return BackwardCast();
                case BlinkState.BACKWARDEND:
                    return BackwardEnd();
                default:
                    return true;
            }
        }

        private void ChangeBlinkState(BlinkState state)
        {
            blinkState = state;
        }

        private bool ForwardCast()
        {
            direction = position1 - transform.position;
            // Flattened so the object turns only around the vertical axis.
            direction.y = 0;
            direction.Normalize();

            transform.rotation = Quaternion.LookRotation(direction);

            animation.CrossFade(forwardCastClip, 0.1f);
            timeout = forwardCast + Time.realtimeSinceStartup;
            ChangeState(BuffState.UPDATE);
            ChangeBlinkState(BlinkState.FORWARDEND);
            Debug.Log("Blink State : " + blinkState + " Time : " + Time.realtimeSinceStartup);
            return false;
        }

        private bool ForwardEnd()
        {

            transform.rotation = Quaternion.LookRotation(direction);

            animation.CrossFade(forwardEndClip, 0.1f);

            // The position jumps straight to the target; there is no movement in between.
            transform.position = position1;
            timeout = forwardEnd + Time.realtimeSinceStartup;
            ChangeState(BuffState.UPDATE);
            ChangeBlinkState(BlinkState.SKILL);
            Debug.Log("Blink State : " + blinkState + " Time : " + Time.realtimeSinceStartup);
            return false;
        }

        private bool Skill()
        {
            timeout = skill + Time.realtimeSinceStartup;
            ChangeState(BuffState.UPDATE);
            ChangeBlinkState(BlinkState.BACKWARDCAST);
            Debug.Log("Blink State : " + blinkState + " Time : " + Time.realtimeSinceStartup);
            return false;
        }

        private bool BackwardCast()
        {
            // Turns the current facing by backwardAngle degrees around Y; 180 faces straight back.
            direction = Quaternion.Euler(0, backwardAngle, 0) * transform.forward;
            animation.CrossFade(backwardCastClip, 0.1f);
            timeout = backwardCast + Time.realtimeSinceStartup;
            ChangeState(BuffState.UPDATE);
            ChangeBlinkState(BlinkState.BACKWARDEND);
            Debug.Log("Blink State : " + blinkState + " Time : " + Time.realtimeSinceStartup);
            return false;
        }

        private bool BackwardEnd()
        {
            direction = position2 - transform.position;
            direction.y = 0;
            direction.Normalize();

            transform.rotation = Quaternion.LookRotation(direction);

            animation.CrossFade(backwardEndClip, 0.1f);

            // Returns to the point recorded in PreBlink.
            transform.position = position2;
            timeout = backwardEnd + Time.realtimeSinceStartup;
            ChangeState(BuffState.UPDATE);
            Debug.Log("Blink State : " + blinkState + " Time : " + Time.realtimeSinceStartup);
            triggered = true;
            return false;
        }
    }
}
