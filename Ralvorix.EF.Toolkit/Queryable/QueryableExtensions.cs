using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace Ralvorix.EF.Toolkit.Queryable
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Loads the navigation with the query (EF Core's Include).
        /// </summary>
        public static IQueryable<T> Include<T, TProperty>(this IQueryable<T> source, Expression<Func<T, TProperty>> navigationPropertyPath) where T : class
        {
            return EntityFrameworkQueryableExtensions.Include(source, navigationPropertyPath);
        }
    }
}
