namespace Ralvorix.Lookups.MacBlackList
{
    public interface IMacAddressBlackListFilter
    {
        void AddCustomPatterns(IEnumerable<string> patterns);

        bool IsMatch(string mac);
    }
}
