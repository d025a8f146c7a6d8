namespace Ralvorix.OT.BL.Interfaces
{
    using Ralvorix.OT.Models;
    using System.IO;

    /// <summary>
    /// Interface of RequestVariableHandler.
    /// </summary>
    internal interface IRequestVariableHandler
    {
        /// <summary>
        /// Method to fill RequestVariable class based on the request params.
        /// </summary>
        /// <param name="data">The parameters that come with the request object</param>
        /// <returns>RequestVariable</returns>
        RequestVariable FillRequestVariable(Stream data, string userHostAddress);
    }
}
