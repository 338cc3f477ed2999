/*
 * Rotates its transform about axis m_vRotationValue at speed degrees per unscaled second, so a
 * zero timeScale does not stop it.
 */
using UnityEngine;

public class UIRotation : MonoBehaviour 
{
    public float speed=0.0f;
	public Vector3 m_vRotationValue = new Vector3(0,360,0);
	public bool isenable=true;

	void Start () 
	{

	}
	
	void Update () 
	{
		if(!isenable) return;
		//可以控制自身加速减速
        this.transform.Rotate(m_vRotationValue, speed *Time.unscaledDeltaTime);
	}
}
