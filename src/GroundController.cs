/*
 * Shows a tinted, scaled indicator: Play puts the color on the projector mesh's _TintColor,
 * applies size as its local scale and activates this object; Stop hides it.
 */
using UnityEngine;

public class GroundController : MonoBehaviour {
	public GameObject projector;
	MeshRenderer mr;
	public Color color;
	public Vector3 size;

	GameObject go;

	void Awake(){
		go = this.gameObject;
		mr = projector.GetComponent<MeshRenderer> ();
	}

	public void Play()
	{
		if (projector == null)
			return;

		if (mr != null)
			mr.material.SetColor ("_TintColor", color);
		projector.transform.localScale = size;
		go.SetActive (true);
	}

	public void Stop()
	{
		go.SetActive (false);
	}
}
