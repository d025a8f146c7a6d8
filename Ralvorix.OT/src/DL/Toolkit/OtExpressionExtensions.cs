/*
 * Reflection helpers over lambda expressions and the EF Core model: they turn a property-selector
 * lambda into its PropertyInfo, strip conversion nodes from an expression, and list an entity
 * type's navigation properties as CLR PropertyInfo objects.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Ralvorix.OT.DL.Toolkit
{
    internal static class OtExpressionExtensions
    {
        private static MemberExpression GetMemberExpression(this LambdaExpression lambdaExpression)
        {
            if (lambdaExpression.Body is MemberExpression memberExpression)
            {
                return memberExpression;
            }

            // A UnaryExpression body arises when a value-type member is boxed to object, as in x
            // => x.Id for Func<T, object>; up to two nested conversions are unwrapped, and an
            // operand that is not a member gives null.
            if (lambdaExpression.Body is UnaryExpression unaryExpression)
            {
                if (unaryExpression.Operand is UnaryExpression operand)
                {
                    return operand.Operand as MemberExpression;
                }

                return unaryExpression.Operand as MemberExpression;
            }

            throw new ArgumentException($"'{nameof(lambdaExpression)}' should be a member expression");
        }

        internal static PropertyInfo GetPropertyInfo(this LambdaExpression lambdaExpression)
        {
            // Rejects selectors of fields, whose MemberExpression carries a FieldInfo rather than
            // a PropertyInfo.
            if (!(GetMemberExpression(lambdaExpression).Member is PropertyInfo propertyInfo))
            {
                throw new ArgumentException($"'{nameof(lambdaExpression)}' should be a property");
            }

            return propertyInfo;
        }

        internal static Expression RemoveConvert(this Expression expression)
        {
            // Strips any number of nested Convert or ConvertChecked nodes, so (object)(long)x.Id
            // becomes x.Id.
            while ((expression.NodeType == ExpressionType.Convert) ||
                   (expression.NodeType == ExpressionType.ConvertChecked))
            {
                expression = ((UnaryExpression) expression).Operand;
            }

            return expression;
        }

        public static List<PropertyInfo> GetNavigationProperties(this DbContext context, Type entityType)
        {
            // Looks up each navigation by name on the CLR type, so the list follows the order in
            // which the model returns the navigations.
            return context.GetElementType(entityType)
                .GetNavigations()
                .Select(navigationProperty => entityType.GetProperty(navigationProperty.Name))
                .ToList();
        }

        public static List<PropertyInfo> GetNavigationProperties<TEntityType>(this DbContext context) where TEntityType : class
        {
            Type type = typeof(TEntityType);
            return context.GetNavigationProperties(type);
        }

        private static IEntityType GetElementType(this DbContext context, Type entityType)
        {
            if (context.Model.FindEntityType(entityType) is IEntityType item)
            {
                return item;
            }

            return null;
        }
    }
}
