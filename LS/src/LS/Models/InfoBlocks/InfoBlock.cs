namespace LS.Models.InfoBlocks
{
    /// <summary>A notice block of the console's pages (InfoBlock.aspx): its colour, icon, texts and link.</summary>
    public class InfoBlock
    {
        public int InfoBlockId { get; set; }
        public string Color { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        /// <summary>HTML; {0} stands for the site's path prefix.</summary>
        public string Description { get; set; }
        public string Url { get; set; }
        public string Link { get; set; }
        /// <summary>A static block is the console's own and can't be dismissed.</summary>
        public bool IsStatic { get; set; }
        public bool IsGlobal { get; set; }
    }
}
