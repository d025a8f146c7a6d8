namespace LS.Enums
{
    /// <summary>
    /// The feature the Exchange user tab (UserExchange.aspx) names when it runs
    /// FeatureError.aspx?assetpage=1&amp;feature=N without feature access: the tab shows Exchange
    /// data, so its number is FeatureErrorType.Exchange.
    /// </summary>
    public enum CompanyResourceType
    {
        Computers = FeatureErrorType.Exchange
    }
}
