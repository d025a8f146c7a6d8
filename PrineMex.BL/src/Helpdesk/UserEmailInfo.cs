namespace PrineMex.BL.Helpdesk;

/// <summary>
/// One recipient of a helpdesk notification: the user's id, mail address and display name.
/// </summary>
public class UserEmailInfo
{
    public UserEmailInfo(int userId, string address, string displayname)
    {
        UserId = userId;
        Address = address;
        Displayname = displayname;
    }

    public int UserId { get; }

    public string Address { get; }

    public string Displayname { get; }
}
