/*
 * An exception for scraping failures that carries four read-only flags, set once by the
 * constructor. Its Message also includes the inner exception's message when there is one.
 */
using System;

namespace Ralvorix.WarrantyScanning
{
    public class ScrapingException : Exception
    {
        /// <summary>
        /// Only incomplete must be given; logException and requestSent default to true and
        /// rateLimited to false.
        /// </summary>
        public ScrapingException(string message, Exception innerEx, bool incomplete, bool logException = true, bool rateLimited = false, bool requestSent = true) : base(message, innerEx)
        {
            this.incomplete = incomplete;
            this.logException = logException;
            this.rateLimited = rateLimited;
            this.requestSent = requestSent;
        }

        public override string Message
        {
            get
            {
                // With no inner exception the suffix is empty, so Message equals the base message.
                // Otherwise, a string from MessageText.adr joins the base message to the inner
                // exception's message.
                string text = (base.InnerException == null) ? string.Empty : MessageText.adr(-142845678) + base.InnerException.Message;
                return base.Message + text;
            }
        }

        public bool Incomplete
        {
            get
            {
                return this.incomplete;
            }
        }

        public bool LogException
        {
            get
            {
                return this.logException;
            }
        }

        public bool RateLimited
        {
            get
            {
                return this.rateLimited;
            }
        }

        public bool RequestSent
        {
            get
            {
                return this.requestSent;
            }
        }

        private readonly bool incomplete;

        private readonly bool logException;

        private readonly bool rateLimited;

        private readonly bool requestSent;
    }
}
