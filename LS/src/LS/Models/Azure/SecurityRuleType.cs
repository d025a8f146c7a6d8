/*
 * Azure security rule kinds: Default is 0, Custom is 1.
 */
namespace LS.Models.Azure
{
  public enum SecurityRuleType
  {
    Default = 0,
    Custom = 1
  }
}
