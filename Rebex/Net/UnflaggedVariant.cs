/*
 * Fixes the FlagVariant base constructor argument to false.
 */
namespace Rebex.Net
{
  internal class UnflaggedVariant : FlagVariant
  {
    public UnflaggedVariant()
      : base(false)
    {
    }
  }
}
