namespace Rebex
{
	/// <summary>
	/// A step of a batch file operation (traversal, delete, transfer); BatchOperationHelper turns it into the public
	/// progress states.
	/// </summary>
	internal enum BatchOperationStep
	{
		/// <summary>Retrieving the directory hierarchy.</summary>
		D = 1,
		/// <summary>Hierarchy retrieved.</summary>
		C,
		/// <summary>Retrieving a directory.</summary>
		M,
		/// <summary>Directory retrieved.</summary>
		DC,
		/// <summary>A file is being processed (deleted or transferred).</summary>
		A,
		/// <summary>A file has been transferred.</summary>
		J,
		/// <summary>A file has been deleted.</summary>
		I,
		/// <summary>A directory is being processed.</summary>
		U,
		/// <summary>A directory has been deleted.</summary>
		B,
		/// <summary>A block of file data has been processed.</summary>
		Z,
		/// <summary>The operation is complete.</summary>
		OC,
	}
}
