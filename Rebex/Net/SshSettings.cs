using System;

namespace Rebex.Net
{
    /// <summary>
    /// Specifies various Ssh options specific to the Ssh client.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SshSettings
    {
        /// <summary>
        /// Initializes a new instance of the SshSettings class with default values.
        /// </summary>
        public SshSettings()
        {
            SshParameters = new SshParameters();
        }

        /// <summary>
        /// Creates a shallow copy of this object.
        /// </summary>
        public SshSettings Clone()
        {
            // Shallow copy: the clone shares the same SshParameters instance, so changing its
            // members affects both objects. Replace the property to separate them.
            return (SshSettings)MemberwiseClone();
        }


        /// <summary>
        /// Folds the boolean properties into one SshOptions flag set. Example: with only
        /// TryPasswordFirst and EnsureKeyAcceptable true, the result is TryPasswordFirst |
        /// EnsureKeyAcceptable.
        /// </summary>
        internal SshOptions ToSshOptions()
        {
            // Starting from None means every property left false contributes no flag.
            // RaiseEventsFromCurrentThread and SshParameters are not part of this mapping.
            var options = SshOptions.None;
            if (WaitForServerWelcomeMessage)
                options |= SshOptions.WaitForServerWelcomeMessage;
            if (TryPasswordFirst)
                options |= SshOptions.TryPasswordFirst;
            if (PostponeChannelClose)
                options |= SshOptions.PostponeChannelClose;
            if (EnableSignaturePadding)
                options |= SshOptions.EnableSignaturePadding;
            if (EnsureKeyAcceptable)
                options |= SshOptions.EnsureKeyAcceptable;
            return options;
        }

        /// <summary>
        /// Gets or sets a <see cref="SshParameters"/> object specifying various protocol settings.
        /// </summary>
        public SshParameters SshParameters { get; set; }

        /// <summary>
        /// Indicates whether Ssh events should be raised from the current thread
        /// or from the main WPF or Winforms thread if running within such an application.
        /// </summary>
        public bool RaiseEventsFromCurrentThread { get; set; }



        /// <summary>
        /// Contains the Ssh client-specific <see cref="SshOptions.WaitForServerWelcomeMessage"/> option.
        /// </summary>
        public bool WaitForServerWelcomeMessage { get; set; }

        /// <summary>
        /// Contains the Ssh client-specific <see cref="SshOptions.TryPasswordFirst"/> option.
        /// </summary>
        public bool TryPasswordFirst { get; set; }

        /// <summary>
        /// Contains the Ssh client-specific <see cref="SshOptions.PostponeChannelClose"/> option.
        /// </summary>
        public bool PostponeChannelClose { get; set; }

        /// <summary>
        /// Contains the Ssh client-specific <see cref="SshOptions.EnableSignaturePadding"/> option.
        /// </summary>
        public bool EnableSignaturePadding { get; set; }

        /// <summary>
        /// Contains the Ssh client-specific <see cref="SshOptions.EnsureKeyAcceptable"/> option.
        /// </summary>
        public bool EnsureKeyAcceptable { get; set; }
    }
}
