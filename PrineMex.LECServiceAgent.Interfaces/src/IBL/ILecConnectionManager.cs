// Description:
// Responsible for (the workflows that) creating and storing the lec connection properties. This is also the 'walkaway' entry point.

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

/// <summary>
/// Entry point that loads connection details from a file.
/// </summary>
public interface ILecConnectionManager
{
    /// <summary>
    /// Read and parse a jsonfile in remote format into a LecConnetions Object
    /// </summary>
    void ImportLecConnectionDetails(string lecDetailsFilePath);
}
