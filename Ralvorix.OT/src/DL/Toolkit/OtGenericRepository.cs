using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using Ralvorix.OT.DL.Interfaces;
using RefactorThis.GraphDiff;

namespace Ralvorix.OT.DL.Toolkit
{
    /// <summary>
    /// The OT repositories' base. The queries and writes
    /// are the toolkit's GenericRepository over the OT contexts: a null context means a context of the repository's
    /// own, saved and disposed at the end of the call. UpdateGraph always saves.
    /// </summary>
    internal class OtGenericRepository<T> : IOtGenericRepository<T> where T : class
    {
        private readonly GenericRepository<T> _repository;

        public OtGenericRepository(IOtDbContextFactory dbContextFactory)
        {
            OtDbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _repository = new GenericRepository<T>(new ToolkitFactory(dbContextFactory));
        }

        public IOtDbContextFactory OtDbContextFactory { get; }

        public IQueryable<T> GetDbSet(IOtDbContext context) => _repository.GetDbSet(context);
        public IList<T> GetAll(IOtDbContext context) => _repository.GetAll(context);
        public T FindById(object[] ids, IOtDbContext context) => _repository.FindById(ids, context);
        public IList<T> FindBy(Expression<Func<T, bool>> predicate, IOtDbContext context) => _repository.FindBy(predicate, context);
        public IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IOtDbContext context) => _repository.FindByAsNoTracking(predicate, context);
        public T FirstOrDefault(IOtDbContext context) => _repository.FirstOrDefault(context);
        public T FirstOrDefault(Expression<Func<T, bool>> predicate, IOtDbContext context) => _repository.FirstOrDefault(predicate, context);
        public bool Any(Expression<Func<T, bool>> predicate, IOtDbContext context) => _repository.Any(predicate, context);
        public T Add(T entity, IOtDbContext context) => _repository.Add(entity, context);
        public TDerived Add<TDerived>(TDerived entity, IOtDbContext context) where TDerived : class, T => (TDerived)_repository.Add(entity, context);
        public IEnumerable<T> AddRange(IEnumerable<T> entity, IOtDbContext context) => _repository.AddRange(entity, context);
        public IList<T> GetAllAsNoTracking(IOtDbContext context) => _repository.GetAllAsNoTracking(context);
        public T AddOrUpdate(T entity, IOtDbContext context) => _repository.AddOrUpdate(entity, context);
        public T Update(T entity, IOtDbContext context) => _repository.Update(entity, context);

        public T RemoveAndSave(T entity, IOtDbContext context)
        {
            _repository.RemoveAndSave(entity, context);
            return entity;
        }

        /// <summary>
        /// Copies the values of updateEntity onto entity; written by the next save (at once on a context of its own).
        /// </summary>
        public T Update(T entity, T updateEntity, IOtDbContext context)
        {
            return Write(entity, context, entry => entry.CurrentValues.SetValues(updateEntity));
        }

        public TDerived Update<TDerived>(TDerived entity, TDerived updateEntity, IOtDbContext context) where TDerived : class, T
        {
            return (TDerived)Update((T)entity, updateEntity, context);
        }

        /// <summary>
        /// Writes the named properties of the entity as they are; the other columns are left as stored.
        /// </summary>
        public T UpdateProperties<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IOtDbContext context)
        {
            return Write(entity, context, entry =>
            {
                foreach (var property in propertyExpressions)
                    entry.Property(property).IsModified = true;
            });
        }

        public T UpdateProperty<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value, IOtDbContext context)
        {
            return Write(entity, context, entry =>
            {
                entry.Property(propertyExpression).CurrentValue = value;
                entry.Property(propertyExpression).IsModified = true;
            });
        }

        public void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IOtDbContext context) where TEntity : class
            where TProperty : class
        {
            using (var con = new OtContextManager(OtDbContextFactory, context))
            {
                ((DbContext)con.Context).Entry(entity).Reference(navigationProperty).Load();
            }
        }

        public TEntity UpdateGraph<TEntity>(IOtDbContext context, TEntity entity, bool allowDelete) where TEntity : class, new()
        {
            return UpdateGraph(context, entity, null, allowDelete);
        }

        /// <summary>
        /// Merges the entity into the stored one with its key (or adds it) and saves; returns the stored entity.
        /// </summary>
        public TEntity UpdateGraph<TEntity>(IOtDbContext context, TEntity entity, Expression<Func<IUpdateConfiguration<TEntity>, object>> mapping = null, bool allowDelete = true) where TEntity : class, new()
        {
            using (var con = new OtContextManager(OtDbContextFactory, context))
            {
                var stored = con.Context.UpdateGraph(entity, mapping, allowDelete);
                con.SaveChanges();
                return stored;
            }
        }

        // An entity the context does not track yet is attached as unchanged before the change is made.
        private T Write(T entity, IOtDbContext context, Action<Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<T>> change)
        {
            using (var con = new OtContextManager(OtDbContextFactory, context))
            {
                var entry = con.Context.Entry(entity);
                if (entry.State == EntityState.Detached)
                    entry.State = EntityState.Unchanged;
                change(entry);
                if (con.IsContextOwner)
                    con.SaveChanges();
                return entity;
            }
        }

        // The toolkit repository takes the toolkit's factory: the OT contexts are toolkit contexts.
        private sealed class ToolkitFactory : IDbContextFactory
        {
            private readonly IOtDbContextFactory _factory;

            public ToolkitFactory(IOtDbContextFactory factory) => _factory = factory;

            public IDbContext Create([CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
                => _factory.Create(sourceLineNumber, memberName, sourceFilePath);

            public IDbContext Create(IDbConnection connection, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
                => _factory.Create(connection, sourceLineNumber, memberName, sourceFilePath);
        }
    }
}
