using System;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Validators
{
    /// <summary>
    /// Tells whether a command's output is data: a shell's "not found", "permission denied" or "no such file" answer, or
    /// nothing at all, is not.
    /// </summary>
    public class CommonCommandsValidator
    {
        private static readonly string[] Failures =
        {
            "command not found", "not found", "no such file or directory", "permission denied", "not recognized",
            "cannot open", "you must be root", "sorry, try again", "is not in the sudoers file", "unknown option",
            "invalid option"
        };

        public bool IsValid(string output)
        {
            if (string.IsNullOrWhiteSpace(output))
            {
                return false;
            }

            // Only the first lines are the shell's or the command's complaint; data further down may hold these words.
            string head = string.Join("\n", output.Split('\n').Take(2)).ToLowerInvariant();
            return !Failures.Any(head.Contains);
        }
    }

    /// <summary>
    /// A section's validator: the common rules, then the section's own (the text a valid answer holds, if any).
    /// </summary>
    public abstract class CommandsValidatorBase
    {
        private readonly CommonCommandsValidator _common;
        private readonly string[] _required;

        protected CommandsValidatorBase(CommonCommandsValidator common, params string[] required)
        {
            _common = common ?? throw new ArgumentNullException(nameof(common));
            _required = required;
        }

        public virtual bool IsValid(string output)
        {
            return _common.IsValid(output) &&
                   (_required.Length == 0 || _required.Any(r => output.IndexOf(r, StringComparison.OrdinalIgnoreCase) >= 0));
        }
    }

    /// <summary><c>lspci -vmm</c> records.</summary>
    public class PciCardCommandsValidator : CommandsValidatorBase
    {
        public PciCardCommandsValidator(CommonCommandsValidator common) : base(common, "Slot:") { }
    }

    public class GraphicsCardCommandsValidator : CommandsValidatorBase
    {
        public GraphicsCardCommandsValidator(CommonCommandsValidator common) : base(common, "Slot:") { }
    }

    public class SoundCardCommandsValidator : CommandsValidatorBase
    {
        public SoundCardCommandsValidator(CommonCommandsValidator common) : base(common) { }
    }

    /// <summary><c>df -PT</c>'s table.</summary>
    public class HardDiskCommandsValidator : CommandsValidatorBase
    {
        public HardDiskCommandsValidator(CommonCommandsValidator common) : base(common, "Mounted on") { }
    }

    public class OpticalDriveCommandsValidator : CommandsValidatorBase
    {
        public OpticalDriveCommandsValidator(CommonCommandsValidator common) : base(common) { }
    }

    public class VolumeCommandsValidator : CommandsValidatorBase
    {
        public VolumeCommandsValidator(CommonCommandsValidator common) : base(common) { }
    }

    public class SoftwareCommandsValidator : CommandsValidatorBase
    {
        public SoftwareCommandsValidator(CommonCommandsValidator common) : base(common, "\t") { }
    }

    /// <summary><c>stat</c>'s line; a missing file is a valid answer (the file is reported as not found).</summary>
    public class FileInfoCommandsValidator : CommandsValidatorBase
    {
        public FileInfoCommandsValidator(CommonCommandsValidator common) : base(common, "|") { }
    }

    public class ProcessorCommandsValidator : CommandsValidatorBase
    {
        public ProcessorCommandsValidator(CommonCommandsValidator common) : base(common) { }
    }

    /// <summary><c>dmidecode</c>'s structures start with "Handle 0x".</summary>
    public class SmbiosCommandsCommonValidator : CommandsValidatorBase
    {
        public SmbiosCommandsCommonValidator(CommonCommandsValidator common) : base(common, "Handle 0x") { }
    }

    public class SystemCommandsValidator : CommandsValidatorBase
    {
        public SystemCommandsValidator(CommonCommandsValidator common) : base(common) { }
    }

    /// <summary><c>getent passwd</c>: name:x:uid:gid:comment:home:shell.</summary>
    public class UserCommandsValidator : CommandsValidatorBase
    {
        public UserCommandsValidator(CommonCommandsValidator common) : base(common, ":") { }
    }

    public class GroupCommandsValidator : CommandsValidatorBase
    {
        public GroupCommandsValidator(CommonCommandsValidator common) : base(common, ":") { }
    }
}
