using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Text.RegularExpressions;

namespace PrineMex.BL.DatabaseCache
{
  /// <summary>
  /// One manufacturer name correction: a pattern and the name to use when it matches.
  /// </summary>
  public class TsysManufacturerTranslationCachedRow : ICachedData<int>
  {
    private int id;
    private string regex;
    private Regex compiledRegex;
    private string name;

    public TsysManufacturerTranslationCachedRow(int id, string regex, string name) {
      this.SetId(id);
      this.SetRegex(regex);
      // Matching ignores case, is compiled once per row, and gives up after 500 ms per match. An invalid
      // pattern gets no compiled form; the cache's IsValid leaves its row out.
      this.SetCompiledRegex(
        Utils.IsRegexPatternValid(regex)
          ? new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Compiled, TimeSpan.FromMilliseconds(500))
          : null
      );
      this.SetName(name);
    }

    public int Id { get { return this.id; } }
    private void SetId(int value) { this.id=value; }

    public string Regex { get { return this.regex; } }
    private void SetRegex(string value) { this.regex=value; }

    public Regex CompiledRegex { get { return this.compiledRegex; } }
    private void SetCompiledRegex(Regex value) { this.compiledRegex=value; }

    public string Name { get { return this.name; } }
    private void SetName(string value) { this.name=value; }
  }
}
