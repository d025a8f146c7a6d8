/*
 * Runs one service operation per call over a fresh channel. It gets a channel for contract type T
 * from a ChannelFactoryManager at the stored URL, runs the caller's handler on it, then closes the
 * channel, or aborts it if closing fails. The two overloads differ only in whether the handler
 * returns a value, and exceptions from the handler still propagate after the cleanup runs.
 */
using System;
using System.ServiceModel;

namespace Ralvorix.Echo.Client.SA.Wcf
{
    /// <summary>
    /// Wcf service invoker.
    /// </summary>
    public class WcfServiceInvoker: IServiceInvoker
    {
        private readonly string _url;

        /// <summary>
        /// A new manager on each access costs little, because the factory cache and certificate
        /// hook it uses are static.
        /// </summary>
        private static ChannelFactoryManager FactoryManager
        {
            get
            {
                return new ChannelFactoryManager();
            }
        }

        /// <summary>
        /// With no URL, the manager has no address, and channel creation throws
        /// InvalidOperationException.
        /// </summary>
        public WcfServiceInvoker(string url = null)
        {
            _url = url;
        }
        

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <returns>The service result.</returns>
        /// <param name="invokeHandler">Invoke handler.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <typeparam name="R">The 2nd type parameter.</typeparam>
        public R InvokeService<T, R>(Func<T, R> invokeHandler) where T : class
        {
            
            // We need to remove the interface char
            // For example:
            // IMyService ->
            // EndpointConfiguration = MyService
            string endpointConfiguration = typeof(T).Name.Substring(1);
            
            // For IEchoService the name becomes "EchoService"; it serves only as part of the
            // factory cache key and in error text.
            var service = FactoryManager.CreateChannel<T>(endpointConfigurationName: endpointConfiguration, endpointAddress: _url);
            var channel = (ICommunicationObject)(object)service;
            try
            {
                //we need to get the result here, because likely after finally it's not availiable anymore
                return invokeHandler(service);
            }
            finally
            {
                try
                {
                    // A faulted channel is skipped here because the manager's Faulted handler
                    // already closes or aborts it.
                    if (channel.State != CommunicationState.Faulted)
                        channel.Close();
                }
                catch
                {
                    // If Close throws, Abort releases the channel without waiting.
                    channel.Abort();
                }

            }
        }




        public void InvokeService<T>(Action<T> invokeHandler) where T : class
        {
            // We need to remove the interface char
            // For example:
            // IMyService ->
            // EndpointConfiguration = MyService
            string endpointConfiguration = typeof(T).Name.Substring(1);

            var service = FactoryManager.CreateChannel<T>(endpointConfigurationName: endpointConfiguration, endpointAddress: _url);
            var channel = (ICommunicationObject)(object)service;
            try
            {
                // Any exception from the handler still propagates once the finally block has
                // closed the channel.
                invokeHandler(service);
            }
            finally
            {
                try
                {
                    if (channel.State != CommunicationState.Faulted)
                        channel.Close();
                }
                catch
                {
                    channel.Abort();
                }

            }
        }
    }
}
