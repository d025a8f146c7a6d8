/*
 * Reports the version of the entry assembly, or of this assembly when there is no entry assembly,
 * read once at construction.
 */
using PrineMex.IBL;
using System;

namespace PrineMex.BL
{
    public class VersionManager : IVersionManager
    {
        private readonly Version _currentVersion;

        public VersionManager()
        {
            _currentVersion = (System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetExecutingAssembly()).GetName().Version!;
        }

        public Version GetCurrent()
        {
            return _currentVersion;
        }
    }
}
