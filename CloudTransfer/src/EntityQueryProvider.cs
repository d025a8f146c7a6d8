/*
 * Implements LINQ's IQueryProvider over a QueryContext: CreateQuery wraps an expression in an
 * EntityQuery bound to this provider, and both Execute overloads route single-result calls to
 * ExecuteElement. ExecuteElement rebuilds a query from the expression, enumerates it and applies
 * Single, SingleOrDefault, First or FirstOrDefault in memory, choosing the operator from the
 * expression's method.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

sealed class EntityQueryProvider : IQueryProvider
{
	private QueryContext context;

	public EntityQueryProvider(QueryContext context)
	{
		this.SetContext(context);
	}

	internal QueryContext GetContext()
	{
		return this.context;
	}

	private void SetContext(QueryContext ao)
	{
		this.context = ao;
	}

	public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
	{
		ArgumentChecks.RequiresNonNull(StringLookup.GetString(-588467527), expression);
		return new EntityQuery<TElement>(expression, this);
	}

	public IQueryable CreateQuery(Expression expression)
	{
		ArgumentChecks.RequiresNonNull(StringLookup.GetString(-588467527), expression);
		// The element type is only known at run time, so EntityQuery<T> is closed over it by
		// reflection and built through its non-public (Expression, EntityQueryProvider)
		// constructor; if that constructor is not found, InvokeConstructor throws
		// MissingMethodException.
		Type elementType = TypeHelper2.GetElementType(expression.Type);
		Type type = typeof(EntityQuery<>);
		Type[] array = new Type[1];
		array[0] = elementType;
		ConstructorInfo constructor = type.MakeGenericType(array).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[]
		{
			typeof(Expression),
			typeof(EntityQueryProvider)
		}, null);
		return (IQueryable)EntityQueryProvider.InvokeConstructor(constructor, new object[]
		{
			expression,
			this
		});
	}

	[MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
	public object Execute(Expression expression)
	{
		ArgumentChecks.RequiresNonNull(StringLookup.GetString(-588467527), expression);
		// Closes the method that QueryMethods supplies over the expression's result type and
		// invokes it on this provider with the expression as its one argument, so both Execute
		// overloads share one path.
		MethodInfo methodInfo = QueryMethods.GetExecuteElementMethod().MakeGenericMethod(new Type[]
		{
			expression.Type
		});
		EntityQueryProvider instance = this;
		object[] parameters = new object[1];
		parameters[0] = expression;
		return methodInfo.Invoke(instance, parameters);
	}

	public TResult Execute<TResult>(Expression expression)
	{
		ArgumentChecks.RequiresNonNull(StringLookup.GetString(-588467527), expression);
		MethodInfo methodInfo = QueryMethods.GetExecuteElementMethod().MakeGenericMethod(new Type[]
		{
			typeof(TResult)
		});
		EntityQueryProvider instance = this;
		object[] parameters = new object[1];
		parameters[0] = expression;
		return (TResult)methodInfo.Invoke(instance, parameters);
	}

	/// <summary>
	/// Expects a method call whose method QueryMethods maps to a QueryMethod; any other mapped
	/// kind, or an unmapped method, ends in NotSupportedException naming the method.
	/// </summary>
	internal TElement ExecuteElement<TElement>(Expression expression)
	{
		IQueryable<TElement> source = new EntityQuery<TElement>(expression, this);
		MethodCallExpression methodCallExpression = expression as MethodCallExpression;
		QueryMethod queryMethod;
		if (QueryMethods.TryGetQueryMethod(methodCallExpression.Method, out queryMethod))
		{
			switch (queryMethod)
			{
			case QueryMethod.Single:
				return source.AsEnumerable().Single();
			case QueryMethod.SingleOrDefault:
				return source.AsEnumerable().SingleOrDefault();
			case QueryMethod.First:
				return source.AsEnumerable().First();
			case QueryMethod.FirstOrDefault:
				return source.AsEnumerable().FirstOrDefault();
			}
		}
		throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, StringLookup.GetString(-588348882), new object[]
		{
			methodCallExpression.Method.Name
		}));
	}

	[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
	internal static object InvokeConstructor(ConstructorInfo ci, object[] arguments)
	{
		if (ci == null)
		{
			throw new MissingMethodException();
		}
		return ci.Invoke(arguments);
	}
}
