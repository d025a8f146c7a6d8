namespace PrineMex.Utilities.MacAddresses
{
    public interface IMacAddressCollection : IEnumerable<string>
    {
        string GetFirst();
        void AddFirst(string obj);
        void AddLast(string obj);
    }
}
