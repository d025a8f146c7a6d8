namespace PrineMex.Domain.Helpdesk
{
    /// <summary>
    /// The helpdesk user (client) a ticket comes from.
    /// </summary>
    public class User
    {
        public string Email { get; set; }
    }
}
