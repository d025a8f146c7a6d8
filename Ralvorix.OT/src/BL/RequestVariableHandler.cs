/*
 * Reads a multipart form body and extracts what the request handler needs: the action the client
 * asked for and, if present, the uploaded scan file stream. The action starts as NoAction and
 * becomes InvalidAction when the field exists but names no known action. A parsing exception is
 * logged, and the partly filled object is still returned, so the method returns a non-null value
 * on every path.
 */
namespace Ralvorix.OT.BL
{
    using Ralvorix.OT.BL.Interfaces;
    using Ralvorix.OT.Models;
    using Ralvorix.OT.Models.Enums;
    using PrineMex.Logging;
    using PrineMex.Utilities.Exceptions;
    using PrineMex.Utilities.HttpMultipartParser;
    using System;
    using System.IO;

    /// <summary>
    /// Class to make sure all relevant variables are set.
    /// </summary>
    internal class RequestVariableHandler : IRequestVariableHandler
    {
        /// <summary>
        /// Method to fill RequestVariable class based on the request params.
        /// </summary>
        /// <param name="data">The parameters that come with the request object</param>
        /// <returns>RequestVariable</returns>
        public RequestVariable FillRequestVariable(Stream data, string userHostAddress)
        {
            // NoAction is the value that remains when parsing throws before the action is read.
            RequestVariable requestVariable = new RequestVariable()
            {
                Action = RequestAction.NoAction
            };

            try
            {
                // Parse multipart form data from the request
                MultipartFormDataParser parser = new MultipartFormDataParser(data);

                // Find the action from the data stream
                // Check if action is set before stepping in
                if (!parser.Parameters.ContainsKey(RequestParam.Action.ToString()))
                {
                    requestVariable.Action = RequestAction.NoAction;
                    Logger.DBG(userHostAddress);
                    Logger.DBG("No action parameter found while filling variables...");
                }
                else
                {
                    // Read the action
                    string actionString = parser.Parameters[RequestParam.Action.ToString()].Data;
                    // Case is ignored, so hello and HELLO both give Hello. Enum.TryParse also
                    // accepts numeric strings: 2 parses to Hello, 1 to InvalidAction, and 7 to an
                    // undefined value that matches no branch in the handler's switch.
                    if (Enum.TryParse(actionString, ignoreCase: true, out RequestAction action))
                    {
                        requestVariable.Action = action;
                    }
                    else
                    {
                        requestVariable.Action = RequestAction.InvalidAction;
                        Logger.DBG(userHostAddress);
                        Logger.DBG("Not a valid action: " + actionString + " while filling variables...");
                    }
                }

                // Check if scan is set
                if (parser.Files.FindIndex(x => x.Name == RequestFile.Scan.ToString()) >= 0)
                {
                    // Only the first file part named Scan is used; the handler later casts its
                    // stream to MemoryStream.
                    requestVariable.ScanFile = parser.Files.Find(x => x.Name == RequestFile.Scan.ToString()).Data;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error filling DalteLor variables: " + e.GetInnermostExceptionMessage(), e);
            }

            return requestVariable;
        }
    }
}
