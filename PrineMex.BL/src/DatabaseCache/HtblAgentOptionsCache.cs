/*
 * Loads the entire htblagent_options table into a cache of row objects keyed by int. The overrides
 * give the generic SimpleDataCache base its three steps: LoadData fetches the raw table over a
 * supplied connection, CreateData turns each DataRow into a HtblAgentOptionsCacheRow, and IsValid
 * decides whether a built row is kept.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblAgentOptionsCache : SimpleDataCache<int, HtblAgentOptionsCacheRow>
    {
        public HtblAgentOptionsCache()
        {
        }

        /// <summary>
        /// The query has no filter or ordering, so every row and column is read; if a column is
        /// renamed or dropped, the failure appears later in CreateData's column lookups by name.
        /// </summary>
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM htblagent_options");
        }

        /// <summary>
        /// Each column is read by name through the FixDbNull helpers. The argument order must match
        /// the row constructor's parameter order, because the eight booleans and three strings are
        /// positional and a swap would still compile.
        /// </summary>
        protected override HtblAgentOptionsCacheRow CreateData(DataRow data)
        {
            // The id column feeds both Id and Userid.
            return new HtblAgentOptionsCacheRow(
                data["id"].FixDbNullInt(),
                data["id"].FixDbNullInt(),
                data["agentid"].FixDbNullInt(),
                data["language"].FixDbNullInt(),
                data["active"].FixDbNull<bool>(),
                data["emailonassigned"].FixDbNull<bool>(),
                data["emailonagentupdate"].FixDbNull<bool>(),
                data["emailonclientupdate"].FixDbNull<bool>(),
                data["emailonstatechange"].FixDbNull<bool>(),
                data["emailonmyupdate"].FixDbNull<bool>(),
                data["emailoncreation"].FixDbNull<bool>(),
                data["emailonteamchange"].FixDbNull<bool>(),
                data["email"].FixDbNull<string>(),
                data["name"].FixDbNull<string>(),
                data["footer"].FixDbNull<string>()
                );
        }

        /// <summary>
        /// Every row is accepted; nothing is filtered out.
        /// </summary>
        protected override bool IsValid(HtblAgentOptionsCacheRow data)
        {
            return true;
        }
    }

    /// <summary>
    /// Mutable holder for one htblagent_options row; fields are public and set only from the
    /// constructor here.
    /// </summary>
    public class HtblAgentOptionsCacheRow : ICachedData<int>
    {
        public int Userid;
        public int Agentid;
        public int Language;
        public bool Active;
        public bool Emailonassigned;
        public bool Emailonagentupdate;
        public bool Emailonclientupdate;
        public bool Emailonstatechange;
        public bool Emailonmyupdate;
        public bool Emailoncreation;
        public bool Emailonteamchange;
        public string Email;
        public string Name;
        public string Footer;

        /// <summary>
        /// Each argument is stored unchanged, so any null string passed in stays null in the field.
        /// </summary>
        public HtblAgentOptionsCacheRow(int id, int userid, int agentid, int language, bool active,
                                      bool emailonassigned, bool emailonagentupdate, bool emailonclientupdate, bool emailonstatechange,
                                      bool emailonmyupdate, bool emailoncreation, bool emailonteamchange,
                                      string email, string name, string footer)
        {
            this.Id = id;
            this.Userid = userid;
            this.Agentid = agentid;
            this.Language = language;
            this.Active = active;
            this.Emailonassigned = emailonassigned;
            this.Emailonagentupdate = emailonagentupdate;
            this.Emailonclientupdate = emailonclientupdate;
            this.Emailonstatechange = emailonstatechange;
            this.Emailonmyupdate = emailonmyupdate;
            this.Emailoncreation = emailoncreation;
            this.Emailonteamchange = emailonteamchange;
            this.Email = email;
            this.Name = name;
            this.Footer = footer;
        }

        /// <summary>
        /// Id has a private setter, so only the constructor can assign it, whereas any holder of
        /// the row can change the public fields above.
        /// </summary>
        public int Id { get; private set; }
    }
}
