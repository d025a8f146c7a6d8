/*
 * Cache entry for an organizational-unit path, keyed by the path as normalized with FixAdsiPath in
 * the constructor.
 */
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAsOUCachedRow : ICachedData<string>
    {
        private string organizatinalUnit;

        public TsysAsOUCachedRow(string ou)
        {
            // Id returns exactly this normalized value, so paths that normalize alike share an Id.
            OrganizatinalUnit = ou.FixAdsiPath();
        }

        public string Id
        {
            get
            {
                return organizatinalUnit;
            }
        }

        private string OrganizatinalUnit
        {
            set
            {
                organizatinalUnit = value;
            }
        }
    }
}
