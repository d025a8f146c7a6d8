using System;
using System.Collections.Generic;
using System.Linq;

namespace LS
{
    /// <summary>
    /// The report editor sessions (query builder ids) a web user holds: the editor page takes one when it opens and
    /// frees it when it is left (EditReportActions freeaqb); an id whose page has sent no heartbeat for
    /// <see cref="Lapse"/> is free again. Only <see cref="MaxPossibleAqbIds"/> can be held at the same time.
    /// </summary>
    public class AqbIdStore
    {
        // The page sends its heartbeat every 20 seconds.
        public int MaxPossibleAqbIds = 3;
        public static readonly TimeSpan Lapse = TimeSpan.FromSeconds(60);

        private readonly Dictionary<string, DateTime> _ids = new Dictionary<string, DateTime>();

        /// <summary>How many ids can still be taken.</summary>
        public int Available
        {
            get { lock (_ids) { DropLapsed(); return MaxPossibleAqbIds - _ids.Count; } }
        }

        /// <summary>A new id, or null when the user already holds the most ids allowed.</summary>
        public string Take()
        {
            lock (_ids)
            {
                DropLapsed();
                if (_ids.Count >= MaxPossibleAqbIds) return null;
                var id = Guid.NewGuid().ToString("N");
                _ids[id] = DateTime.UtcNow;
                return id;
            }
        }

        /// <summary>Keeps a held id from lapsing.</summary>
        public void Heartbeat(string id)
        {
            lock (_ids) if (id != null && _ids.ContainsKey(id)) _ids[id] = DateTime.UtcNow;
        }

        public void Free(string id)
        {
            lock (_ids) if (id != null) _ids.Remove(id);
        }

        private void DropLapsed()
        {
            foreach (var id in _ids.Where(i => DateTime.UtcNow - i.Value > Lapse).Select(i => i.Key).ToList()) _ids.Remove(id);
        }
    }
}
