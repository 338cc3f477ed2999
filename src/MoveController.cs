/*
 * Moves an object to an x/z point on the ground plane, turns it to face the direction moved, and
 * draws that facing as a gizmo line.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
    public int id;

    public void Move(float x, float z)
    {
        var pos = new Vector3(x, 0, z);
        var diff = pos - transform.position;
        diff.y = 0;
        diff.Normalize();
        if (diff != Vector3.zero) transform.rotation = Quaternion.LookRotation(diff);
        transform.position = pos;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * 2f);
    }
}
