namespace PrineMex.DL.Repositories
{
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain;
    using PrineMex.IDL;

    /// <summary>
    /// EF repository of <see cref="Error"/> objects.
    /// </summary>
    public class ErrorRepository : RepositoryBase<Error>, IErrorRepository
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="dbContextFactory"> The database context factory. </param>
        public ErrorRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion

        #region Methods.Public

        /// <summary>
        /// Returns the <see cref="Error"/> by <see cref="Error.ErrorId"/> or <c>null</c> if not found.
        /// </summary>
        /// <param name="errorId">The <see cref="Error.ErrorId"/> value.</param>
        /// <param name="context">   The database context. </param>
        /// <returns> A <see cref="Error"/> object or <c>null</c> if not found. </returns>
        public Error GetError(int errorId, IDbContext context)
        {
            // The context manager lets the call join a caller's context or run on its own one; the
            // lookup has to complete inside the using block.
            using (var wrapper = new ContextManager(this.DbContextFactory, context))
            {
                // ErrorId is matched rather than the entity key, and the first match is taken, so
                // duplicates of the same ErrorId are not reported.
                return this.GetDbSet(wrapper.Context).FirstOrDefault(x => x.ErrorId == errorId);
            }
        }
        #endregion
    }
}
