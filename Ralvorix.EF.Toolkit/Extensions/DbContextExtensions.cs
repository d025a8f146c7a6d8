using Microsoft.EntityFrameworkCore;

namespace Ralvorix.EF.Toolkit.Extensions
{
    public static class DbContextExtensions
    {
        /// <summary>
        /// Adds the entity when no entity with its primary key is stored (or its key is not set yet);
        /// otherwise copies its values onto the stored entity. Returns the entity the context now tracks;
        /// the next save writes it.
        /// </summary>
        public static T AddOrUpdate<T>(this DbContext context, T entity) where T : class
        {
            var entry = context.Entry(entity);
            if (entry.State != EntityState.Detached)
                return entity;

            var key = entry.Metadata.FindPrimaryKey()
                      ?? throw new InvalidOperationException($"{typeof(T).Name} has no primary key in the model.");
            var existing = entry.IsKeySet
                ? context.Set<T>().Find(key.Properties.Select(p => entry.Property(p.Name).CurrentValue).ToArray())
                : null;
            if (existing == null)
                return context.Set<T>().Add(entity).Entity;

            context.Entry(existing).CurrentValues.SetValues(entity);
            return existing;
        }

        public static T AddOrUpdate<T>(this IDbContext context, T entity) where T : class
        {
            return ((DbContext)context).AddOrUpdate(entity);
        }
    }
}
