using System;

namespace Rebex.Net
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TlsSession
    {
        internal TlsSession(string sessionId, byte[] serverDerivedKey, byte[] clientDerivedKey, DerivedKeyExtension serverDerivedKeyEx, DerivedKeyExtension clientDerivedKeyEx)
        {
            this.sessionId_ = sessionId;
            this.lastUsed_ = this.created_ = System.Environment.TickCount;

            serverDerivedKey_ = serverDerivedKey;
            clientDerivedKey_ = clientDerivedKey;
            CDKEx_ = clientDerivedKeyEx;
            SDKEx_ = serverDerivedKeyEx;
            restores_ = 0;
        }
        #region StaticHotList
        static private System.Collections.Hashtable hotList_ = new System.Collections.Hashtable();
        static private int lastGC_ = System.Environment.TickCount;
        #region properties
        internal string SessionId
        {
            get
            {
                return sessionId_;
            }
        }
        internal int LastUsed
        {
            get
            {
                return lastUsed_;
            }
        }
        internal int Created
        {
            get
            {
                return created_;
            }
        }
        #endregion

        internal void MarkRestored()
        {
            // Saturates instead of wrapping, so a resumed session never returns to a count of 0.
            if (restores_ < int.MaxValue)
                restores_++;
            lastUsed_ = System.Environment.TickCount;
        }
        internal static object SyncRoot { get { return hotList_.SyncRoot; } }
        internal static bool Contains(string sessionId)
        {
            lock (SyncRoot)
            {
                return hotList_.ContainsKey(sessionId);
            }
        }
        internal static void Add(string sessionId, TlsSession session)
        {
            lock (SyncRoot)
            {
                TlsSession old_session = hotList_[sessionId] as TlsSession;
                // A placeholder from Reserve has a null SessionId, so it may be replaced; a real session under
                // the same ID throws.
                if (old_session != null && old_session.SessionId != null)
                    throw new System.ArgumentException("This session was already added into session cache.");
                hotList_[sessionId] = session;
            }
        }
        internal static void Reserve(string sessionId) // used to avoid another tls handshake from thread
        {
            lock (SyncRoot)
            {
                // Add throws on a duplicate key, so only one caller can reserve a given session
                // ID.
                hotList_.Add(sessionId, new TlsSession(null, null,null, null, null));
            }
        }
        /// <summary>
        /// Each lookup counts as a resume and refreshes the last-used time; the result may be a
        /// placeholder with null SessionId and keys.
        /// </summary>
        internal static TlsSession Restore(string sessionId)
        {
            TlsSession session = hotList_[sessionId] as TlsSession;
            if (session != null)
                session.MarkRestored();
            return session;
        }
        #region helper functions
        /// <summary>
        /// Padding is stripped: one zero byte gives "AA" rather than "AA==". Null or empty input
        /// gives null.
        /// </summary>
        internal static string ToSessionId(byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;
            else
                return System.Convert.ToBase64String(data, 0, data.Length).TrimEnd(new char[] { '=' });
        }
        #endregion
        internal static void RemoveExpired()
        {
            lock (SyncRoot)
            {
                int gc_actual = System.Environment.TickCount;
                // TickCount wraps about every 24.9 days; int subtraction still gives the elapsed
                // milliseconds as long as the gap stays under that span.
                int gc_check = gc_actual - lastGC_;
                // Pruning runs at most once per 60000 ms and only once the cache holds at least
                // 100 entries.
                if (gc_check < 60000) // not now, speed up the connection establishment by avoid regular GC
                    return;
                if (hotList_.Count < 100) // speed up the connection establishment by avoid regular GC
                    return;
                lastGC_ = gc_actual;

                System.Collections.ArrayList expired = new System.Collections.ArrayList();
                System.Collections.IDictionaryEnumerator tlssessions = hotList_.GetEnumerator();
                while (tlssessions.MoveNext())
                {
                    TlsSession tlssession = (TlsSession)tlssessions.Value;
                    int actual = gc_actual - tlssession.LastUsed;
                    // Entries never resumed, including placeholders from Reserve, expire after 5
                    // minutes idle; resumed ones after 1,800,000 ms idle, or 86,400,000 ms after
                    // creation, whichever comes first.
                    if (tlssession.Restores == 0) // temporary TlsSession in hotList_ to avoid next tls connection - is valid for 5 minutes only 
                    {
                           if (actual > 300000) // not used from last time (5 minutes)
                               _ = expired.Add(tlssessions.Key);
                    } else if (actual > 30 * 60 * 1000) // not used for next half an hour maximally
                        _ = expired.Add(tlssessions.Key);
                    else
                    {
                        int stay_time = gc_actual - tlssession.Created;
                        if (stay_time > 24 * 3600 * 1000) // too long in the cache already - 24 hours maximally
                            expired.Add(tlssessions.Key);
                    }
                }
                // Keys are collected first because removing from the Hashtable while enumerating
                // it throws InvalidOperationException.
                string[] keys2remove = (string[])expired.ToArray(typeof(string));
                for (int i = 0; i < keys2remove.Length; i++)
                {
                    hotList_.Remove(keys2remove[i]);
                }
            }
        }
        #endregion

        #region TlsSessionData
        internal byte[] ServerDerivedKey
        {
            get
            {
                return serverDerivedKey_;
            }
        }
        internal byte[] ClientDerivedKey
        {
            get
            {
                return clientDerivedKey_;
            }
        }
        internal DerivedKeyExtension ClientDerivedKeyEx
        {
            get
            {
                return CDKEx_;
            }
        }
        internal DerivedKeyExtension ServerDerivedKeyEx
        {
            get
            {
                return SDKEx_;
            }
        }
        internal int Restores
        {
            get
            {
                return restores_;
            }
        }
        #endregion

        #region members
        private string sessionId_ = null; // tls session ID
        private int lastUsed_ = 0; // last used
        private int created_ = 0; // created
        private byte[] serverDerivedKey_ = null; // server derived key
        private byte[] clientDerivedKey_ = null; // client derived key
        private DerivedKeyExtension SDKEx_ = null;
        private DerivedKeyExtension CDKEx_ = null;
        private int restores_ = 0;
        #endregion
    }
}
