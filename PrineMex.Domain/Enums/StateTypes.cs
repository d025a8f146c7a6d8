namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The asset states the Chrome OS save gives an asset's custom row (tblAssetCustom.State): Normal is the active state.
    /// </summary>
    public static class StateTypes
    {
        public const int Normal = (int)State.Active;
    }
}
