namespace PrineMex.IBL
{
    public interface IJsonImportManager
    {
        void ImportSccmFile(string filePath);
        void ImportExchangeFile(string filePath);
        void ImportChromeOsFile(string filePath);
        void ImportAirWatchFile(string filePath);
    }
}
