using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>The LoginPopup Repository.</summary>
    public class LoginPopupRepository : RepositoryBase<LoginPopup>, ILoginPopupRepository
    {
        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="LoginPopupRepository" /> class.</summary>
        /// <param name="dbContextFactory">The db context factory.</param>
        public LoginPopupRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion
    }
}
