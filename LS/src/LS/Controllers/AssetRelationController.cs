using System;
using System.Collections.Generic;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models.Assets;

namespace LS.Controllers
{
    /// <summary>The asset's relations (Asset/Relations/EditRelations.aspx): its parents and children and its users.</summary>
    public class AssetRelationController
    {
        private readonly AssetRelationRepository _repository;

        public AssetRelationController(AssetRelationRepository repository)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        public List<AssetRelation> GetParentRelations(int assetId) => _repository.GetParentRelations(assetId);

        public List<AssetRelation> GetChildRelations(int assetId) => _repository.GetChildRelations(assetId);

        /// <summary>The asset's user relations (the relation types serve every kind, so the kind keeps them all), in the
        /// order they started (oldestFirst) or the reverse; userFilter keeps the users whose domain\name holds it (empty: all).</summary>
        public List<AssetUserRelation> GetAssetUserRelations(int assetId, RelationType kind, bool oldestFirst, string userFilter)
        {
            IEnumerable<AssetUserRelation> relations = _repository.GetAssetUserRelations(assetId);
            if (!string.IsNullOrEmpty(userFilter))
                relations = relations.Where(r => (r.Userdomain + "\\" + r.Username).IndexOf(userFilter, StringComparison.OrdinalIgnoreCase) >= 0);
            if (!oldestFirst)
                relations = relations.Reverse();
            return relations.ToList();
        }

        /// <summary>The relation types; one table serves asset and user relations, so every kind gets them all.</summary>
        public List<AssetRelationType> GetAssetRelationTypes(RelationType kind) => _repository.GetAssetRelationTypes();
    }
}
