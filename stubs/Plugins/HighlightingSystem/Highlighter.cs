// Stand-in for the HighlightingSystem plugin's Highlighter (outline glow on a model): it keeps
// whether and in which colour the constant highlight is on; nothing is drawn.
using UnityEngine;

namespace HighlightingSystem
{
	public class Highlighter : MonoBehaviour
	{
		public bool constantly;
		public Color constantColor;

		public void ConstantOn (Color color) { constantColor = color; constantly = true; }

		public void ConstantOff () { constantly = false; }
	}
}
