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
      // The pattern's characters outside escapes are upper-cased so it matches upper-case addresses; a null regex throws here.
      this.SetRegex(UpperCasePattern(regex));
    }

    private static string UpperCasePattern(string value) {
      char[] chars=value.ToCharArray();
      for (int i=0; i<chars.Length; i++) {
        if (chars[i]=='\\' && i+1<chars.Length) {
          i++;
          if (chars[i]=='p' || chars[i]=='P') {
            while (i+1<chars.Length && chars[i]!='}') { i++; }
          }
          continue;
        }
        chars[i]=char.ToUpperInvariant(chars[i]);
      }
      return new string(chars);
    }

    public int Id { get { return this.id; } }
    private void SetId(int value) { this.id=value; }

    public string Regex { get { return this.regex; } }
    private void SetRegex(string value) { this.regex=value; }

  }
}
