namespace Ralvorix.OT.Models.Enums
{
    /// <summary>
    /// Enumeration of all possible request file parameters.
    /// </summary>
    internal enum RequestFile
    {
        /// <summary>
        /// Enum of scan file parameter.
        /// </summary>
        Scan
    }
}
