// Stand-in for Pigeon Coop Toolkit's trail effects (PigeonCoopToolkit.Effects.Trails): each trail
// keeps whether it emits; there are no particles to clear or draw.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class TrailRenderer_Base : MonoBehaviour
	{
		public bool Emit;

		public void ClearSystem (bool emitState) { Emit = emitState; }
	}

	public class Trail : TrailRenderer_Base { }
	public class SmokeTrail : TrailRenderer_Base { }
	public class SmoothTrail : TrailRenderer_Base { }
	public class SmokePlume : TrailRenderer_Base { }
}
