/*
 * A named event with its triggers; the constructor starts the trigger list empty, so triggers can
 * be added at once.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoEvent : EntityBase
  {
    #region Properties

    public string Name { get; set; }
    public List<EchoTrigger> EchoTriggers { get; set; }

    #endregion

    #region Constructors

    public EchoEvent()
    {
      EchoTriggers = new List<EchoTrigger>();
    }

    #endregion
  }
}
