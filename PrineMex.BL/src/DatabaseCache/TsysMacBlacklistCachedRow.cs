using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
  /// <summary>
  /// One hardware address exclusion pattern.
  /// </summary>
  public class TsysMacBlacklistCachedRow
    : ITsysMacBlacklistCachedRow
      , ICachedData<int>
  {
    private int id;
    private string regex;

    public TsysMacBlacklistCachedRow(int id, string regex) {
      this.SetId(id);
      // The pattern is kept as given: the blacklist filter matches it ignoring case.
      this.SetRegex(regex);
    }

    public int Id { get { return this.id; } }
    private void SetId(int value) { this.id=value; }

    public string Regex { get { return this.regex; } }
    private void SetRegex(string value) { this.regex=value; }

  }
}
