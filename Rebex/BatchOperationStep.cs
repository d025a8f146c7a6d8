namespace Rebex
{
	/// <summary>
	/// A step of a batch file operation (traversal, delete, transfer); BatchOperationHelper turns it into the public
	/// progress states.
	/// </summary>
	internal enum BatchOperationStep
	{
		/// <summary>Retrieving the directory hierarchy.</summary>
		HierarchyRetrieving = 1,
		/// <summary>Hierarchy retrieved.</summary>
		HierarchyRetrieved,
		/// <summary>Retrieving a directory.</summary>
		DirectoryRetrieving,
		/// <summary>Directory retrieved.</summary>
		DirectoryRetrieved,
		/// <summary>A file is being processed (deleted or transferred).</summary>
		FileProcessing,
		/// <summary>A file has been transferred.</summary>
		FileTransferred,
		/// <summary>A file has been deleted.</summary>
		FileDeleted,
		/// <summary>A directory is being processed.</summary>
		DirectoryProcessing,
		/// <summary>A directory has been deleted.</summary>
		DirectoryDeleted,
		/// <summary>A block of file data has been processed.</summary>
		DataBlockProcessed,
		/// <summary>The operation is complete.</summary>
		Completed,
	}
}
