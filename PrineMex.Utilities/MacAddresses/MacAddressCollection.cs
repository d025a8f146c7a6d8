/*
 * Exposes a caller-supplied string chain as an IMacAddressCollection by passing GetFirst,
 * AddFirst, AddLast and both enumerators straight to it. Entries are neither cleaned nor checked
 * here. Their order and contents are whatever the inner chain keeps.
 */
using PrineMex.Utilities.Collections.Chains;
using System.Collections;
using System.Collections.Generic;

namespace PrineMex.Utilities.MacAddresses
{
    public class MacAddressCollection : IChain<string>, IMacAddressCollection
    {
        private readonly IChain<string> _internalChain;

        public MacAddressCollection(IChain<string> chain)
        {
            _internalChain = chain;
        }

        public string GetFirst()
        {
            var result = _internalChain.GetFirst();
            return result;
        }

        public void AddFirst(string obj)
        {
            _internalChain.AddFirst(obj);
        }

        public void AddLast(string obj)
        {
            _internalChain.AddLast(obj);
        }

        public IEnumerator<string> GetEnumerator()
        {
            IEnumerator<string> enumerator = _internalChain.GetEnumerator();
            return enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            IEnumerator enumerator = _internalChain.GetEnumerator();
            return enumerator;
        }
    }
}
