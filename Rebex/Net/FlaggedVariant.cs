/*
 * Fixes the FlagVariant base constructor argument to true.
 */
namespace Rebex.Net
{
  internal class FlaggedVariant : FlagVariant
  {
    public FlaggedVariant()
      : base(true)
    {
    }
  }
}
