using System.Linq.Expressions;

namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// Reads and writes entities of one type. Each member works on the given context, or on a context
    /// of its own when the context is null (its results are then read before that context is disposed,
    /// and its writes are saved).
    /// </summary>
    public interface IGenericRepository<T> : IRepository where T : class
    {
        IQueryable<T> GetDbSet(IDbContext context);
        IList<T> GetAll(IDbContext context);
        IList<T> GetAllAsNoTracking(IDbContext context = null);
        T FindById(object[] ids, IDbContext context);
        IList<T> FindBy(Expression<Func<T, bool>> predicate, IDbContext context = null);
        IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IDbContext context);
        T FirstOrDefault(IDbContext context);
        T FirstOrDefault(Expression<Func<T, bool>> predicate, IDbContext context);
        bool Any(Expression<Func<T, bool>> predicate, IDbContext context = null);
        T Add(T entity, IDbContext context);
        IEnumerable<T> AddRange(IEnumerable<T> entities, IDbContext context = null);
        T AddOrUpdate(T entity, IDbContext context);
        T Update(T entity, IDbContext context);
        void RemoveAndSave(T entity, IDbContext context);
    }
}
