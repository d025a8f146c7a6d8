/*
 * Progress data for RestorePrepareStrategy; one instance is updated and raised repeatedly as the
 * state moves from Check to Run to Done.
 */
using System;
using System.Reflection;

namespace TorbeRo.Backup.BackupService
{
    [Obfuscation]
    public class RestorePrepareStrategyProgress : EventArgs
    {
        public RestorePrepareStrategyProgressStateEnum State { get; set; }

        public long RequestedFileCount { get; set; }

        public long ColdStorageFileCount { get; set; }

        public long RequiredFileCount { get; set; }
    }
}
