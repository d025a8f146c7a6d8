// Stand-in for RefactorThis.GraphDiff (an EF6 library NuGet does not serve), over EF Core, with the members the OT
// ingest (090) calls: UpdateGraph merges a detached entity into the stored one with the same key.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace RefactorThis.GraphDiff
{
    /// <summary>
    /// The mapping of an UpdateGraph call: which child collections and references are merged with the root. Nothing
    /// here names any (no caller maps children), so only the root is merged.
    /// </summary>
    public interface IUpdateConfiguration<T>
    {
    }

    public static class DbContextExtensions
    {
        public static T UpdateGraph<T>(this DbContext context, T entity, bool allowDelete) where T : class, new()
        {
            return UpdateGraph(context, entity, null, allowDelete);
        }

        /// <summary>
        /// Copies the scalar values of the detached entity onto the entity stored (or tracked) with its key, or onto a
        /// new entity that is added when none is stored; returns the entity the context tracks, which the next save
        /// writes. The detached entity and its children are not attached.
        /// </summary>
        public static T UpdateGraph<T>(this DbContext context, T entity, Expression<Func<IUpdateConfiguration<T>, object>> mapping = null, bool allowDelete = true) where T : class, new()
        {
            var key = context.Model.FindEntityType(typeof(T))?.FindPrimaryKey()
                      ?? throw new InvalidOperationException($"{typeof(T).Name} has no primary key in the model.");
            var values = key.Properties.Select(p => p.PropertyInfo.GetValue(entity)).ToArray();
            // A key left at its default (an identity not given yet) stores nothing.
            var unset = values.Any(v => v == null || (v.GetType().IsValueType && v.Equals(Activator.CreateInstance(v.GetType()))));
            var stored = unset ? null : context.Set<T>().Find(values);
            if (stored == null)
            {
                stored = new T();
                context.Set<T>().Add(stored);
            }

            context.Entry(stored).CurrentValues.SetValues(entity);
            return stored;
        }
    }
}
