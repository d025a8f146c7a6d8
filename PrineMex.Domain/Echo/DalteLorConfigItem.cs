/*
 * A typed config item holding a list of key/value settings.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class DalteLorConfigItem
  {
    #region Properties

    public ConfigItemType Type { get; set; }
    public DataItemList Settings { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves Settings null; the typed constructor below creates an empty list instead.
    /// </summary>
    public DalteLorConfigItem()
    {
    }

    public DalteLorConfigItem(ConfigItemType type)
    {
      Type = type;
      Settings = new DataItemList();
    }

    #endregion
  }
}
