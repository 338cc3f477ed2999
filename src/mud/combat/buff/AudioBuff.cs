/*
 * A sound buff that activates a reflected object and plays its AudioSource for a set time,
 * following the same delay, duration and END timeline as the animation buff. Mute, volume and
 * pitch are static and shared by all audio buffs. AudioManager writes them, and each buff copies
 * them onto its source only when it plays or pauses. DEBUFF, MISSIONCOMPLETE and matching
 * interrupts end the buff. DEAD reaches OnDead, which does nothing, so the sound keeps its
 * timeline after a death.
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
    public class AudioBuff : IEffectBuff
    {
        private static bool mute;
        /// <summary>
        /// Setting these only stores the value; a source already playing keeps its old settings
        /// until its buff next calls Play or Pause.
        /// </summary>
        public static bool Mute {
            get { return mute; }
            set { mute = value; }
        }

        private static float volume;
        public static float Volume {
            get { return volume; }
            set { volume = value; }
        }

        private static float pitch;
        public static float Pitch {
            get { return pitch; }
            set { pitch = value; }
        }

        private BuffState buffState;

        private float delay;
        private float duration;

        private AudioSource audioSource;
        private string clipname;
        private int interruptTypes;

        private Layout layout;

        private IAgent owner;
        public override IAgent Owner {
            get { return owner; }
            set { owner = value; }
        }

        private IAgent agent;
        public override IAgent Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        private Vector3 position;
        public override Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        private Vector3 direction;
        public Vector3 Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        private int level;
        public override int Level
        {
            get { return level; }
            set { level = value; }
        }

        private bool triggered;

        private float timeout;

        public AudioBuff(IBuffConfig config)
        {
            AudioBuffConfig audioBuffConfig = (AudioBuffConfig)config;

            this.buffType = BuffType.AUDIO;
            this.buffState = BuffState.START;

            this.buffID = audioBuffConfig.buffID;
            this.delay = audioBuffConfig.delay;
            this.duration = audioBuffConfig.duration;

            this.transform = CombatReflection.Reflect(audioBuffConfig.buffname);
            this.gameObject = this.transform.gameObject;
            // Unity's audio shortcut gives the AudioSource on the buff's object, or null if there
            // is none, which Play and Pause check for.
            this.audioSource = gameObject.audio;
            this.clipname = audioBuffConfig.clipname;
            this.interruptTypes = audioBuffConfig.interruptTypes;

            this.layout = (Layout)CombatReflection.Reflect(audioBuffConfig.layout);

            // Pausing at once deactivates the object and keeps the source silent through the
            // delay.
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
                    if (timeout <= Time.realtimeSinceStartup)
                    {
                        ChangeState(BuffState.TRIGGER);
                    }
                    return false;
                case BuffState.TRIGGER:
                    OnTrigger();
                    return false;
                // Destroys the object through CombatUtility and returns true to report the buff as
                // finished.
                case BuffState.END:
                    Destory();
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

            // Both switches see every event, but with one type per event at most one handler runs.
            // CORPSE and USESKILL are accepted and ignored.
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

        /// <summary>
        /// Left empty, so a DEAD event does not change the state.
        /// </summary>
        private void OnDead(IEvent e)
        {
        }

        private void OnDebuff(IEvent e)
        {
            ChangeState(BuffState.END);
        }

        private void OnInterrupt(IEvent e)
        {
            InterruptEvent ie = (InterruptEvent)e;
            // interruptTypes is a mask of interrupt kinds; CombatUtility decides whether this one
            // ends the buff.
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
            // On the first pass the object is placed with the layout, the sound starts and the
            // duration wait is armed; on the second pass the sound is paused, the object hidden
            // and the state moved to END.
            if (!triggered)
            {
                CombatUtility.AdjustBuffLayout(transform, this.agent, position, direction, layout);
                Play(true);
                timeout = duration + Time.realtimeSinceStartup;
                ChangeState(BuffState.UPDATE);
                triggered = true;
            }
            else
            {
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
            if (audioSource != null)
            {
                // Stopping before Play restarts the clip from its beginning, and the current
                // shared settings are copied on just before it starts.
                audioSource.Stop();
                audioSource.mute = mute;
                audioSource.volume = volume;
                audioSource.pitch = pitch;
                audioSource.Play();
            }
        }

        public override void Pause(bool withChildren)
        {
            if (audioSource != null)
            {
                audioSource.mute = mute;
                audioSource.volume = volume;
                audioSource.pitch = pitch;
                // Pause keeps the playback position, and the object is then deactivated.
                audioSource.Pause();
            }
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        public override void Destory()
        {
            CombatUtility.Destory(this.transform);
        }
    }
}
