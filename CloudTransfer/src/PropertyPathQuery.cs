/*
 * Reads a property-path query out of an expression tree and collects its settings into fields:
 * source, target entity set, constant, take count, property path, model and include paths. Every
 * standard expression node kind is rejected with NotSupportedException, so the only node accepted
 * is a PathContext reaching VisitQueryExpression. Its option expressions are dispatched by node
 * kind to the Apply methods, and each of those stores one value. After VisitExpression returns,
 * callers read the results through the getters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;

sealed class PropertyPathQuery : ExpressionRewriter
{
	private QuerySource2 source;
	private EntitySetBase target;
	private ConstantExpression constant;
	private QueryModel model;
	private string propertyPath;
	private IList<string> includes;
	/// <summary>
	/// Null means no limit; SetTake only accepts null or a positive value.
	/// </summary>
	private int? take = null;

	/// <summary>
	/// Starts with an empty include list so GetIncludes is non-null until a model with paths
	/// replaces it.
	/// </summary>
	internal PropertyPathQuery()
	{
		this.SetIncludes(new List<string>());
	}


	internal QuerySource2 GetSource()
	{
		return this.source;
	}


	internal void SetSource(QuerySource2 a)
	{
		this.source = a;
	}


	internal EntitySetBase GetTarget()
	{
		return this.target;
	}


	internal void SetTarget(EntitySetBase a)
	{
		this.target = a;
	}


	internal ConstantExpression GetConstant()
	{
		return this.constant;
	}


	internal void SetConstant(ConstantExpression a)
	{
		this.constant = a;
	}


	internal QueryModel GetModel()
	{
		return this.model;
	}


	internal void SetModel(QueryModel a)
	{
		this.model = a;
	}


	public int? GetTake()
	{
		return this.take;
	}


	public void SetTake(int? a)
	{
		// A count of 0 or -5 throws ArgumentException and leaves the previous value in place,
		// while null clears the limit.
		if (a != null && a.Value <= 0)
		{
			throw new ArgumentException(StringLookup.GetString(-588348812));
		}
		this.take = a;
	}


	public string GetPropertyPath()
	{
		return this.propertyPath;
	}


	public void SetPropertyPath(string a)
	{
		this.propertyPath = a;
	}


	public IList<string> GetIncludes()
	{
		return this.includes;
	}


	public void SetIncludes(IList<string> a)
	{
		this.includes = a;
	}


	internal void VisitExpression(Expression a)
	{
		base.Visit(a);
	}


	/// <summary>
	/// This override and those below it reject each standard node kind with NotSupportedException;
	/// only the node handled by VisitQueryExpression passes.
	/// </summary>
	internal override Expression VisitMethodCall(MethodCallExpression a)
	{
		throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, StringLookup.GetString(-588348882), new object[]
		{
			a.Method.Name
		}));
	}


	internal override Expression VisitUnary(UnaryExpression a)
	{
		throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, StringLookup.GetString(-588348905), new object[]
		{
			a.NodeType.ToString()
		}));
	}


	internal override Expression VisitBinary(BinaryExpression a)
	{
		throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, StringLookup.GetString(-588348732), new object[]
		{
			a.NodeType.ToString()
		}));
	}


	internal override Expression VisitConstant(ConstantExpression a)
	{
		throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, StringLookup.GetString(-588348742), new object[]
		{
			a.Value
		}));
	}


	internal override Expression VisitTypeBinary(TypeBinaryExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349083));
	}


	internal override Expression VisitConditional(ConditionalExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349137));
	}


	internal override Expression VisitParameter(ParameterExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588348958));
	}


	internal override Expression VisitMember(MemberExpression a)
	{
		throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, StringLookup.GetString(-588348973), new object[]
		{
			a.Member.Name
		}));
	}


	internal override Expression VisitLambda(LambdaExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349050));
	}


	internal override NewExpression VisitNew(NewExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349330));
	}


	internal override Expression VisitMemberInit(MemberInitExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349357));
	}


	internal override Expression VisitListInit(ListInitExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349380));
	}


	internal override Expression VisitNewArray(NewArrayExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349205));
	}


	internal override Expression VisitInvocation(InvocationExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349226));
	}


	internal override Expression VisitCustom(CustomExpression a)
	{
		throw new NotSupportedException(StringLookup.GetString(-588349310));
	}


	/// <summary>
	/// Does not visit child nodes; it applies the context's options and returns the node unchanged.
	/// </summary>
	internal override Expression VisitQueryExpression(PathContext a)
	{
		this.ApplyState(a);
		return a;
	}


	/// <summary>
	/// Does nothing unless the node reports options. Option expressions are read only when the node
	/// is a PathContext, and they are applied in list order, so a later option of the same kind
	/// overwrites an earlier one. Node kinds outside the five cases are skipped without error.
	/// </summary>
	internal void ApplyState(PathNode a)
	{
		if (a.ContainsOptions())
		{
			PathContext pathContext = a as PathContext;
			if (pathContext != null)
			{
				foreach (object obj in pathContext.GetOptions())
				{
					Expression expression = (Expression)obj;
					switch ((NodeKind3)expression.NodeType)
					{
					case NodeKind3.Source:
						this.ApplyArgument((SourceExpression)expression);
						break;
					case NodeKind3.Target:
						this.ApplyTarget((TargetExpression)expression);
						break;
					case NodeKind3.Constant:
						this.ApplyConstant((ConstantHolder)expression);
						break;
					case NodeKind3.Take:
						this.ApplyArgument((TakeExpression)expression);
						break;
					case NodeKind3.PropertyPath:
						this.ApplyPropertyPath((PathExpression)expression);
						break;
					}
				}
			}
			// Model and includes are replaced only when the model has at least one path; a null
			// model or an empty path list leaves the previous values, including the initial empty
			// include list.
			if (a.GetModel() != null && a.GetModel().GetPaths().Count > 0)
			{
				this.SetModel(a.GetModel());
				this.SetIncludes(a.GetModel().GetPaths());
			}
			// Any header entry leads to ApplyParameterMap, which throws NotSupportedException, so
			// parameter maps are not accepted.
			if (a.GetHeaders().Count > 0)
			{
				this.ApplyParameterMap(a.GetHeaders());
			}
		}
	}


	internal void ApplyArgument(SourceExpression a)
	{
		this.SetSource((QuerySource2)a.GetValueExpression().Value);
	}


	internal void ApplyTarget(TargetExpression a)
	{
		this.SetTarget((EntitySetBase)a.GetValueExpression().Value);
	}


	internal void ApplyConstant(ConstantHolder a)
	{
		this.SetConstant(a.GetConstant());
	}


	/// <summary>
	/// The count passes through SetTake, so a non-positive count throws ArgumentException here.
	/// </summary>
	internal void ApplyArgument(TakeExpression a)
	{
		this.SetTake((int)a.GetCount().Value);
	}


	internal void ApplyPropertyPath(PathExpression a)
	{
		this.SetPropertyPath(PropertyPathQuery.BuildPath(a.GetPath()));
	}


	internal void ApplyParameterMap(Dictionary<ConstantExpression, ConstantExpression> a)
	{
		throw new NotSupportedException();
	}


	private static string BuildPath(Expression a)
	{
		return ExpressionPathHelper.ToPath(a);
	}
}
