/// <summary>
/// Builds behaviour-tree nodes and attaches each one to its parent as it is created. A tree is
/// therefore assembled top-down, with each returned node passed as the parent of the next. Every
/// creator constructs the node with its parent and applies any extra setting, such as the parallel
/// finish condition or the loop count. It then goes through one shared helper that adds the node to
/// the parent and sets its debug name.
/// </summary>
public class BevNodeFactory
{

    public static BevNode oCreateParallelNode(BevNode _o_Parent, E_ParallelFinishCondition _e_Condition, string _debugName)
    {
        BevNodeParallel o_newNode = new BevNodeParallel(_o_Parent);
        o_newNode.SetFinishCondition(_e_Condition);

        oCreateNodeCommon(o_newNode, _o_Parent, _debugName);
        return o_newNode;
    }

    public static BevNode oCreatePrioritySelectorNode(BevNode _o_Parent, string _debugName)
    {
        BevNodePrioritySelector o_newNode = new BevNodePrioritySelector(_o_Parent);
        oCreateNodeCommon(o_newNode, _o_Parent, _debugName);

        return o_newNode;
    }

    public static BevNode oCreateNonePrioritySelectorNode(BevNode _o_Parent, string _debugName)
    {
        BevNodeNonePrioritySelector o_newNode = new BevNodeNonePrioritySelector(_o_Parent);
        oCreateNodeCommon(o_newNode, _o_Parent, _debugName);

        return o_newNode;
    }


    public static BevNode oCreateSequenceNode(BevNode _o_Parent, string _debugName)
    {
        BevNodeSequence o_newNode = new BevNodeSequence(_o_Parent);
        oCreateNodeCommon(o_newNode, _o_Parent, _debugName);

        return o_newNode;
    }

    public static BevNode oCreateLoopNode(BevNode _o_Parent, string _debugName, int _i_LoopCount)
    {
        BevNodeLoop o_newNode = new BevNodeLoop(_o_Parent, null, _i_LoopCount);
        oCreateNodeCommon(o_newNode, _o_Parent, _debugName);

        return o_newNode;
    }



    public static BevNode oCreateTeminalNode<T>(BevNode _o_Parent, string _debugName) where T : BevNodeTerminal
    {
        // Terminal subclasses are built by reflection, so T needs a public constructor that takes
        // exactly one BevNode argument, as the Nod_ classes have. Without one, Activator throws at
        // runtime.
        BevNodeTerminal o_newNode = (BevNodeTerminal)System.Activator.CreateInstance(typeof(T), new object[] { _o_Parent });
        oCreateNodeCommon(o_newNode, _o_Parent, _debugName);

        return o_newNode;
    }

    static void oCreateNodeCommon(BevNode _o_Me, BevNode _o_Parent, string _debugName)
    {
        // A null parent leaves the node unattached, which is how a root node is made.
        if (_o_Parent != null)
        {
            _o_Parent.AddChildNode(_o_Me);
        }
        _o_Me.SetDebugName(_debugName);
    }
}
