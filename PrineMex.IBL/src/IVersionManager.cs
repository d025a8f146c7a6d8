/*
 * Declares one parameterless call returning a System.Version.
 */
using System;

namespace PrineMex.IBL
{
    public interface IVersionManager
    {
        Version GetCurrent();
    }
}
