using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The Web Tab Control Repository class.
    /// </summary>
    public class WebTabControlRepository : RepositoryBase<WebTabControl>, IWebTabControlRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebTabControlRepository" /> class.
        /// </summary>
        /// <param name="dbContextFactory">
        /// The database context factory.
        /// </param>
        public WebTabControlRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
            // Nothing here
        }

        /// <summary>
        /// Gets the I-Frame controls.
        /// </summary>
        /// <param name="dbContext">
        /// The database context.
        /// </param>
        /// <returns>
        /// A list with web tab controls which are of I-frame type.
        /// </returns>
        public List<WebTabControl> GetIFrameControls(IDbContext dbContext)
        {
            // A null result from GetAll yields an empty list, so callers never receive null.
            // Filtering on ControlId picks rows whose control type is the IFrame value of
            // ControlTypes.
            return GetAll(dbContext)?.Where(control => control.ControlId == (int) ControlTypes.IFrameControl).ToList() ??
                   new List<WebTabControl>();
        }

        /// <summary>
        /// Removes the i-frame control by id.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="dbContext">
        /// The database context.
        /// </param>
        public void RemoveIFrameControlById(int id, IDbContext dbContext)
        {
            // Matches by primary key only, so any control type with this id is removed, not just
            // IFrame rows. No matching row removes nothing.
            RemoveBy(control => control.Id == id, dbContext);
        }

        /// <summary>
        /// Updates the i-frame control.
        /// </summary>
        /// <param name="iFrame">
        /// The IFrame control.
        /// </param>
        /// <param name="dbContext">
        /// The database context.
        /// </param>
        public void UpdateIFrameControl(WebTabControl iFrame, IDbContext dbContext)
        {
            // The change is saved as part of this call rather than left pending on the context.
            UpdateAndSave(iFrame, dbContext);
        }
    }
}
