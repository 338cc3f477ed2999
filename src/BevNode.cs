/*
 * Provides the common base for behaviour-tree nodes. Evaluate checks the optional precondition
 * first, and Transition and Tick forward straight to the virtual hooks that subclasses override;
 * by default those hooks accept, do nothing and finish. AddChildNode and the setters return the
 * node itself, so a tree can be built in one chained expression. SetActiveNode passes the active
 * node up to the root.
 */
using System.Collections.Generic;

/// <summary>
/// Base of every tree node: at most 16 children (16 is the "none" index of the selectors), an
/// optional precondition, and the Evaluate / Transition / Tick entry points that call the _Do hooks.
/// </summary>
public class BevNode
{
    protected List<BevNode> m_childNodeList = new List<BevNode>();
    protected BevNodePrecondition m_NodePrecondition;
    protected BevNode m_ParentNode;
    protected BevNode m_ActiveNode;
    protected BevNode m_LastActiveNode;
    protected string m_DebugName;

    public BevNode()
    {
    }

    public BevNode(BevNode _o_ParentNode, BevNodePrecondition _o_NodePrecondition = null)
    {
        m_ParentNode = _o_ParentNode;
        m_NodePrecondition = _o_NodePrecondition;
    }

    public bool Evaluate(BevInputData input)
    {
        // The && skips _DoEvaluate when the precondition fails; with no precondition, _DoEvaluate
        // alone decides.
        return (m_NodePrecondition == null || m_NodePrecondition.ExternalCondition(input)) && _DoEvaluate(input);
    }

    public void Transition(BevInputData input)
    {
        _DoTransition(input);
    }

    public BevRunningStatus Tick(BevInputData input, BevOutputData output)
    {
        return _DoTick(input, output);
    }

    public virtual bool _DoEvaluate(BevInputData input)
    {
        return true;
    }

    public virtual void _DoTransition(BevInputData input)
    {
    }

    public virtual BevRunningStatus _DoTick(BevInputData input, BevOutputData output)
    {
        return BevRunningStatus.k_BRS_Finish;
    }

    public BevNode AddChildNode(BevNode _o_ChildNode)
    {
        // A 17th child is dropped without notice, and the node is still returned so that chaining
        // continues.
        if (m_childNodeList.Count == 16)
            return this;
        m_childNodeList.Add(_o_ChildNode);
        _o_ChildNode.m_ParentNode = this;
        return this;
    }

    public BevNode SetNodePrecondition(BevNodePrecondition _o_NodePrecondition)
    {
        m_NodePrecondition = _o_NodePrecondition;
        return this;
    }

    public BevNode SetDebugName(string _debugName)
    {
        m_DebugName = _debugName;
        return this;
    }

    public void SetActiveNode(BevNode _o_Node)
    {
        m_LastActiveNode = m_ActiveNode;
        m_ActiveNode = _o_Node;
        // Every ancestor records the same node, so the root always holds the deepest active node;
        // m_LastActiveNode keeps the previous one.
        if (m_ParentNode != null)
            m_ParentNode.SetActiveNode(_o_Node);
    }

    protected bool _bCheckIndex(int _ui_Index)
    {
        // True only for 0 to Count-1; with 3 children, both -1 and 3 fail.
        return _ui_Index > -1 && _ui_Index < m_childNodeList.Count;
    }
}
