/*
 * Holds one mail group name and its member list. The constructor normalizes the
 * semicolon-separated members text, and the DataRow overload reads the MailGroup and Members
 * columns before delegating to it.
 */
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysMailGroupsCachedRow : ICachedData<string>
  {
    private string id;
    private string[] members;

    /// <summary>
    /// A null members value gives an empty array. Otherwise the text is split on ';', each entry is
    /// trimmed, and empty entries are dropped, so " a@x ; ;b@y;" becomes ["a@x", "b@y"].
    /// </summary>
    public TsysMailGroupsCachedRow(string mailGroup, string members) {
      this.SetId(mailGroup);

      this.SetMembers(
        members == null
          ? new string[0]
          : members.Split(';').Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x)).ToArray()
      );
    }

    public TsysMailGroupsCachedRow(DataRow row)
      : this(
        Utils.FixDbNull<string>(row["MailGroup"]),
        Utils.FixDbNull<string>(row["Members"])
      ) {
    }

    public string Id { get { return this.id; } }
    private void SetId(string value) { this.id=value; }

    public string[] Members { get { return this.members; } }
    private void SetMembers(string[] value) { this.members=value; }
  }
}
