/*
 * A url with the group links that use it.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoUrl : EntityBase
  {
    #region Properties

    public string Url { get; set; }
    /// <summary>
    /// XmlSerializer skips this list, so a serialized url carries only Url and the inherited Id.
    /// </summary>
    [XmlIgnore]
    public List<EchoGroupUrl> EchoGroupUrls { get; set; }

    #endregion

    #region Constructors

    public EchoUrl()
    {
      EchoGroupUrls = new List<EchoGroupUrl>();
    }

    #endregion
  }
}
