/// <summary>
/// Leaf that moves the transform directly through patrolPosList in a loop. It turns toward the
/// current point and moves at 10 units per second with the run animation. At each point it plays
/// idle for about one second before moving on. It returns Finish on every tick, so progress is kept
/// across calls in the index field and input.timedelta.
/// </summary>
public class Nod_Patrol : BevNodeTerminal
{
    public Nod_Patrol(BevNode _o_ParentNode) : base(_o_ParentNode, null) { index = 0; }

    int index;
    public override BevRunningStatus _DoExecute(BevInputData input, BevOutputData output)
    {
        // Skips rotation when exactly on the point, because LookRotation needs a non-zero
        // direction.
        if (input.patrolPosList[index] - input.trans.position != UnityEngine.Vector3.zero)
            input.trans.rotation = UnityEngine.Quaternion.Slerp(input.trans.rotation, UnityEngine.Quaternion.LookRotation(input.patrolPosList[index] - input.trans.position), mud.Time.deltaTime * 8f);
        // Being within 0.1 units counts as arrival, and timedelta then adds up frame time until it
        // reaches 1 second.
        if (UnityEngine.Mathf.Abs(UnityEngine.Vector3.Distance(input.patrolPosList[index], input.trans.position)) <= .1f)
        {
            if (!input.trans.animation.IsPlaying("idle"))
                input.trans.animation.CrossFade("idle", .1f);
            input.timedelta += mud.Time.deltaTime;
            if (input.timedelta >= 1f)
            {
                input.timedelta = 0;
                index++;
                if (index >= input.patrolPosList.Count)
                {
                    // Wraps to the first point, so with 3 points the index runs 0, 1, 2, 0.
                    index = 0;
                }
            }
        }
        else
        {
            UnityEngine.Vector3 dir = input.patrolPosList[index] - input.trans.position;
            dir.Normalize();
            input.trans.position += dir * mud.Time.deltaTime * 10f;
            if (!input.trans.animation.IsPlaying("run"))
                input.trans.animation.CrossFade("run", .1f);
        }
        return BevRunningStatus.k_BRS_Finish;
    }

}
