/*
 * Declares nine import methods, one per scan source, each taking only the path of the file to read
 * and returning nothing.
 */
namespace PrineMex.IBL
{
    public interface IFileImportManager
    {
        void ImportSccmFile(string filePath);
        void ImportExchangeFile(string filePath);
        void ImportChromeOsFile(string filePath);
        void ImportVMwareWorkspaceOneUemFile(string filePath);
        void ImportIntuneFile(string filePath);
        void ImportDalteLor(string filePath);
        void ImportAzureFile(string filePath);
        void ImportBriviVel(string filePath);
        void ImportVcenter(string filePath);
    }
}
