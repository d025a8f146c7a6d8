using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL.Recognition;

namespace PrineMex.BL.Recognition
{
    /// <summary>
    /// The negotiated terms of recognition (RecognitionFillQueueJob and RecognitionManager ask them):
    /// they stand in tsysConfig's NegotiatedTerms; an installation under such terms has device recognition off on
    /// every scan server (tsysASServers.EnableAssetRecognition).
    /// </summary>
    public class NegotiatedTermsManager : INegotiatedTermsManager
    {
        public bool HasNegotiatedTerms(IDbContext dbContext)
        {
            return dbContext.Set<SystemConfig>().Any(config => config.NegotiatedTerms != null && config.NegotiatedTerms != "");
        }

        /// <summary>
        /// A configuration row without terms takes the terms the installation has.
        /// </summary>
        public void UpdateNegotiatedTermsIfNotSet(IDbContext dbContext)
        {
            var terms = dbContext.Set<SystemConfig>().Where(config => config.NegotiatedTerms != null && config.NegotiatedTerms != "").Select(config => config.NegotiatedTerms).FirstOrDefault();
            if (terms == null)
                return;
            dbContext.Set<SystemConfig>().Where(config => config.NegotiatedTerms == null || config.NegotiatedTerms == "")
                .ExecuteUpdate(setters => setters.SetProperty(config => config.NegotiatedTerms, terms));
        }

        public void DisableDeviceRecognitionForAllScanServers(IDbContext dbContext)
        {
            dbContext.Set<AsServer>().Where(server => server.EnableAssetRecognition != false)
                .ExecuteUpdate(setters => setters.SetProperty(server => server.EnableAssetRecognition, false));
        }
    }
}
