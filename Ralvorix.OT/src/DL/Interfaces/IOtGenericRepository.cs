/*
 * Generic data access contract shared by the sensor, asset and scan-info repositories. Every
 * method takes the IOtDbContext it works in. The caller therefore creates, shares and disposes the
 * context, and decides how many calls run in one unit of work, as SaveSensor does with its using
 * block.
 */
namespace Ralvorix.OT.DL.Interfaces
{
    using Ralvorix.EF.Toolkit;
    using RefactorThis.GraphDiff;
    using System;
    using System.Linq;
    using System.Linq.Expressions;

    internal interface IOtGenericRepository<T> : IRepository where T : class
    {
        IQueryable<T> GetDbSet(IOtDbContext context);
        System.Collections.Generic.IList<T> GetAll(IOtDbContext context);
        /// <summary>
        /// ids is an array so that a key made of several values can be passed in key order.
        /// </summary>
        T FindById(object[] ids, IOtDbContext context);
        System.Collections.Generic.IList<T> FindBy(Expression<Func<T, bool>> predicate, IOtDbContext context);
        /// <summary>
        /// The AsNoTracking variants return entities the context does not track, so changes made to
        /// them are not picked up by a later save on that context.
        /// </summary>
        System.Collections.Generic.IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IOtDbContext context);
        T FirstOrDefault(IOtDbContext context);
        T FirstOrDefault(Expression<Func<T, bool>> predicate, IOtDbContext context);
        bool Any(Expression<Func<T, bool>> predicate, IOtDbContext context);
        T Add(T entity, IOtDbContext context);
        TDerived Add<TDerived>(TDerived entity, IOtDbContext context) where TDerived : class, T;
        System.Collections.Generic.IEnumerable<T> AddRange(System.Collections.Generic.IEnumerable<T> entity, IOtDbContext context);
        /// <summary>
        /// Like GetAll, but the returned entities are not tracked, so editing them has no effect on
        /// the database through this context.
        /// </summary>
        System.Collections.Generic.IList<T> GetAllAsNoTracking(IOtDbContext context);
        T AddOrUpdate(T entity, IOtDbContext context);
        T Update(T entity, IOtDbContext context);
        T Update(T entity, T updateEntity, IOtDbContext context);
        TDerived Update<TDerived>(TDerived entity, TDerived updateEntity, IOtDbContext context) where TDerived : class, T;
        T UpdateProperties<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IOtDbContext context);
        T UpdateProperty<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value, IOtDbContext context);
        T RemoveAndSave(T entity, IOtDbContext context);
        /// <summary>
        /// Both type parameters must be classes, so only reference navigation properties can be
        /// loaded through this method.
        /// </summary>
        void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IOtDbContext context) where TEntity : class
            where TProperty : class;
        TEntity UpdateGraph<TEntity>(IOtDbContext context, TEntity entity, bool allowDelete) where TEntity : class, new();
        /// <summary>
        /// mapping defaults to null and allowDelete to true; OtManager passes exactly these values
        /// when it saves a sensor.
        /// </summary>
        TEntity UpdateGraph<TEntity>(IOtDbContext context, TEntity entity, Expression<Func<IUpdateConfiguration<TEntity>, object>> mapping = null, bool allowDelete = true) where TEntity : class, new();
    }
}
