using System;

namespace LS.Models.Assets
{
    /// <summary>A relation between two assets (tblAssetRelations) with the other asset and the type's name as seen from the
    /// asset shown (the type's Name for a child, its ReverseName for a parent).</summary>
    public class AssetRelation
    {
        public int RelationID { get; set; }
        public int ParentAssetID { get; set; }
        public int ChildAssetID { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
        public string TypeIcon { get; set; }
        public int OtherAssetID { get; set; }
        public string OtherAssetName { get; set; }
        public string Comments { get; set; }
    }

    /// <summary>A relation between an asset and a user (tblAssetUserRelations).</summary>
    public class AssetUserRelation
    {
        public int RelationID { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
        public string TypeIcon { get; set; }
        public DateTime? StartDate { get; set; }
        public string Comments { get; set; }
    }

    /// <summary>A relation type (tsysAssetRelationTypes).</summary>
    public class AssetRelationType
    {
        public int RelationTypeID { get; set; }
        public string Name { get; set; }
        public string ReverseName { get; set; }
        public string RelationTypeIcon16 { get; set; }
    }
}
