using System;
using System.Collections.Generic;
using System.Linq.Expressions;

/// <summary>
/// This expression visitor rewrites property paths on a parameter into references to the path nodes.
/// </summary>
internal sealed class PropertyPathRewriter : ExpressionRewriter
{
    /// <summary>
    /// Primary source node that is being rewritten
    /// </summary>
    private readonly PathNode source;

    /// <summary>
    /// Source node as a context, if it is one.
    /// </summary>
    private readonly PathContext subgraphExpression;

    /// <summary>
    /// The parameter whose property paths are rewritten
    /// </summary>
    private readonly ParameterExpression parameter;

    /// <summary>
    /// Set of the subexpressions encountered by the visitor.
    /// </summary>
    private readonly HashSet<PathNode> subExpressions = new HashSet<PathNode>(EqualityComparer<PathNode>.Default);

    /// <summary>
    /// Initializes a new instance of the PropertyPathRewriter class.
    /// </summary>
    /// <param name="source">The source node</param>
    /// <param name="parameter">The parameter to rewrite</param>
    private PropertyPathRewriter(PathNode source, ParameterExpression parameter)
    {
        this.source = source;

        // Null when the source is not a PathContext; both rewrite overrides then fall back to the
        // plain parameter replacement.
        this.subgraphExpression = source as PathContext;
        this.parameter = parameter;
    }

    /// <summary>
    /// Rewrites the expression passed as the parameter.
    /// </summary>
    /// <param name="sourceExpression">The expression to be rewritten</param>
    /// <param name="source">The source node</param>
    /// <param name="parameter">The parameter to rewrite</param>
    /// <param name="allSubOperations">All of the subexpressions detected during the rewrite</param> 
    /// <returns>The rewritten expression</returns>
    internal static Expression Rewrite(Expression sourceExpression, PathNode source, ParameterExpression parameter, List<PathNode> allSubOperations)
    {
        PropertyPathRewriter rewriter = new PropertyPathRewriter(source, parameter);

        Expression result = rewriter.Visit(sourceExpression);
        // Every node referenced during the visit is appended once, since the set removes
        // duplicates; the order follows set enumeration, not visit order.
        allSubOperations.AddRange(rewriter.subExpressions);
        return result;
    }

    /// <summary>
    /// Visits members and rewrites property paths on the parameter.
    /// </summary>
    /// <param name="node">Member expression to review</param> 
    /// <returns>Updated member expression</returns>
    internal override Expression RewriteMember(MemberExpression node)
    {
        if (subgraphExpression == null
            || !subgraphExpression.IsValid())
        {
            return base.RewriteMember(node);
        }

        #region Expression Collection

        MemberExpression current;
        Stack<System.Reflection.PropertyInfo> propertyExpressions = new Stack<System.Reflection.PropertyInfo>();
        ParameterExpression rootParameterExpression = null;

        // Walks from the outermost member inward over property accesses only, so the stack ends
        // with the property nearest the parameter on top, e.g. p.A.B pushes B then A.
        for (current = node;
             current != null
             && current.Member.MemberType == System.Reflection.MemberTypes.Property
             && current.Expression != null;
             current = current.Expression as MemberExpression)
        {
            propertyExpressions.Push((System.Reflection.PropertyInfo)current.Member);

            if (current.Expression.NodeType == ExpressionType.Parameter)
            {
                rootParameterExpression = (ParameterExpression)current.Expression;
            }
        }

        // Only chains rooted directly at this rewriter's parameter are rewritten; fields, method
        // calls or other roots leave the node unchanged.
        if (!ReferenceEquals(rootParameterExpression, this.parameter)
            || propertyExpressions.Count == 0)
        {
            return node;
        }

        #endregion

        #region Expression Generation

        PathNode leafExpression = this.source;
        PathContext intermediateSubgraph = subgraphExpression;
        bool found = false;
        while (propertyExpressions.Count > 0)
        {
            if (intermediateSubgraph == null
                || !intermediateSubgraph.IsValid())
            {
                break;
            }

            System.Reflection.PropertyInfo property = propertyExpressions.Peek();
            // A property matching the foreign key name resolves to the current context itself and
            // consumes one path step.
            if (property.Name.Equals(intermediateSubgraph.GetConfiguration().ForeignKeyName, StringComparison.Ordinal))
            {
                leafExpression = intermediateSubgraph;
                propertyExpressions.Pop();
                found = true;
                continue;
            }

            Expression nextExpression;
            if (!intermediateSubgraph.GetConfiguration().SubgraphMemberMap.TryGetValue(property.Name, out nextExpression))
            {
                break;
            }

            found = true;
            propertyExpressions.Pop();
            // A NodeReference steps into its subgraph, which also becomes the leaf; any other
            // mapped expression becomes the leaf only when it is not itself a valid context.
            NodeReference hashableExpression = nextExpression as NodeReference;
            if (hashableExpression == null)
            {
                intermediateSubgraph = nextExpression as PathContext;
                if (intermediateSubgraph == null
                    || !intermediateSubgraph.IsValid())
                {
                    leafExpression = (PathNode)nextExpression;
                }
            }
            else
            {
                intermediateSubgraph = hashableExpression.GetSubgraph() as PathContext;
                leafExpression = intermediateSubgraph;
            }
        }

        // If no step matched any mapping, the original member access is kept.
        if (!found)
        {
            return node;
        }

        Expression resolvedExpression = ReferenceForPathNode(leafExpression);
        // Unmatched remaining properties are reapplied in their original order on top of the
        // resolved node reference, e.g. p.A.C with only A mapped yields ref(A').C.
        while (propertyExpressions.Count > 0)
        {
            resolvedExpression = Expression.Property(resolvedExpression, propertyExpressions.Pop());
        }

        return resolvedExpression;

        #endregion
    }

    /// <summary>
    /// Visits parameters and replaces the rewritten parameter with a reference to the source node.
    /// </summary>
    /// <param name="node">Parameter expression to review</param> 
    /// <returns>Updated expression</returns>
    internal override Expression RewriteParameter(ParameterExpression node)
    {
        if (subgraphExpression == null
            || !subgraphExpression.IsValid())
        {
            // Only without a valid context is the bare parameter replaced by the source node; with
            // one, paths are handled in RewriteMember.
            if (ReferenceEquals(node, this.parameter))
            {
                return ReferenceForPathNode(this.source);
            }
        }

        return base.RewriteParameter(node);
    }

    /// <summary>
    /// Records the node and returns its source parameter expression.
    /// </summary>
    /// <param name="expression">Node to be referenced</param> 
    /// <returns>Expression referencing the node</returns>
    private Expression ReferenceForPathNode(PathNode expression)
    {
        this.subExpressions.Add(expression);
        return expression.ClrSourceExpressionParameter();
    }
}
