using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
  /// <summary>
  /// One hardware address exclusion pattern, kept in upper case.
  /// </summary>
  public class TsysMacBlacklistCachedRow
    : ITsysMacBlacklistCachedRow
      , ICachedData<int>
  {
    private int id;
    private string regex;

    public TsysMacBlacklistCachedRow(int id, string regex) {
      this.SetId(id);
      // The pattern is upper-cased so it matches upper-case addresses; a null regex throws here.
      this.SetRegex(regex.ToUpperInvariant());
    }

    public int Id { get { return this.id; } }
    private void SetId(int value) { this.id=value; }

    public string Regex { get { return this.regex; } }
    private void SetRegex(string value) { this.regex=value; }

  }
}
