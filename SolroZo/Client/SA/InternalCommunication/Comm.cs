/*
 * Entry point for agent-to-client communication. Thin wrappers forward posts and URL probes to
 * PrivateComm, and CreateReachableEndPoint chooses how the agent will talk to a given asset. It
 * tries each direct endpoint in turn, https first and then http, and returns an
 * InternalCommunicationSender for the first one whose probe succeeds. If none answers, or relay
 * mode is forced, it falls back to a RelayCommunicationSender over an AssetServiceAgent, which
 * needs a non-empty agent key. It returns null when no network interface is up or when neither
 * route is possible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using PrineMex.Utilities.HttpMultipartParser;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain.Enum;
using Newtonsoft.Json;

namespace Ralvorix.Echo.Client.SA.InternalCommunication
{
	public static class Comm
	{
        
		public static MultipartFormDataParser Send(string url, RequestAction action, Dictionary<RequestParam, string> parameters = null, Dictionary<RequestFile, byte[]> files = null, CookieContainer cookieJar = null)
		{
            return PrivateComm.PostAndGetParser(url, action, parameters, files, cookieJar);
		}

        /// <summary>
        /// URL check.
        /// </summary>
        /// <param name="url">URL path.</param>
        public static bool UrlCheck(string url,Guid agentKey)
        {
            return PrivateComm.UrlCheck(url,agentKey);
        }

	    /// <summary>
	    /// Using the list of endpoints and their relayEndpoint, creates a sender which is suited for communication between Agent and Client/Relayservice 
	    /// </summary>
	    /// <param name="endpoints"></param>
	    /// <param name="relayEndpoint">RelayEndpoint used when Direct Connection is not available</param>
	    /// <param name="assetId">The assets id if it's a Client connection</param>
	    /// <param name="agentKey">The agents Key</param>
        /// <param name="operatingSystem">A local operating system family</param>
	    /// <param name="relayOnly">Does it always use the Relay Communication Sender? like when another relayservice is involved </param>
	    /// <returns></returns>
        public static ICommunicationSender CreateReachableEndPoint(List<string> endpoints, string relayEndpoint, Guid assetId,Guid agentKey, OperatingSystemFamily operatingSystem,bool relayOnly)
	    {
	       
	        
	        if (assetId != Guid.Empty)
	            Log.Info($"CreateReachableEndPoint for {assetId}");

            // Checked before any probing, so an offline machine gets null at once instead of a
            // probe against every endpoint.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {

                Log.Error("Endpoint not created: No networkinterface available");
                return null;
            }
            if (!relayOnly)
	        {

                var secureEndpoints = endpoints.Select(s => s.Replace("https://", "http://")).ToList();
                endpoints.AddRange(secureEndpoints); // we put the "http" uri's last, so they will get checked last

                 foreach (var endpoint in endpoints)
                 {
                    
                     
                    

                     // The probe targets the endpoint with /daltelor appended, and the returned
                     // sender is built on that same URL.
                     var masterUrl = $"{endpoint}/daltelor";
                     //check if url is working
                     if (!UrlCheck(masterUrl, Guid.Empty))
                     {
                         Log.Warning("Connection to url " + masterUrl+ " failed");
                         continue;
                     }
                     Log.Verbose("Created InternalCommunicationSender to URL "+ masterUrl +" " );
                     // Returns on the first reachable URL; later endpoints are not tried.
                     return new InternalCommunicationSender(masterUrl, assetId, operatingSystem);
                 }
	        }
            // Reached when relayOnly is set or every direct probe failed. The relay route needs
            // the agent key, so without one the method returns null.
            if (agentKey != Guid.Empty)
	        {
                Log.Verbose("Created RelayCommunicationSender to URL " + relayEndpoint + " ");
                return new RelayCommunicationSender(new AssetServiceAgent(relayEndpoint), agentKey,assetId, operatingSystem);
	        }
	        Log.Warning("Connection to Relay is skipped because no AgentKey is present");
            return null;
            
        }
	}
}
