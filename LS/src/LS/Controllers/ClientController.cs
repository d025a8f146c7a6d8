/*
 * Loads client rows from the htblusers table into Client objects and keeps them in a dictionary
 * keyed by ClientID, stored in the cache under CacheItem.Client. GetClients builds a full
 * dictionary from LoadAllClients and CreateClient. The cached accessors read that cache entry and
 * fall back to an empty dictionary when it holds nothing. GetCachedClient tries the cache first
 * and then AddClient, which queries a single row. UpdateClient always re-reads the row and either
 * refreshes the cached object in place or inserts a new one, while DeleteClient removes a cached
 * entry and then deletes the agent found in the first htblagents row for that user.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    public class ClientController
    {
        /// <summary>
        ///  loads all clients from the database
        /// </summary>
        /// <returns>
        /// Datatable of clients
        /// </returns>
        internal static DataTable LoadAllClients()
        {
            // The column list must keep the names CreateClient reads, because a DataRow indexer
            // with an unknown column name throws. Rows come back sorted by name, and that order
            // decides which row GetClients keeps when a userid repeats.
            return DB.ExecuteDataset(@"SELECT htblusers.userid, 
                                                htblusers.name, 
                                                htblusers.img,
                                                htblusers.userdomain, 
                                                htblusers.username, 
                                                htblusers.email,
                                                htblusers.company, 
                                                htblusers.department,
                                                htblusers.address,
                                                htblusers.telephone,
                                                htblusers.mobile,
                                                htblusers.info,
                                                htblusers.upn
                                                FROM htblusers 
                                                ORDER BY htblusers.name",
                                     true);
        }

        /// <summary>
        /// builds a client from a datarow
        /// </summary>
        /// <param name="data">the datarow with data</param>
        /// <returns>a Client</returns>
        internal static Client CreateClient(DataRow data)
        {
            // Every column goes through Utils.FixDbNull, but only name is coalesced to an empty
            // string when that yields null. Name is therefore never null, while the other string
            // fields may be. The row must carry all thirteen columns that the queries in this
            // class select.
            return new Client( Utils.FixDbNull<int>(data["userid"]),
                               Utils.FixDbNull<string>(data["name"]) ?? "",
                               Utils.FixDbNull<string>(data["img"]),
                               Utils.FixDbNull<string>(data["userdomain"]),
                               Utils.FixDbNull<string>(data["username"]),
                               Utils.FixDbNull<string>(data["email"]),
                               Utils.FixDbNull<string>(data["company"]),
                               Utils.FixDbNull<string>(data["department"]),
                               Utils.FixDbNull<string>(data["address"]),
                               Utils.FixDbNull<string>(data["telephone"]),
                               Utils.FixDbNull<string>(data["mobile"]),
                               Utils.FixDbNull<string>(data["info"]),
                               Utils.FixDbNull<string>(data["upn"]));
        }

        /// <summary>
        /// builds a clients dictionary
        /// </summary>
        /// <returns>a clients dictionary</returns>
        internal static Dictionary<int, Client> GetClients()
        {
            // The whole table is read on every call, and the dictionary built here is returned to
            // the caller without being written to the cache.
            DataTable dt = LoadAllClients();

            Dictionary<int, Client> ret = new Dictionary<int, Client>();
            foreach (DataRow row in dt.Rows)
            {
                Client client = CreateClient(row);
                // When a userid appears twice, the first row wins and later rows are skipped
                // instead of making Add throw. For example, rows for id 7 named "Ann" and "Bob"
                // leave only the "Ann" client, because of the name ordering.
                if (!ret.ContainsKey(client.ClientID))
                {
                    ret.Add(client.ClientID, client);
                }
            }

            return ret;
        }

        /// <summary>
        /// gets a copy of the cached clients
        /// </summary>
        /// <returns>
        /// Cloned collection of clients from cache
        /// </returns>
        public static Dictionary<int, Client> GetClonedCachedClients()
        {
            // A missing cache entry becomes an empty dictionary, so the result is never null and
            // an empty cache yields an empty clone.
            Dictionary<int, Client> cachedClients = (Dictionary<int, Client>) CacheController.GetFromCache(CacheItem.Client) ?? new Dictionary<int, Client>();

            Dictionary<int, Client> clientsClone = new Dictionary<int, Client>();

            if (cachedClients != null)
            {
                foreach (Client client in cachedClients.Values)
                {
                    // The returned dictionary is a new instance holding what Client.Clone returns,
                    // so adding or removing keys on it leaves the cached dictionary's keys
                    // untouched.
                    clientsClone.Add(client.ClientID, client.Clone());
                }
            }

            return clientsClone;
        }

        /// <summary>
        /// gets the cached clients, or an empty collection if the cache holds none
        /// </summary>
        /// <returns>
        /// Collection of clients from cache
        /// </returns>
        public static Dictionary<int, Client> GetCachedClients()
        {
            // The cast expects the CacheItem.Client entry to be a Dictionary<int, Client>, and any
            // other type throws InvalidCastException. A null entry yields a fresh empty dictionary
            // that is not stored back into the cache.
            return (Dictionary<int, Client>) CacheController.GetFromCache(CacheItem.Client) ?? new Dictionary<int, Client>();
        }

        /// <summary>
        /// gets an AD client from the cache that matches the passed in client id
        /// </summary>
        /// <param name="clientID">client id to search for</param>
        /// <returns>
        /// a Client
        /// </returns>
        public static Client GetCachedClient(int clientID)
        {
            // Lookup order is cache first, then a single-row database read through AddClient.
            Dictionary<int, Client> clients = GetCachedClients();

            if (clients.ContainsKey(clientID))
            {
                return clients[clientID];
            }

            //not in the cache try getting from db
            clients = AddClient(clientID);
            // AddClient queries only when the id is still absent, and it adds the client only if
            // htblusers has a row for it. For an id with no row, this second lookup also fails and
            // null is returned.
            if (clients.ContainsKey(clientID))
            {
                return clients[clientID];
            }

            return null; //nothing found
        }

        /// <summary>
        ///  Adds an existing client to the cache from the database
        /// </summary>
        /// <param name="id">clientid</param>
        /// <returns>Collection of clients</returns>
        public static Dictionary<int, Client> AddClient(int id)
        {
            // Reads the same cache entry as GetCachedClients, and when the id is already present
            // the dictionary is returned without any query.
            Dictionary<int, Client> clients = (Dictionary<int, Client>) CacheController.GetFromCache(CacheItem.Client) ?? new Dictionary<int, Client>();


            if (!clients.ContainsKey(id))
            {
                DataTable dt = DB.ExecuteDataset(@"SELECT htblusers.userid, 
                                                htblusers.name, 
                                                htblusers.img,
                                                htblusers.userdomain, 
                                                htblusers.username, 
                                                htblusers.email,
                                                htblusers.company, 
                                                htblusers.department,
                                                htblusers.address,
                                                htblusers.telephone,
                                                htblusers.mobile,
                                                htblusers.info,
                                                htblusers.upn
                                                FROM htblusers 
                                                WHERE userid = @p1",
                                         true,
                                         DB.NewDBParameter("@p1", id));

                // Only the first returned row is used. When no row comes back the dictionary is
                // returned unchanged, so callers must check for the id themselves.
                if (dt.Rows.Count > 0)
                {
                    clients.Add(id, CreateClient(dt.Rows[0]));
                }
            }

            return clients;
        }

        /// <summary>
        /// updates a client in the cache from the database or adds a new one
        /// </summary>
        /// <param name="id">id of client to update</param>
        /// <returns>The client updated or added, or null if not found</returns>
        public static Client UpdateClient(int id)
        {
            Client ret = null;
            Dictionary<int, Client> clients = GetCachedClients();

            // The row is re-read even when the client is already cached, so the cached values end
            // up matching the current table contents.
            DataTable dt = DB.ExecuteDataset(@"SELECT htblusers.userid, 
                                            htblusers.name, 
                                            htblusers.img,
                                            htblusers.userdomain, 
                                            htblusers.username, 
                                            htblusers.email,
                                            htblusers.company, 
                                            htblusers.department,
                                            htblusers.address,
                                            htblusers.telephone,
                                            htblusers.mobile,
                                            htblusers.info,
                                            htblusers.upn
                                            FROM htblusers 
                                            WHERE userid = @p1",
                                     true,
                                     DB.NewDBParameter("@p1", id));

            if (dt.Rows.Count > 0)
            {
                // An existing cached Client is updated field by field instead of being replaced,
                // so other holders of that object see the new values. ClientID is left as it was,
                // and Name again falls back to an empty string.
                if (clients.ContainsKey(id))
                {
                    ret = clients[id];
                    ret.Name = Utils.FixDbNull<string>(dt.Rows[0]["name"]) ?? "";
                    ret.Address = Utils.FixDbNull<string>(dt.Rows[0]["address"]);
                    ret.Company = Utils.FixDbNull<string>(dt.Rows[0]["company"]);
                    ret.Department = Utils.FixDbNull<string>(dt.Rows[0]["department"]);
                    ret.Email = Utils.FixDbNull<string>(dt.Rows[0]["email"]);
                    ret.Image = Utils.FixDbNull<string>(dt.Rows[0]["img"]);
                    ret.Info = Utils.FixDbNull<string>(dt.Rows[0]["info"]);
                    ret.Mobile = Utils.FixDbNull<string>(dt.Rows[0]["mobile"]);
                    ret.Telephone = Utils.FixDbNull<string>(dt.Rows[0]["telephone"]);
                    ret.UPN = Utils.FixDbNull<string>(dt.Rows[0]["upn"]);
                    ret.Userdomain = Utils.FixDbNull<string>(dt.Rows[0]["userdomain"]);
                    ret.Username = Utils.FixDbNull<string>(dt.Rows[0]["username"]);
                }
                else
                {
                    ret = CreateClient(dt.Rows[0]);
                    clients[id] = ret; //create a new one
                }
            }
            // When the row no longer exists, the method returns null and leaves any cached client
            // with this id in place.
            return ret;
        }

        /// <summary>
        /// Dletes a client from the cache removes its agent
        /// </summary>
        /// <param name="id">id of client to delete</param>
        /// <returns>Collection of clients</returns>
        public static Dictionary<int, Client> DeleteClient(int id)
        {
            Dictionary<int, Client> clients = GetCachedClients();

            // An id that is not in the cache does nothing, and the agent lookup is skipped as
            // well.
            if (clients.ContainsKey(id))
            {
                clients.Remove(id);

                DataTable dt = DB.ExecuteDataset("SELECT agentid FROM htblagents WHERE userid = @p1",
                                                 true,
                                                 DB.NewDBParameter("@p1", id));
                if (dt.Rows.Count > 0)
                {
                    // Only the first agent row for the user is passed to
                    // AgentController.DeleteAgent. The agentid goes through its string form into
                    // int.Parse, which throws FormatException if that text is not an integer.
                    AgentController.DeleteAgent(int.Parse(dt.Rows[0][0].ToString()));
                }
            }
            return clients;
        }

        #region debug

        /// <summary>
        /// builds a text listing of the cached clients
        /// </summary>
        public static void PrintCachedClients()
        {
            // The listing is built from GetClonedCachedClients, one client per line, using each
            // Client's string conversion.
            StringBuilder sb = new StringBuilder();
            Dictionary<int, Client> clients = GetClonedCachedClients();

            foreach (Client client in clients.Values)
            {
                sb.Append(client + "\n");
            }
        }

        #endregion
    }
}
