/*
 * Gives each derived entity a Guid Id, set to a fresh value in this constructor before any derived
 * constructor runs.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EntityBase
  {
    #region Properties

    public Guid Id { get; set; }

    #endregion

    #region Constructors

    public EntityBase()
    {
      Id = System.Guid.NewGuid();
    }

    #endregion
  }
}
