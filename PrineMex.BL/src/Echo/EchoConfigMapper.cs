/*
 * Turns a stored Echo configuration into a flat, ordered list of typed key/value config items, and
 * separately projects its wait times into an EchoConfigV2. MapConfigItems builds one General item
 * from the agent key, retry settings, version and last-change time. It then adds one item per file
 * path, registry entry and serial, one schedule Trigger item, and one Url item per server. When
 * the config has no schedule, a default one is stored on the config object before the trigger is
 * built, so the caller's object changes.
 */
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrineMex.Utilities.ELinq;
using System.Runtime.InteropServices;

namespace PrineMex.BL.Echo
{
    public class EchoConfigMapper
    {
        public EchoConfigMapper()
        {
        }

        /// <summary>
        /// A null config yields an empty list; otherwise the General item always comes first, then
        /// files, Linux paths, registries, serials, the schedule and servers in that order.
        /// </summary>
        public List<DalteLorConfigItem> MapConfigItems(Guid? agentKey, EchoConfig config, string dalteLorVersion)
        {
            // A null config returns before any item is built, so callers get no General item
            // either.
            if (config == null)
            {
                return new List<DalteLorConfigItem>();
            }

            var items = new List<DalteLorConfigItem>();

            var defaultConfigurationItem = new DalteLorConfigItem(ConfigItemType.General)
            {
                Settings = new DataItemList
                {
                    { "AgentKey", agentKey.ToString() },
                    { "RetrySendAttempts", config.RetrySendAttempts?.ToString() ?? "3" },
                    { "RetrySendTime", config.RetrySendTime?.ToString() ?? "5" },
                    { "DalteLorVersion", dalteLorVersion },
                    { "LastChanged", config.LastChanged?.ToString(CultureInfo.InvariantCulture) ?? string.Empty }
                }
            };

            items.Add(defaultConfigurationItem);

            if (config.SystemFiles != null)
            {
                foreach (var file in config.SystemFiles)
                {
                    items.Add(new DalteLorConfigItem(ConfigItemType.FileInfo) { Settings = new DataItemList { { "SearchFile", file.Searchfile } } });
                }
            }

            // Linux scanning paths become FileInfo items with the same SearchFile key as system
            // files, so both sources reach the receiver as one kind of entry.
            if (!config.LinuxFileScanningPaths.IsNullOrEmpty())
            {
                foreach (var file in config.LinuxFileScanningPaths)
                {
                    items.Add(new DalteLorConfigItem(ConfigItemType.FileInfo) { Settings = new DataItemList { { "SearchFile", file.FilePath } } });
                }
            }

            if (config.SystemRegistries != null)
            {
                foreach (var reg in config.SystemRegistries)
                {
                    items.Add(new DalteLorConfigItem(ConfigItemType.RegistryKey) { Settings = new DataItemList { { "RootKey", reg.Rootkey }, { "Path", reg.RegPath }, { "Value", reg.Regvalue } } });
                }
            }

            if (config.SystemSerials != null)
            {
                foreach (var serial in config.SystemSerials)
                {
                    // SerialId uses the invariant culture; Variations uses the default ToString.
                    items.Add(new DalteLorConfigItem(ConfigItemType.SerialKey) { Settings = new DataItemList { { "Product", serial.Product }, { "Path", serial.Regkey }, { "Serial", serial.SerialId.ToString(CultureInfo.InvariantCulture) }, { "Value", serial.Value }, { "Variations", serial.Variations.ToString() } } });
                }
            }

            // The default schedule is assigned to config.Schedule itself, not to a local, so it
            // stays on the passed-in object after this call.
            if (config.Schedule == null)
            {
                config.Schedule = new SystemSchedule
                {
                    ExecutionMode = "Auto",
                    Interval = TimeSpan.FromDays(1).Ticks,
                    MonthDays = 0,
                    ScheduleId = -1,
                    ScheduleName = "Default Monthly schedule",
                    StartTime = new DateTime(2025, 1, 1, 12, 0, 0),
                    WeekDays = 0
                };
            }

            // Exactly one Trigger item is always added, because the schedule is non-null by this
            // point.
            items.Add(new DalteLorConfigItem(ConfigItemType.Trigger)
            {
                Settings = new DataItemList
                {
                    { "Type", TriggerType.Schedule.ToString() },
                    { "ScheduleName", config.Schedule.ScheduleName },
                    { "StartDateTime", config.Schedule.StartTime.ToString(CultureInfo.InvariantCulture) },
                    { "Interval", config.Schedule.Interval.ToString() },
                    { "WeekDays", config.Schedule.WeekDays.ToString() },
                    { "MonthDays", config.Schedule.MonthDays.ToString() },
                    { "ExecutionMode", config.Schedule.ExecutionMode }
                }
            });

            if (config.EchoGroupUrls != null)
            {
                // Servers are emitted in ascending SortOrder, so the item order follows that value
                // and not the collection order.
                foreach (var url in config.EchoGroupUrls.OrderBy(x => x.SortOrder))
                {
                    var dnsname = !string.IsNullOrEmpty(url.ScanServer.DNSName)
                        ? "." + url.ScanServer.DNSName
                        : string.Empty;

                    items.Add(new DalteLorConfigItem(ConfigItemType.Url)
                    {
                        Settings = new DataItemList
                        {
                            { "Servers", $"https://{url.ScanServer.Servername}{dnsname}:{url.ScanServer.Listenport}" }
                        }
                    });
                }
            }

            return items;
        }

        public EchoConfigV2 MapConfigV2(EchoConfig config)
        {
            var configV2 = new EchoConfigV2();

            // When the source has no wait times, WaitTimes on the result is left null, not an
            // empty list.
            if (config.WaitTimes != null)
            {
                // Mode is the WaitTimeType enum name for the id; an id with no matching member
                // yields its number as text.
                configV2.WaitTimes = config.WaitTimes.Select(x => new EchoConfigV2.WaitTime() { Id = x.Id, Mode = ((WaitTimeType)x.Id).ToString() }).ToList();
            }

            return configV2;
        }
    }
}
