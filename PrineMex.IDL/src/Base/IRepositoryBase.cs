/*
 * Defines the repository contract that most store interfaces in these files build on. It layers
 * add, update, remove, bulk and query operations over IGenericRepository<T> for any reference type
 * T. Every member receives the database context from its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Base
{
    [CLSCompliant(false)]
	public interface IRepositoryBase<T> : IGenericRepository<T> where T : class
	{
        /// <summary>
        /// context defaults to null here and in RemoveBy, so only these two can be called without
        /// one. Every other member requires it explicitly.
        /// </summary>
        T AddAndSave(T entity, IDbContext context = null);
        IEnumerable<T> AddRangeAndSave(IEnumerable<T> entity, IDbContext context);

        /// <summary>
        /// The overload is chosen by the key's static type. An int literal binds to the int form
        /// and a long variable to the long? form. A bare null literal is ambiguous between long?
        /// and string and does not compile.
        /// </summary>
        T FindById(Guid id, IDbContext context);
        T FindById(int id, IDbContext context);
        T FindById(long? id, IDbContext context);
        T FindById(string id, IDbContext context);

        T UpdateAndSave(T entity, IDbContext context);
        void UpdateAndSaveMultiple(List<T> entities, IDbContext context);
        void RemoveMultiple(IEnumerable<T> entities, IDbContext context);
        void AddOrUpdateAndSave(IEnumerable<T> entities, IDbContext context);
        T AddOrUpdateAndSave(T entity, IDbContext context);

        int RemoveAndSaveMultiple(IEnumerable<T> entities, IDbContext context);

        void RemoveAllAndSave(IDbContext context);

		T UpdateNoSave(T entity, IDbContext context);
        T AddNoSave(T entity, IDbContext context);
		T RemoveNoSave(T entity, IDbContext context);

        /// <summary>
        /// This returns IEnumerable&lt;T&gt;, whereas GetQueryableAsNoTracking returns
        /// IQueryable&lt;T&gt;. Only the latter lets further LINQ operators compose into the query
        /// rather than run as in-memory delegates.
        /// </summary>
        IEnumerable<T> FindByAsEnumerable(Expression<Func<T, bool>> predicate, IDbContext context);
		int RemoveBy(Expression<Func<T, bool>> predicate, IDbContext context = null);

        System.Threading.Tasks.Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate, IDbContext context);

        IQueryable<T> GetQueryableAsNoTracking(IDbContext context);
        System.Threading.Tasks.Task<T> AddOrUpdateAsync(T entity, IDbContext context);

        int Count(IDbContext context);
        /// <summary>
        /// Only the synchronous bulk forms take option parameters, all defaulting to false or null.
        /// throwOnException is on all three, ignoreColumns on insert and update, and useIdProperty
        /// and insertedIds on insert only. The async forms below take just entities and context, so
        /// callers needing these options must use the synchronous forms.
        /// </summary>
        int BulkInsertAndSave(IEnumerable<T> entities, IDbContext context, bool throwOnException = false, bool useIdProperty = false, List<int> insertedIds = null, List<string> ignoreColumns = null);
        int BulkUpdateAndSave(IEnumerable<T> entities, IDbContext context, bool throwOnException = false, List<string> ignoreColumns = null);
        int BulkDeleteAndSave(IEnumerable<T> entities, IDbContext context, bool throwOnException = false);

        System.Threading.Tasks.Task<int> BulkInsertAndSaveAsync(IEnumerable<T> entities, IDbContext context);
        System.Threading.Tasks.Task<int> BulkUpdateAndSaveAsync(IEnumerable<T> entities, IDbContext context);
        System.Threading.Tasks.Task<int> BulkDeleteAndSaveAsync(IEnumerable<T> entities, IDbContext context);
    }
}
