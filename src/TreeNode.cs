using System;
using System.Collections;
using System.Collections.Generic;
using Extensions.Tuple;
using UnityEngine;

/// <summary>
/// Nodes enter a tree only through AddChild, which creates the child and sets its parent link.
/// </summary>
[Serializable]
public class TreeNode<T> : IEnumerable<TreeNode<T>>
{
    [SerializeField]
    protected T item;
    protected TreeNode<T> parent;
    protected List<TreeNode<T>> children;

    public TreeNode() : this(default(T)) { }
    public TreeNode(T item)
    {
        this.item = item;
        children = new List<TreeNode<T>>();
    }

    public T Item { get { return item; } set { item = value; } }
    public IList<T> Children
    {
        get
        {
            // Builds a new read-only list of child items on each call. Later child changes do not
            // show in it.
            return children.ConvertAll(node => node.Item).AsReadOnly();
        }
    }

    public IList<TreeNode<T>> ChildrenNodes
    {
        get
        {
            // Read-only view over the live children list, so later AddChild calls show up in it.
            return children.AsReadOnly();
        }
    }

    public bool IsLeaf { get { return children.Count == 0; } }
    public bool IsRoot { get { return parent == null; } }

    public int Level
    {
        get
        {
            // Walks parent links to the root on every call, so the cost grows with depth.
            return IsRoot ? 0 : ParentNode.Level + 1;
        }
    }

    public T Parent
    {
        get
        {
            // A root returns default(T), the same as a parent whose item is default(T). IsRoot
            // tells them apart.
            return parent == null ? default(T) : parent.Item;
        }
    }

    public TreeNode<T> ParentNode
    {
        get { return parent; }
    }

    public TreeNode<T> AddChild(T item)
    {
        TreeNode<T> node = new TreeNode<T>(item);
        node.parent = this;
        children.Add(node);
        return node;
    }

    public void RemoveChildren()
    {
        // The removed nodes keep their parent link to this node.
        children.Clear();
    }

    public override string ToString()
    {
        return String.Format("TreeNode<{0}>: {1}", typeof(T).Name, item.ToString());
    }

    /*
     * Converts this node and all of its descendants into a one-dimensional list, in depth-first order.
     */
    public IList<TreeNode<T>> ConvertToList()
    {
        // Pre-order depth-first walk. Example: root with children A and B, where A has child C,
        // yields root, A, C, B.
        IList<TreeNode<T>> treeList = new List<TreeNode<T>>();
        List<TreeNode<T>> treeVisited = new List<TreeNode<T>>();
        Stack<TreeNode<T>> treeStack = new Stack<TreeNode<T>>();

        treeStack.Push(this);
        while (treeStack.Count > 0)
        {
            TreeNode<T> node = treeStack.Pop();
            treeVisited.Add(node);
            treeList.Add(node);


            var currentNodeChildren = node.ChildrenNodes;
            // Pushing last-to-first makes the first child pop first, keeping insertion order.
            for (int i = currentNodeChildren.Count - 1; i >= 0; i--)
            {
                TreeNode<T> child = currentNodeChildren[i];
                // A visited node is not pushed again. Contains scans the whole visited list.
                if (!treeVisited.Contains(child))
                    treeStack.Push(child);
            }
        }

        return treeList;
    }

    /*
     * Converts nodes into a list that contains return indicators. See TreeNodeList class for information about return indicators.
     */
    public TreeNodeList<T> ConvertToListWithReturnNodes()
    {
        // Same walk, with null entries marked as returns after every leaf, one for each level up to
        // the parent of the next node. The example above yields root, A, C, null, null, B, null.
        TreeNodeList<T> treeList = new TreeNodeList<T>();
        List<TreeNode<T>> treeVisited = new List<TreeNode<T>>();
        Stack<TreeNode<T>> treeStack = new Stack<TreeNode<T>>();

        treeStack.Push(this);
        while (treeStack.Count > 0)
        {
            TreeNode<T> node = treeStack.Pop();
            treeVisited.Add(node);
            treeList.Add(node);

            var currentNodeChildren = node.ChildrenNodes;
            for (int i = currentNodeChildren.Count - 1; i >= 0; i--)
            {
                TreeNode<T> child = currentNodeChildren[i];
                if (!treeVisited.Contains(child))
                    treeStack.Push(child);
            }

            //Add a return node indicator for a leaf and for each level climbed from it to the next node's parent
            if (node.IsLeaf)
                for (int level = node.Level; level >= (treeStack.Count > 0 ? treeStack.Peek().Level : Level + 1); level--)
                    treeList.Add(null, true);
        }

        return treeList;
    }

    /*
     * Convert node to a list, then return an enumerator of a collection consisting of the list. 
     */
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public IEnumerator<TreeNode<T>> GetEnumerator()
    {
        // Each enumeration flattens the tree anew, so it walks a snapshot taken when enumeration
        // starts.
        return this.ConvertToList().GetEnumerator();
    }
}

