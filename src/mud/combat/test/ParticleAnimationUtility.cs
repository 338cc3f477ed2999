/*
 * Runs a timed effect sequence when P is pressed. The player crossfades to a clip, and after a
 * delay an audio, particle or animation effect on another object plays for a set duration. The
 * effect is then stopped and the player crossfades back to idle. Update advances a four-state
 * machine one step per frame until the sequence finishes. Timing uses real time, so the time scale
 * does not affect it.
 */
using UnityEngine;

namespace mud.combat.test
{
	public class ParticleAnimationUtility : MonoBehaviour
    {
		[System.Serializable]
		public enum State
		{
			START,
			UPDATE,
			TRIGGER,
			END,
		}
		[System.Serializable]
		public enum ParticleType
		{
			AUDIO,
			PARTICLE,
			ANIMATION,
			MESH,
		}
		public State state = State.START;
		public GameObject player;
		public string clipName;
		public float delay;
		public float duration;
		public ParticleType particleType;
		public GameObject particle;
		public string particleClipName;
		
		private float timeout = 0f;
		private bool triggered = false;
		private bool excute = false;

		void Awake()
		{
			state = State.START;
			timeout = 0f;
			triggered = false;
			excute = false;
		}

		void Update()
		{
			// A press while a sequence is running is ignored, so the sequence cannot restart
			// partway through.
			if(Input.GetKeyDown("p") && !excute)
			{
				excute = true;
			}
			if(excute)
			{
				 // Excute returns true only from OnEnd, so the flag clears after the whole
				 // sequence has run.
				 excute = !Excute();
			}
		}
		
		bool Excute()
		{
			switch(state)
			{
				case State.START:
					return OnStart();
				case State.UPDATE:
					return OnUpdate();
				case State.TRIGGER:
					return OnTrigger();
				case State.END:
					return OnEnd();
			}
			return true;
		}

		void ChangeState(State state)
		{
			this.state = state;
		}

		bool OnStart()
		{
			player.animation.CrossFade(clipName,0.1f);
			// Example: with a delay of 0.5 and a press at 10.0, timeout becomes 10.5, and the
			// effect plays on the first frame at or after that time.
			timeout = delay + Time.realtimeSinceStartup;
			triggered = false;
			ChangeState(State.UPDATE);
			return false;
		}

		bool OnUpdate()
		{
			if(timeout <= Time.realtimeSinceStartup)
			{
				ChangeState(State.TRIGGER);
			}
			return false;
		}

		bool OnTrigger()
		{
			// UPDATE serves both waits, and this flag tells whether the delay or the duration has
			// just elapsed.
			if(triggered == false)
			{
				triggered = true;
				timeout = duration + Time.realtimeSinceStartup;
				ChangeState(State.UPDATE);
				Play();
			}
			else
			{
				Pause();
				ChangeState(State.END);
			}
			return false;
		}

		bool OnEnd()
		{
			player.animation.CrossFade("idle",0.1f);
			ChangeState(State.START);
			return true;
		}

		void Play()
		{
			if(particle != null)
			{
				particle.SetActive(true);
			}
			switch(particleType)
			{
				case ParticleType.AUDIO:
					if(particle.audio != null)
					{
						particle.audio.Stop();
						particle.audio.Play();
					}
				break;
				case ParticleType.PARTICLE:
					if(particle.particleSystem != null)
					{
						particle.particleSystem.Stop();
						particle.particleSystem.Play(true);
					}
				break;
				case ParticleType.ANIMATION:
					if(particle.animation != null && !string.IsNullOrEmpty(particleClipName))
					{
						particle.animation.Stop();
						particle.animation.CrossFade(particleClipName);
					}
				break;
				case ParticleType.MESH:
				break;
			}
		}

		void Pause()
		{
			switch(particleType)
			{
				case ParticleType.AUDIO:
					if(particle.audio != null)
					{
						particle.audio.Pause();
					}
				break;
				case ParticleType.PARTICLE:
					if(particle.particleSystem != null)
					{
						// Clear removes the live particles, including those of child systems, so
						// the effect vanishes at once instead of fading out.
						particle.particleSystem.Clear(true);
					}
				break;
				case ParticleType.ANIMATION:
					if(particle.animation != null)
					{
						particle.animation.Stop();
					}
				break;
				case ParticleType.MESH:
				break;
			}
			if(particle != null)
			{
				particle.SetActive(false);
			}
		}
    }
}
