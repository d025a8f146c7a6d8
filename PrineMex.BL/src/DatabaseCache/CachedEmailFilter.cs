/*
 * Holds one cached email filter: an id, a filter type and the filter text. The id doubles as the
 * cache key from ICachedData, and the constructor sets all three values.
 */
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class CachedEmailFilter : ICachedData<int>
    {
        #region ICachedData Members

        /// <summary>
        /// Backing field for Id, which serves as the cache key.
        /// </summary>
        private int emailFilter;

        public int Id
        {
            get { return emailFilter; }
            set { emailFilter = value; }
        }

        #endregion

        private FilterType type;
        private string filter;

        public FilterType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public CachedEmailFilter(int id, FilterType type, string filter)
        {
            this.Id = id;
            this.Type = type;
            this.Filter = filter;
        }
    }
}