/*
 * A serializable list for reasonable creation of trees via linear search with skip indicators. 
 * 
 * You can use this data structure for a "linear tree search," examples for which are found on page 105 of 
 * 
 * More Graphics Gems (Morgan Kaufmann),
 * which can be purchased at amazon for $156.
 * 
 * This list format does a simple job of describing a tree structure.
 * The original list, the nodeList, describes traversal amongst the nodes. This implementation uses concepts of
 * "descend" and "return," embodied as return indicators in the list. A "descend" traversal is the default, while a
 * "return" indicates that a hierarchal return has been reached in the tree. There should be as many return indicators
 * as nodes that do not have children in nonreturn lists, which are not implemented here. 
 * 
 * This list is obtained using the ConvertToListWithReturnNodes method in TreeNode. An example is given below.
 * 
 * First construct a tree using TreeNode objects and TreeNode.addChild. 
 *
 * This following structure is taken from the Fizzy specification:
 * 
 * events_container
 *  |- animation_events1
 *      |- an1_a1
 *  |- animation_events2
 *      |- sn animation_events2.1
 *           |- an2_a1
 *      |- an animation_events2.2
 *          |- an2_a2
 *      |- sn animation_events2.3
 *           |- an2_a1
 * 
 *      TreeNode<string> treeRoot = new TreeNode<string>("events_container");
 *      TreeNode<string> animation_events_1 = treeRoot.AddChild("animation_events1");
 *      TreeNode<string> an1_a1 = animation_events_1.AddChild("an1_a1");
 * 
 *      TreeNode<string> animation_events_2 = treeRoot.AddChild("animation_events2");
 *      TreeNode<string> sn animation_events_21 = animation_events_2.AddChild("animation_events2.1");
 *      TreeNode<string> an2_a1 = animation_events_21.AddChild("an2_a1");
 * 
 *      TreeNode<string> an animation_events_22 = animation_events_2.AddChild("animation_events2.2");
 *      TreeNode<string> an2_a2 = an animation_events_22.AddChild("an2_a2");
 * 
 *      TreeNode<string> sn animation_events_23 = animation_events_2.AddChild("animation_events2.3");
 *      TreeNode<string> an2_a3 = sn animation_events_23.AddChild("an2_a3");
 *
 * Then convert the tree into a linear tree search using TreeNodeList<T> treeList = ConvertToListWithReturnNodes().
 *
 * The corresponding list can be represented in Unity's inspector as
 * 
 * [ext_node] events_container: _a_
 *  ->
 * [    ext   animation_events1: _a_ ]
 *   ->
 * [       [leaf] an1_a1: a_]
 *   ->
 * [    ext   animation_events2: _a_ ]
 *   ->
 * [        [ext] animation_events2.1: _a_ ]
 *    ->
 * [          [leaf] an2_a1: a_ ]
 *    ->
 * !
 * [         [ext] animation_events2.2: _a_ ]
 *    ->
 * [          [leaf] an2_a2 : a_]
 *    ->
 * !
 * [         [ext] animation_events2.3: _a_ ]
 *    ->
 * [           [leaf] an2_a3: a_]
 * -> 
 * !
 *
 * Note that `!' indicate return nodes, not to be stored in nodeList. Tabs indicate the level in the tree.
 * 
 * 
 * ext indicates that the node is an "extension of the current involution." [leaf] indicates that the node is a leaf, or
 * simply does not have any children.
 * 
 * TreeNodeList facilitates convenient creation of Unity-serializable lists. 
 *
 * Warning! Using this structure with complicated situations can create trees that do not behave as intended. Please use
 * ConvertToListWithReturnNodes() rather than create this structure by hand.
 * 
 * Use ConvertToTree() in TreeNodeList to revert the linear tree search to a tree structure. 
 */

[Serializable]
public class TreeNodeList<T>
{
    [SerializeField]
    private List<TreeNode<T>> nodeList;
    [SerializeField]
    private List<int> returnNodeList;

    public TreeNodeList()
    {
        nodeList = new List<TreeNode<T>>();
        returnNodeList = new List<int>();
    }

    public int Count { get { return nodeList.Count; } }

    public IList<TreeNode<T>> NodeList
    {
        get { return nodeList.AsReadOnly(); }
    }

    /// <summary>
    /// Leaves returnNodeList untouched, so this index counts as a return only if it was marked
    /// before.
    /// </summary>
    internal void Add(TreeNode<T> item)
    {
        nodeList.Add(item);
    }

    /* 
     * Adds a node to nodeList and maintains return node list.
     */
    internal void Add(TreeNode<T> item, bool isReturnNode)
    {
        nodeList.Add(item);
        // Count - 1 is the index just written.
        SetReturnNode(nodeList.Count - 1, isReturnNode);
    }

    /* Warning: method backtracks whenever return node is detected. If the opening at an extension box, [ext n], is missing a 
     * corresponding closing ], then chaos will ensue as a return node will be backtracked in all likelihood too far.
     */
    public TreeNode<T> ConvertToTree()
    {
        // Builds fresh nodes from the stored items. Each non-return entry becomes a child of the
        // current node and then the current node. Each return index moves up one level. Example:
        // entries root, A, C, r, r, B with returns at 3 and 4 give root with A (holding C) and B.
        if (nodeList.Count > 0)
        {
            TreeNode<T> root = new TreeNode<T>(nodeList[0].Item);
            TreeNode<T> current = root;

            for (int i = 1; i < nodeList.Count; i++)
            {
                if (IsReturnNode(i))
                {
                    current = current.ParentNode;
                }
                else
                {
                    current = current.AddChild(nodeList[i].Item);
                }
            }

            return root;
        }

        // An empty list gives null.
        return null;
    }

    public bool IsReturnNode(int index)
    {
        return returnNodeList.Contains(index);
    }

    public void SetReturnNode(int index, bool isReturnNode)
    {
        // Each index is stored at most once.
        if (isReturnNode && !returnNodeList.Contains(index))
            returnNodeList.Add(index);
        else if (!isReturnNode && returnNodeList.Contains(index))
            returnNodeList.Remove(index);
    }
}
