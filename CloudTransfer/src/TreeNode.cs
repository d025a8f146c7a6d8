using System.Collections.Generic;

/// <summary>
/// Node of a tree having a name, child nodes and an annotation.
/// </summary>
internal sealed class TreeNode
{
    /// <summary>
    /// Name of the node.
    /// </summary>
    private readonly string name;

    /// <summary>
    /// List of child nodes.
    /// </summary>
    private readonly List<TreeNode> leafs;

    /// <summary>
    /// Set only through SetAnnotation; it is unset until then.
    /// </summary>
    private KeyType annotation;

    /// <summary>
    /// A node built without a name has a null name.
    /// </summary>
    internal TreeNode()
        : this(null)
    {

    }

    internal TreeNode(string name)
    {
        this.name = name;
        this.leafs = new List<TreeNode>();
    }

    internal string GetName()
    {
        return this.name;
    }

    internal List<TreeNode> GetChildren()
    {
        // Returns the live list, so callers add and remove children directly on it.
        return this.leafs;
    }

    internal KeyType GetAnnotation()
    {
        return this.annotation;
    }

    internal void SetAnnotation(KeyType value)
    {
        this.annotation = value;
    }
}
