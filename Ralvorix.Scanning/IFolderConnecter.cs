using System.Linq;
using System.Security;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// Contract for opening and closing a connection to a remote share. Results are plain integer
    /// codes, not exceptions.
    /// </summary>
    public interface IFolderConnecter
    {
        /// <summary>
        /// Returns an integer status code; FailErrorMsg turns a failed code into text.
        /// </summary>
        int Connect(string remotePath, string userName, SecureString password, string assetName);

        int Connect(IAsset myAsset);

        /// <summary>
        /// Use error integer value because I'll inherited this class from NetInterOp library
        /// where NativeMethod object not it allowed
        /// </summary>
        string FailErrorMsg(int errorValue);

        /// <summary>
        /// Takes the same path that was passed to Connect.
        /// </summary>
        void Dispose(string path);

        /// <summary>Whether the last connection has been released by Dispose.</summary>
        bool IsConnectionDisposed { get; }
    }
}
