/*
 * Keeps at most one Duplicate per AssetId, favouring the one with the larger MacCount, and
 * enumerates the kept entries in the order they were stored.
 */
using System.Collections;
using System.Collections.Generic;

namespace PrineMex.BL.DuplicateMerging
{
    public class DuplicateList : IEnumerable<Duplicate>
    {
        private readonly List<Duplicate> _collection;

        public DuplicateList()
        {
            _collection = new List<Duplicate>();
        }

        public void Add(Duplicate duplicate)
        {
            var add = true;

            // Walks backwards so RemoveAt does not shift the indexes still to be visited.
            for (var i = _collection.Count - 1; i >= 0; i--)
            {
                var d = _collection[i];
                if (d.AssetId != duplicate.AssetId) continue;
                // On equal MacCount the stored entry wins, so a later duplicate with the same
                // count is dropped.
                if (d.MacCount >= duplicate.MacCount)
                    add = false;
                else
                    _collection.RemoveAt(i);
            }

            if (add) _collection.Add(duplicate);
        }

        public IEnumerator<Duplicate> GetEnumerator()
        {
            return _collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collection.GetEnumerator();
        }
    }
}
