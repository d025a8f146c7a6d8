/*
 * Reads the list of antivirus definitions and deletes an asset's antivirus rows through two
 * separate repositories, one for SysAntivirus entries and one for per-asset antivirus records.
 * Both calls run on the database context the caller passes in.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.Softwares;
using PrineMex.IDL;
using PrineMex.Domain;
using System.Collections.Generic;

namespace PrineMex.BL.Softwares
{
    [CLSCompliant(false)]
    public class AntivirusManager : IAntivirusManager
    {
        #region Fields
        private readonly ISysAntivirusRepository _sysAntivirusRepository;
        private readonly IAntivirusRepository _antivirusRepository;
        #endregion

        #region Methods - Constructor

        public AntivirusManager(ISysAntivirusRepository sysAntivirusRepository, IAntivirusRepository antivirusRepository)
        {
            _sysAntivirusRepository = sysAntivirusRepository ?? throw new ArgumentNullException(nameof(sysAntivirusRepository));
            _antivirusRepository = antivirusRepository ?? throw new ArgumentNullException(nameof(antivirusRepository));
        }
        #endregion //Methods - Constructor

        #region Method - GetAntivirusList

        public IList<SysAntivirus> GetAntivirusList(IDbContext dbContext)
        {
            // Goes through the repository's GetAllAsNoTracking and returns an IList of
            // SysAntivirus rows read on the supplied context.
            return _sysAntivirusRepository.GetAllAsNoTracking(dbContext);
        }
        #endregion

        #region Method - RemoveAntivirusFromAsset
        public void RemoveAntivirusFromAsset(int assetId, IDbContext dbContext)
        {
            // The predicate matches every record whose AssetID equals assetId, so all antivirus
            // rows of that asset are removed.
            _antivirusRepository.RemoveBy(av => av.AssetID == assetId, dbContext);
        }

        #endregion
    }
}
