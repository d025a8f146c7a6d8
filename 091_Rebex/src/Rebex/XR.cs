using Rebex.IO;
using System.Collections.Generic;

namespace Rebex
{
    /// <summary>
    /// List of file operation managers.
    /// </summary>
    internal class XR : List<FR>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public XR()
        {
        }

	    /// <summary>
	    /// Starts the list holding the single given manager.
	    /// </summary>
	    public XR(FR fileOperationPrimitive)
	    {
	        Add(fileOperationPrimitive);
	    }
    }
}
