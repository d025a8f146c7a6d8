using System.Collections.Generic;
using System.Runtime.Versioning;

namespace PrineMex.BL.BriviVel;
/// <summary>
/// Provides formatted results for the Scanning Queue.
/// </summary>
public interface IScanningQueueManager
{
	/// <summary>
	/// Generates an html visualisation of the current Scanning Queue, labels and size.
	/// Can be used for debugging and for the http interface.
	/// </summary>
	string GenerateScanningQueuePage();

	/// <summary>
	/// Generates a list of the current Scanning Queue items, uncompressed to be easier analysed.
	/// Can be used for debugging and for the http interface.
	/// </summary>
	string GenerateScanningCache();

}
