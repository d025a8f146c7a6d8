/*
 * Removes, lists and summarizes Active Directory user records through the user repository, always
 * against the context the caller passes in.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.ActiveDirectory
{
    [CLSCompliant(false)]
    public class AdUserManager : IAdUserManager
    {
        private readonly IAdUserRepository _adUserRepository;

        public AdUserManager(IAdUserRepository adUserRepository)
        {
            _adUserRepository = adUserRepository ?? throw new ArgumentNullException(nameof(adUserRepository));
        }

        public void RemoveBy(string username, string userDomain, IDbContext context)
        {
            // A row is deleted only when both its username and its domain match.
            _adUserRepository.RemoveBy(x => x.Username == username && x.Userdomain == userDomain, context);
        }

        public List<AdUser> GetAll(IDbContext context, List<string> excludedDomains)
        {
            // Each user's domain is lowercased before it is checked against the list, so
            // lower-case entries in excludedDomains match however the stored domain is cased.
            return _adUserRepository.GetDbSet(context).Where(x => !excludedDomains.Contains(x.Userdomain.ToLower())).ToList();
        }

        public List<string> GetAllUserDomains(IDbContext context)
        {
            return _adUserRepository.GetDbSet(context).Select(x => x.Userdomain).Distinct().ToList();
        }
    }
}
