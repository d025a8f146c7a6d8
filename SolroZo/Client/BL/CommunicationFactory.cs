/*
 * Opens a communication channel to the server or relay and retries on a fixed delay until an
 * endpoint is reachable or the retries run out. Each attempt calls Comm.CreateReachableEndPoint
 * with the same arguments, and the calling thread is blocked during every wait.
 */
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Client.SA.InternalCommunication;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Server.Domain.Enum;
using System;
using System.Threading;

namespace Ralvorix.Echo.Client.BL
{
    public class CommunicationFactory : ICommunicationFactory
    {
        public ICommunicationSender CreateCommunication(IConfigSettings settings, Guid agentKey, Guid assetId, string relayUrl, OperatingSystemFamily operatingSystem, bool relayOnly)
        {
            var attempts = 0;
            var comm = Comm.CreateReachableEndPoint(settings.UrlList, relayUrl, assetId, agentKey, operatingSystem, relayOnly);
            
            // At least one retry is made even when RetrySendAttempts is zero or negative; with 3
            // attempts and a RetrySendTime of 2, there are four tries and up to six minutes of
            // sleep.
            while (comm == null && attempts < Math.Max(settings.RetrySendAttempts, 1)) {
                attempts++;
                Thread.Sleep(TimeSpan.FromMinutes(settings.RetrySendTime));
                comm = Comm.CreateReachableEndPoint(settings.UrlList, relayUrl, assetId, agentKey, operatingSystem, relayOnly);
            }

            // A null result here always follows at least one retry and leaves attempts at
            // max(RetrySendAttempts, 1), so this throws and a null channel is never returned.
            if (comm == null && attempts != 0 && attempts >= settings.RetrySendAttempts) {
                Log.Verbose("Unable to connect to server/relay.");
                throw EchoClientException.CouldNotCreateCommunicationChannel();
            }            

            return comm;
        }
    }
}
