namespace LS.Enums
{
    /// <summary>
    /// The licensed features the DalteLor relay page names when it runs FeatureError.aspx?feature=N:
    /// the numbers are those of FeatureErrorType (the cloud relay configuration page, of the same
    /// code-behind, links feature 17).
    /// </summary>
    public enum Features
    {
        Relay = FeatureErrorType.DalteLorConfig
    }
}
