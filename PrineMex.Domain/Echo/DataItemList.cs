/*
 * A list of key/value pairs. Its Add overload wraps the two strings in a DataItem and appends it
 * with no check for a duplicate key.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class DataItemList : List<DataItem>
  {
    #region Methods

    public void Add(string key, string value)
    {
      var dataItem = new DataItem { Key = key, Value = value };
      Add(dataItem);
    }

    #endregion
  }
}
