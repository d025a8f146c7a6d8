namespace PrineMex.Domain.Scanning
{
    public partial class ScanningAsset
    {
        public ScanningAsset()
        {
        }

        /// <summary>
        /// An asset whose scanned hardware facts are normalised by the given translator (the scan configuration, or the
        /// test tool's DummyTranslator that keeps them as scanned).
        /// </summary>
        public ScanningAsset(IDataTranslator dataTranslator)
        {
            DataTranslator = dataTranslator;
        }

        public IDataTranslator DataTranslator { get; }
    }
}
