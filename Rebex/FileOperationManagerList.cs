using Rebex.IO;
using System.Collections.Generic;

namespace Rebex
{
    /// <summary>
    /// List of file operation managers.
    /// </summary>
    internal class FileOperationManagerList : List<FileOperationManager>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileOperationManagerList()
        {
        }

	    /// <summary>
	    /// Starts the list holding the single given manager.
	    /// </summary>
	    public FileOperationManagerList(FileOperationManager fileOperationPrimitive)
	    {
	        Add(fileOperationPrimitive);
	    }
    }
}
