/*
 * Shows a projected marker: Play sets the Projector material's _Color and orthographic size, then
 * activates this object; Stop hides it.
 */
using UnityEngine;

public class ProjectorController : MonoBehaviour {
	public Projector projector;
	public Color color;
	public float size;

	GameObject go;

	void Awake(){
		go = this.gameObject;
	}
		
	public void Play()
	{
		if (projector == null)
			return;

		projector.material.SetColor("_Color",color);
		projector.orthographicSize = size;
		go.SetActive (true);
	}

	public void Stop()
	{
		go.SetActive (false);
	}
}
