using System.Collections.Generic;
using System.Data;
using LS.Models.Assets;

namespace LS.DAL
{
    public class AssetRelationRepository
    {
        private const string RelationColumns = @"tblAssetRelations.RelationID, tblAssetRelations.ParentAssetID, tblAssetRelations.ChildAssetID,
            tblAssetRelations.Type, tblAssetRelations.Comments, tblAssets.AssetID AS OtherAssetID, tblAssets.AssetName AS OtherAssetName,
            tsysAssetRelationTypes.RelationTypeIcon16 AS TypeIcon";

        /// <summary>The relations in which the asset is the child: the parent, under the type's reverse name.</summary>
        public List<AssetRelation> GetParentRelations(int assetId)
        {
            return Utils.DataTableToList<AssetRelation>(DB.ExecuteDataset("SELECT " + RelationColumns + @", tsysAssetRelationTypes.ReverseName AS TypeName
                FROM tblAssetRelations INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetRelations.ParentAssetID
                LEFT OUTER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetRelations.Type
                WHERE tblAssetRelations.ChildAssetID = @assetid ORDER BY tblAssets.AssetName", DB.NewDBParameter("@assetid", assetId)));
        }

        /// <summary>The relations in which the asset is the parent: the child, under the type's name.</summary>
        public List<AssetRelation> GetChildRelations(int assetId)
        {
            return Utils.DataTableToList<AssetRelation>(DB.ExecuteDataset("SELECT " + RelationColumns + @", tsysAssetRelationTypes.Name AS TypeName
                FROM tblAssetRelations INNER JOIN tblAssets ON tblAssets.AssetID = tblAssetRelations.ChildAssetID
                LEFT OUTER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetRelations.Type
                WHERE tblAssetRelations.ParentAssetID = @assetid ORDER BY tblAssets.AssetName", DB.NewDBParameter("@assetid", assetId)));
        }

        public List<AssetUserRelation> GetAssetUserRelations(int assetId)
        {
            return Utils.DataTableToList<AssetUserRelation>(DB.ExecuteDataset(@"SELECT tblAssetUserRelations.RelationID, tblAssetUserRelations.Username,
                    tblAssetUserRelations.Userdomain, tblAssetUserRelations.Type, tblAssetUserRelations.StartDate, tblAssetUserRelations.Comments,
                    tsysAssetRelationTypes.Name AS TypeName, tsysAssetRelationTypes.RelationTypeIcon16 AS TypeIcon
                FROM tblAssetUserRelations LEFT OUTER JOIN tsysAssetRelationTypes ON tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type
                WHERE tblAssetUserRelations.AssetID = @assetid ORDER BY tblAssetUserRelations.StartDate", DB.NewDBParameter("@assetid", assetId)));
        }

        public List<AssetRelationType> GetAssetRelationTypes()
        {
            return Utils.DataTableToList<AssetRelationType>(DB.ExecuteDataset("SELECT RelationTypeID, Name, ReverseName, RelationTypeIcon16 FROM tsysAssetRelationTypes ORDER BY Name"));
        }
    }
}
