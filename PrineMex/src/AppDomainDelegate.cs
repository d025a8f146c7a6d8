using System;

namespace PrineMex
{
    /// <summary>
    /// Used to manage service lifetime when running in-process
    /// </summary>
    public class AppDomainDelegate : MarshalByRefObject
    {
        /// <summary>
        /// Created on the first Start and reused by later calls, so a Stop followed by Start
        /// restarts the same instance.
        /// </summary>
        private PrineMex _instance;

        /// <summary>
        /// Ensures that the instance lives as long as the host application it is loaded into.
        /// </summary>
        /// <returns>null, which means to live forever</returns>
        public override object InitializeLifetimeService()
        {
            // live forever
            return null;
        }

        public void Start()
        {
            if (_instance == null)
            {
                _instance = new PrineMex();
            }
            _instance.Start();
        }

        public void Stop()
        {
            // Does nothing if Start was never called.
            _instance?.Stop();
        }
    }
}
