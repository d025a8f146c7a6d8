namespace LS.Models.InfoBlocks
{
    /// <summary>
    /// A fixed info block that InfoBlock.aspx shows by its id ("static=" in its address), numbered from 1.
    /// </summary>
    public class StaticInfoBlock
    {
        /// <summary>The asset-recognition (CDR) banner of the Asset Radar log reports.</summary>
        public static readonly StaticInfoBlock CdrIsDisabled = new StaticInfoBlock(1);

        /// <summary>The website settings' multi-factor sign-in notice, shown while the installation isn't linked to the cloud.</summary>
        public static readonly StaticInfoBlock MultiFactorAuthentication = new StaticInfoBlock(2);

        /// <summary>The all-assets page's banner while assets wait for recognition.</summary>
        public static readonly StaticInfoBlock CdrScanningInProgress = new StaticInfoBlock(3);

        public int InfoBlockId { get; }

        private StaticInfoBlock(int infoBlockId)
        {
            InfoBlockId = infoBlockId;
        }
    }
}
