using System.Data;

namespace PrineMex.Domain.Helpdesk
{
    /// <summary>
    /// The helpdesk user (client) a ticket comes from.
    /// </summary>
    public class User
    {
        public string Email { get; set; }

        public User()
        {
        }

        /// <summary>
        /// The user as a row of the user query reads it (its FromEmail column is the address).
        /// </summary>
        public User(DataRow row)
        {
            Email = row.Table.Columns.Contains("FromEmail") && row["FromEmail"] is string email ? email : null;
        }
    }
}
