using System;
using System.Collections.Generic;
using LS.DAL;
using LS.Models.ActiveDirectory;

namespace LS.Controllers
{
    /// <summary>Service layer over ActiveDirectoryRepository for the asset page's Active Directory sections.</summary>
    public class ActiveDirectoryController
    {
        private readonly ActiveDirectoryRepository _activeDirectoryRepository;

        public ActiveDirectoryController(ActiveDirectoryRepository activeDirectoryRepository)
        {
            _activeDirectoryRepository = activeDirectoryRepository ?? throw new ArgumentException("activeDirectoryRepository");
        }

        public List<BitLockerRecoveryKey> GetBitLockerRecoveryKeys(int assetId)
        {
            return _activeDirectoryRepository.GetBitLockerRecoveryKeys(assetId);
        }

        public List<AdGroup> GetAssetAdGroups(int assetId)
        {
            return _activeDirectoryRepository.GetAssetAdGroups(assetId);
        }

        public DateTime? GetLastScan(int assetId)
        {
            return _activeDirectoryRepository.GetLastScan(assetId);
        }
    }
}
