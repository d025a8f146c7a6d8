namespace LS.Enums
{
    /// <summary>Which relations a relation query takes: any (None), or those of one kind. The relation types
    /// (tsysAssetRelationTypes) serve both kinds, so the kind selects no types.</summary>
    public enum RelationType
    {
        None = 0,
        AssetRelation = 1,
        UserRelation = 2
    }
}
