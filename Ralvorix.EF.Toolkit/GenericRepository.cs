using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit.Extensions;

namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// The EF Core implementation of <see cref="IGenericRepository{T}"/>: every member goes through a
    /// <see cref="ContextManager"/>, so a null context means a context of its own, created by
    /// <see cref="DbContextFactory"/> and disposed at the end of the call.
    /// </summary>
    public class GenericRepository<T> : IGenericRepository<T> where T : class
    {
        public GenericRepository(IDbContextFactory dbContextFactory)
        {
            DbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        public IDbContextFactory DbContextFactory { get; }

        /// <summary>
        /// The entities of the context as a query that is run when it is enumerated, so the context
        /// must outlive it.
        /// </summary>
        public IQueryable<T> GetDbSet(IDbContext context)
        {
            return context.Set<T>();
        }

        public IList<T> GetAll(IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().ToList();
        }

        public IList<T> GetAllAsNoTracking(IDbContext context = null)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().AsNoTracking().ToList();
        }

        /// <summary>
        /// The entity with these primary key values (in key order), or null.
        /// </summary>
        public T FindById(object[] ids, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().Find(ids);
        }

        public IList<T> FindBy(Expression<Func<T, bool>> predicate, IDbContext context = null)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().Where(predicate).ToList();
        }

        public IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().AsNoTracking().Where(predicate).ToList();
        }

        public T FirstOrDefault(IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().FirstOrDefault();
        }

        public T FirstOrDefault(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().FirstOrDefault(predicate);
        }

        public bool Any(Expression<Func<T, bool>> predicate, IDbContext context = null)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return ctm.Context.Set<T>().Any(predicate);
        }

        /// <summary>
        /// Adds the entity to the context; it is written by the next save (at once when the repository
        /// made the context itself).
        /// </summary>
        public T Add(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = ctm.Context.Set<T>().Add(entity).Entity;
            SaveIfOwner(ctm);
            return result;
        }

        public IEnumerable<T> AddRange(IEnumerable<T> entities, IDbContext context = null)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var items = entities.ToList();
            ctm.Context.Set<T>().AddRange(items);
            SaveIfOwner(ctm);
            return items;
        }

        /// <summary>
        /// Adds the entity, or copies its values onto the stored entity with the same key.
        /// </summary>
        public T AddOrUpdate(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = ((DbContext)ctm.Context).AddOrUpdate(entity);
            SaveIfOwner(ctm);
            return result;
        }

        /// <summary>
        /// Marks the entity as changed; it is written by the next save (at once when the repository made
        /// the context itself).
        /// </summary>
        public T Update(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = ctm.Context.Edit(entity);
            SaveIfOwner(ctm);
            return result;
        }

        public void RemoveAndSave(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            ctm.Context.Delete(entity);
            ctm.SaveChanges();
        }

        // A context the repository made itself is gone after the call, so its changes are saved now.
        private static void SaveIfOwner(ContextManager ctm)
        {
            if (ctm.IsContextOwner)
                ctm.SaveChanges();
        }
    }
}
