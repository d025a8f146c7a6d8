/*
 * Turns one incoming HTTP request body into a status code on the supplied response. The body is
 * first parsed into a RequestVariable, and its Action picks the branch. Hello is a liveness check
 * answered with 200. ScanData decompresses the uploaded scan and passes it to the manager, which
 * yields 200 when the scan is stored and 204 otherwise. Missing or unknown actions get 204, and
 * any exception in a branch is logged with the caller's address and answered with 500. The same
 * response object is returned, with only its status code set here.
 */
namespace Ralvorix.OT.BL
{
    using System;
    using System.IO;
    using Ralvorix.OT.BL.Interfaces;
    using Ralvorix.OT.Models;
    using Ralvorix.OT.Models.Enums;
    using PrineMex.Logging;
    using PrineMex.Utilities.Exceptions;
    using PrineMex.Utilities.Zipping;
    using System.Net;

    internal class OtRequestHandler : IOtRequestHandler
    {
        private readonly IRequestVariableHandler _requestVariableHandler;
        private readonly IOtManager _otManager;

        public OtRequestHandler(IOtManager otManager, IRequestVariableHandler requestVariableHandler)
        {
            _otManager = otManager ?? throw new ArgumentNullException(nameof(otManager));
            _requestVariableHandler = requestVariableHandler ?? throw new ArgumentNullException(nameof(requestVariableHandler));
        }

            public HttpListenerResponse HandleOtRequest(Stream data, HttpListenerResponse response, string userHostAddress)
            {
            Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, $"Parsing variables from request.", LoggingType.Info);
            RequestVariable requestVariable = _requestVariableHandler.FillRequestVariable(data, userHostAddress);

            // 204 also marks an unusable request, so a client cannot tell from the status alone
            // whether nothing was parsed or nothing was stored.
            if (requestVariable == null)
            {
                response.StatusCode = (int)HttpStatusCode.NoContent;
                return response;
            }


            try
            {
                switch (requestVariable.Action)
                {
                    case RequestAction.Hello:
                        response.StatusCode = (int)HttpStatusCode.OK;
                        break;

                    case RequestAction.ScanData:
                        Logger.LogSection(LogSection.OT, LogLevel.Debug, $"Saving OT scan result.", LoggingType.Info);
                        // The scan part must be a MemoryStream holding zipped bytes. If it is
                        // another stream type, the cast throws; if it is absent, the null cast
                        // gives null and ToArray throws. Either way the catch answers 500.
                        byte[] unzippedScanResult = ZippingUtils.UnZip(((MemoryStream)requestVariable.ScanFile).ToArray());
                        if (_otManager.ProcessOtFile(unzippedScanResult))
                        {
                            response.StatusCode = (int)HttpStatusCode.OK;
                        }
                        else
                        {
                            response.StatusCode = (int)HttpStatusCode.NoContent;
                        }

                        break;

                    case RequestAction.NoAction:
                    case RequestAction.InvalidAction:
                        response.StatusCode = (int)HttpStatusCode.NoContent;
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(userHostAddress + " " + e.GetInnermostExceptionMessage(), e);
                response.StatusCode = (int)HttpStatusCode.InternalServerError;
            }

            return response;
        }
    }
}
