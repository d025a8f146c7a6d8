/*
 * Resolves display settings for a Linux hardware detail view from the "maindet" and "subdet"
 * request values. Page_Load checks website access, reads both values with an empty-string default,
 * then builds a fixed settings table and looks up the main entry and then its sub-entry, each by
 * case-insensitive match. PageSettings stays null when either lookup fails. The table is rebuilt
 * on every call, and a processor sub-entry is included only when a feature toggle is on.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models.Assets.Hardware;
using Ralvorix.FeatureToggles;

public partial class hardwarelinux : Page
{
    /// <summary>
    /// The matched sub-entry's settings; null when no main or sub entry matches the request, so
    /// anything reading it must handle null.
    /// </summary>
    public HardwarePageSettings PageSettings { get; set; }

    /// <summary>
    /// Request value "maindet"; after Page_Load it is never null, only possibly empty.
    /// </summary>
    public string MainDet { get; set; }

    public string SubDet { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The access check runs before any request value is read or any settings are built.
        LS.User.Current().CheckUserWebsiteAccess();

        // The ?? fallback keeps both values non-null, so the ToLowerInvariant calls below cannot
        // throw on a missing parameter.
        MainDet = Request["maindet"] ?? "";
        SubDet = Request["subdet"] ?? "";

        // Both sides are lowercased, so "HARDWARE" matches "hardware". Find returns the first
        // match or null, and an empty MainDet matches no entry.
        HardwareSettings mainDetSettings = this.GetHardwareLinuxSettings().Find(x => x.MainDet.ToLowerInvariant() == MainDet.ToLowerInvariant());
        if (mainDetSettings != null)
        {
            // This runs only when a main entry matched. For example,
            // maindet=linuxuserinfo&subdet=linuxusers selects the "LinuxUsers" entry, while an
            // unknown subdet leaves PageSettings null.
            PageSettings = mainDetSettings.SubDetSettings.Find(x => x.SubDet.ToLowerInvariant() == SubDet.ToLowerInvariant());
        }
    }

    /// <summary>
    /// Each call returns a new list, so the toggle-driven addition below changes only this call's
    /// table and no shared state.
    /// </summary>
    private List<HardwareSettings> GetHardwareLinuxSettings()
    {
        List<HardwareSettings> hardwareLinuxSettings = new List<HardwareSettings>
        {
            new HardwareSettings
            {
                MainDet = "linuxUserInfo",
                SubDetSettings = new List<HardwarePageSettings>
                {
                    new HardwarePageSettings
                    {
                        // Each sub-entry pairs field names with tooltip text. A field not listed
                        // here gets no settings entry.
                        SubDet = "LinuxUserLogons",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings
                            {
                            Field = "IpAddress",
                            Tooltip = "Empty means the user is logged on locally."
                            },
                            new HardwareFieldSettings {
                                Field = "ScanTime",
                                Tooltip = "When the last scan occurred which detected this user being logged on."
                            },
                            new HardwareFieldSettings {
                                Field = "LogonTime",
                                Tooltip = "When the user was last logged on before the scan occurred."
                            }
                        }
                    },
                    new HardwarePageSettings
                    {
                        SubDet = "LinuxUsers",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings
                            {
                                Field = "Type",
                                Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)"
                            }
                        }
                    },
                    new HardwarePageSettings
                    {
                        SubDet = "LinuxGroups",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings
                            {
                                Field = "Type",
                                Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)"
                            }
                        }
                    },
                    new HardwarePageSettings
                    {
                        SubDet = "LinuxUsersInGroups",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings
                            {
                                Field = "Type",
                                Tooltip = "A primary or login group is the required group assigned to the files that are created by the user. A secondary or supplementary group is an optional group used to grant privileges to a set of users)"
                            }
                        }
                    }
                }
            },
            new HardwareSettings
            {
                MainDet = "scannedinfo",
                SubDetSettings = new List<HardwarePageSettings>
                {
                    new HardwarePageSettings
                    {
                        // A sub-entry can also carry a Title, and a field entry can carry an
                        // AlternateName. Here FilePath is given "FileOrDirectoryPath".
                        SubDet = "FileInfo",
                        Title = "File or directory",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings {
                                Field = "FilePath",
                                AlternateName = "FileOrDirectoryPath"
                            }
                        }
                    }
                }
            },
            new HardwareSettings
            {
                MainDet = "hardware",
                SubDetSettings = new List<HardwarePageSettings>
                {
                    new HardwarePageSettings
                    {
                        // Request matching is case-insensitive, so a subdet of "memorydevices"
                        // still finds this entry.
                        SubDet = "Memorydevices",
                        FieldSettings = new List<HardwareFieldSettings>
                        {
                            new HardwareFieldSettings
                            {
                                Field = "TotalWidth",
                                Tooltip = "Virtual machines can return an incorrect set of memory slots. If Ralvorix detects this, they are filtered out and only the actual memory slots in use are shown."
                            }
                        }

                    }
                }
            }
        };

        // This adds the processor sub-section to the existing "hardware" entry above, so the
        // lookup in Page_Load finds it.
        if (FeatureTogglesProvider.IsNewLinuxScanningEnabled)
        {
            // This lookup uses an exact-case match on the literal "hardware". If that entry were
            // renamed, Find would return null and the Add call would throw.
            hardwareLinuxSettings.Find(x => x.MainDet == "hardware").SubDetSettings.Add(
                new HardwarePageSettings
                {
                    SubDet = "PhysicalProcessor",
                    Title = "Processor"
                });
        }

        // The caller searches this list only once per load, so the order of entries matters only
        // if two entries share a key.
        return hardwareLinuxSettings;
    }
}
