/*
 * Deletes Active Directory groups together with their linked directory objects, and loads groups
 * with those objects attached. Groups returned by GetAllIncludingAdObjects carry their AdObject,
 * which is what lets Remove delete the linked object as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.Queryable;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;

namespace PrineMex.BL.ActiveDirectory
{
    public class AdGroupManager : IAdGroupManager
    {
        private readonly IAdGroupRepository _adGroupRepository;
        private readonly IAdObjectRepository _adObjectRepository;

        public AdGroupManager(IAdGroupRepository adGroupRepository, IAdObjectRepository adObjectRepository)
        {
            _adGroupRepository = adGroupRepository ?? throw new ArgumentNullException(nameof(adGroupRepository));
            _adObjectRepository = adObjectRepository ?? throw new ArgumentNullException(nameof(adObjectRepository));
        }

        public void Remove(AdGroup group, IDbContext context)
        {
            _adGroupRepository.RemoveBy(x => x.Id == group.Id, context);

            // When AdObject is null, for example because it was not loaded, only the group row is
            // removed and the object row stays.
            if (group.AdObject != null)
                _adObjectRepository.RemoveBy(x => x.Id == group.AdObject.Id, context);
        }

        public List<AdGroup> GetAllIncludingAdObjects(IDbContext context)
        {
            return _adGroupRepository.GetDbSet(context).Include(x => x.AdObject).ToList();
        }
    }
}
