namespace LS.Models.InfoBlocks
{
    /// <summary>The notice blocks of InfoBlock.aspx.</summary>
    public static class InfoBlocks
    {
        /// <summary>
        /// How a block is shown (InfoBlock.aspx's "type"). Only Icon is named (the website settings' multi-factor notice);
        /// the pages also pass 0 and 3.
        /// </summary>
        public enum DisplayType
        {
            Icon = 1
        }
    }
}
