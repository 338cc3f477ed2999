using UnityEngine;

public class UIRenderQueue : MonoBehaviour {
	
	public ParticleSystem ps;
	
	public int queue;

	public UIPanel panel;
	
	// Use this for initialization
	void Start () {
		ps = this.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (ps != null) {

			if (panel != null)
			{
				// Draws the particles one step above the panel's first render queue so they appear
				// over its widgets.
				queue = panel.startingRenderQueue+1;
			}
			
			if (queue != ps.renderer.material.renderQueue) {
				
				ps.renderer.material.renderQueue = queue;
			}			
		}
		

	}
}
