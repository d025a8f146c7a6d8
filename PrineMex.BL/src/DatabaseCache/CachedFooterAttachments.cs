/*
 * Holds one cached footer attachment: a filter type and a file name. The constructor does not set
 * the Id, so it stays 0 until it is assigned.
 */
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class CachedFooterAttachments : ICachedData<int>
    {
        #region ICachedData Members

        /// <summary>
        /// Backing field for Id, the key required by ICachedData. It defaults to 0.
        /// </summary>
        private int mId;

        public int Id
        {
            get { return mId; }
            set { mId = value; }
        }

        #endregion

        private FilterType type;
        private string filename;

        public FilterType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public CachedFooterAttachments(FilterType type, string filename)
        {
            this.Type = type;
            this.Filename = filename;
        }
    }
}
