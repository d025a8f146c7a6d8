namespace PrineMex.DL.Repositories
{
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Echo;
    using PrineMex.IDL.Echo;

    /// <summary>
    ///     EF repository of <see cref="EchoUrl" /> objects.
    /// </summary>
    public class EchoUrlRepository : RepositoryBase<EchoUrl>, IEchoUrlRepository
    {
        #region Constructors

        /// <summary>
        ///     Default constructor.
        /// </summary>
        /// <param name="dbContextFactory"> The db context factory. </param>
        public EchoUrlRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion

        #region Methods.Public

        /// <summary>
        ///     Returns an <see cref="EchoUrl" /> which has the provided url. If such row does not exit,
        ///     it returns null.
        /// </summary>
        /// <param name="url">The echo url.</param>
        /// <param name="context">The db context in which to do the operation.</param>
        /// <returns> An echo url or null if the url is not found/</returns>
        public EchoUrl GetEchoUrlByUrl(string url, IDbContext context)
        {
            // Matching is an exact equality on Url, so case or trailing-slash differences are
            // treated as different URLs; null is returned when no row matches.
            return this.FirstOrDefault(e => e.Url == url, context);
        }

        #endregion
    }
}
