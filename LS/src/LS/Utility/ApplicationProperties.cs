namespace LS.Utility
{
    /// <summary>Settings of the console that the pages switch their layout on.</summary>
    public static class ApplicationProperties
    {
        /// <summary>Whether the new menu layout is on (TsysCustomLayout.UiModernization, set on the web users configuration page).</summary>
        public static bool IsUiModernizationEnabled()
        {
            var layout = DB.ExecuteDataset("SELECT TOP 1 UiModernization FROM TsysCustomLayout", true);
            return layout.Rows.Count > 0 && Utils.FixDbNull<bool>(layout.Rows[0]["UiModernization"]);
        }
    }
}
