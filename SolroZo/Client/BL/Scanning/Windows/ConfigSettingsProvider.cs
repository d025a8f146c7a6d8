/*
 * Turns configuration text into an IConfigSettings object. ConfigManager parses the text into
 * DalteLorConfigItem entries; the text is accepted only if it contains a General item, then it is
 * saved and applied item by item. Applying first empties the five lists on the settings object, so
 * an accepted configuration replaces the previous list contents. ProcessConfigItem then maps each
 * item type onto a scalar setting or a new list entry. LoadConfigFromFile reads the stored text
 * back through the same path and adds a daily default trigger when no trigger results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Client.Tools;

namespace Ralvorix.Echo.Client.BL.Scanning.Windows
{
    public class ConfigSettingsProvider : IConfigSettingsProvider
    {
        /// <summary>
        /// Used both to parse and save incoming text and to read the stored text back.
        /// </summary>
        private readonly ConfigManager _configManager;

        public ConfigSettingsProvider()
        {
            _configManager = new ConfigManager();
        }

        /// <summary>
        /// The configfile argument is what FromXml parses, and LoadConfigFromFile passes the text
        /// it has read, not a path. Any exception is logged as a warning and turns the result into
        /// false.
        /// </summary>
        public bool UpdateConfigSettings(IConfigSettings configSettings, string configfile)
        {
            var saveSuccess = true;

            try
            {
                // Parse errors thrown here reach the catch before anything is saved or cleared, so
                // the settings object stays untouched.
                var dalteLorConfigItems = _configManager.FromXml(configfile);
                //validation of the configuration
                if (!IsConfigValid(dalteLorConfigItems))
                {
                    // A configuration without a General item is rejected before SaveConfigToFile
                    // runs, and the lists are not cleared.
                    throw new ApplicationException("Invalid Config File");
                }
                //save the ls config to disk only if it is valid
                _configManager.SaveConfigToFile(configfile);
                // Lists are cleared so a new config replaces rather than appends; General values
                // not present in the new config keep their old values, except DalteLorVersion,
                // which becomes null.
                PrepareConfigSettingsForNewConfig(configSettings);
                //updating the settings
                foreach (var item in dalteLorConfigItems)
                {
                    // Items are applied in list order, so later General items overwrite values set
                    // by earlier ones. An exception here, such as a malformed number or a missing
                    // key, stops the loop. By then the lists are already cleared and the text
                    // already saved, so the settings object is left partly filled and the method
                    // returns false.
                    ProcessConfigItem(configSettings, item);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Configuration could not be updated: " + ex.Message);
                saveSuccess = false;
            }

            return saveSuccess;
        }

        /// <summary>
        /// Only checks that at least one General item is present. Other items are not inspected
        /// here, so errors in them surface later in ProcessConfigItem.
        /// </summary>
        private bool IsConfigValid(List<DalteLorConfigItem> dalteLorConfigItems)
        {
            return dalteLorConfigItems.Any(x => x.Type == ConfigItemType.General); //check if we have the general
        }

        /// <summary>
        /// Builds fresh settings from the stored text. When that text is null or empty, nothing is
        /// parsed, and the result holds only what the ConfigSettings constructor sets plus the
        /// default trigger.
        /// </summary>
        public IConfigSettings LoadConfigFromFile()
        {
            var configSettings = new ConfigSettings();
            var fileContent = _configManager.LoadConfigFromFile();
            if (!string.IsNullOrEmpty(fileContent))
            {
                // The boolean result is ignored, so settings are returned even when validation or
                // parsing fails, possibly partly filled. This call also writes the text back
                // through SaveConfigToFile.
                UpdateConfigSettings(configSettings, fileContent);
            }
            if (configSettings.TriggersList.Count == 0)
            {
                //add the default trigger
                var defaultPeriod = TimeSpan.FromDays(1); //24h
                // One day is 864,000,000,000 ticks (24 × 3,600 × 10,000,000), stored as Interval.
                // StartDateTime is midnight of the current local day.
                configSettings.TriggersList.Add(new Trigger
                {
                    ScheduleName = "OncePerDay",
                    ExecutionMode = ExecutionMode.Daily,
                    Interval = defaultPeriod.Ticks,
                    WeekDays = 0,
                    MonthDays = 0,
                    StartDateTime = DateTime.Now.Date
                });
            }

            return configSettings;
        }

        /// <summary>
        /// Runs only after validation and saving succeed, so a rejected configuration never empties
        /// these lists.
        /// </summary>
        private static void PrepareConfigSettingsForNewConfig(IConfigSettings configSettings)
        {
            configSettings.FileList.Clear();
            configSettings.SerialsList.Clear();
            configSettings.RegistryList.Clear();
            configSettings.TriggersList.Clear();
            configSettings.UrlList.Clear();
        }

        /// <summary>
        /// Each item carries its values as key/value Settings, and lookups take the first setting
        /// whose key matches, so repeated keys after the first are ignored. Null items and items
        /// with no settings are skipped without error, and types not handled by the switch are
        /// ignored.
        /// </summary>
        public void ProcessConfigItem(IConfigSettings configSettings, DalteLorConfigItem configItem)
        {
            if (configItem != null && configItem.Settings.Count > 0)
            {
                switch (configItem.Type)
                {
                    case ConfigItemType.General:
                        // Despite its name, this variable holds the AgentKey setting. Guid.Parse
                        // throws FormatException on a malformed value, which aborts the whole
                        // update through the caller's catch.
                        var lastChangedValue = configItem.Settings.FirstOrDefault(x => x.Key == "AgentKey")?.Value;
                        if (!string.IsNullOrEmpty(lastChangedValue))
                        {
                            configSettings.AgentKey = Guid.Parse(lastChangedValue);
                        }

                        // A missing or empty RetrySendAttempts or RetrySendTime keeps the current
                        // value. A non-numeric value makes int.Parse throw.
                        var retrySendAttempts = configItem.Settings.FirstOrDefault(x => x.Key == "RetrySendAttempts")
                            ?.Value;
                        if (!string.IsNullOrEmpty(retrySendAttempts))
                        {
                            configSettings.RetrySendAttempts = int.Parse(retrySendAttempts);
                        }

                        var retrySendTime = configItem.Settings.FirstOrDefault(x => x.Key == "RetrySendTime")?.Value;
                        if (!string.IsNullOrEmpty(retrySendTime))
                        {
                            configSettings.RetrySendTime = int.Parse(retrySendTime);
                        }

                        configSettings.DalteLorVersion = configItem.Settings
                            .FirstOrDefault(x => x.Key == "DalteLorVersion")?.Value;

                        var lastChangedValue2 = configItem.Settings.FirstOrDefault(x => x.Key == "LastChanged")?.Value;
                        if (!string.IsNullOrEmpty(lastChangedValue2))
                        {
                            // The invariant culture makes parsing independent of the machine's
                            // regional settings.
                            configSettings.LastChanged = DateTime.Parse(lastChangedValue2, CultureInfo.InvariantCulture);
                        }
                        break;

                    case ConfigItemType.Url:
                        // Url and FileInfo items use the first setting's value whatever its key,
                        // so the order of settings inside these items matters.
                        configSettings.UrlList.Add(configItem.Settings[0].Value);
                        break;

                    case ConfigItemType.FileInfo:
                        configSettings.FileList.Add(new ScanFile
                        {
                            FileName = configItem.Settings[0].Value
                        });
                        break;

                    case ConfigItemType.RegistryKey:
                        // First throws InvalidOperationException if RootKey, Path or Value is
                        // missing. That aborts the whole update instead of skipping just this
                        // item.
                        configSettings.RegistryList.Add(new ScanRegistry
                        {
                            Rootkey = configItem.Settings.First(x => x.Key == "RootKey").Value,
                            KeyName = configItem.Settings.First(x => x.Key == "Path").Value,
                            ValueName = configItem.Settings.First(x => x.Key == "Value").Value
                        });
                        break;

                    case ConfigItemType.SerialKey:
                        // All five keys must be present. Variations is true only for the exact
                        // string "1", so values such as "true" or "01" give false.
                        configSettings.SerialsList.Add(new ScanSerials
                        {
                            Product = configItem.Settings.First(x => x.Key == "Product").Value,
                            Regkey = configItem.Settings.First(x => x.Key == "Path").Value,
                            SerialID = configItem.Settings.First(x => x.Key == "Serial").Value,
                            Value = configItem.Settings.First(x => x.Key == "Value").Value,
                            Variations = configItem.Settings.First(x => x.Key == "Variations").Value == "1"
                        });
                        break;

                    case ConfigItemType.Trigger:
                        TriggerType trigger;
                        // The TryParse result is ignored. Names are matched case-sensitively and
                        // numeric strings are also accepted. On failure, trigger holds the enum's
                        // zero value, so the item is handled like whichever member has that value.
                        Enum.TryParse(configItem.Settings.First(x => x.Key == "Type").Value, out trigger);

                        if (trigger == TriggerType.Schedule || trigger == TriggerType.AfterScan)
                        {
                            ExecutionMode executionmode;
                            // An unparsable ExecutionMode likewise becomes the enum's zero value
                            // without any error.
                            Enum.TryParse(configItem.Settings.First(x => x.Key == "ExecutionMode").Value,
                                out executionmode);
                            // Every listed key must be present, and the numeric ones must parse;
                            // otherwise an exception aborts the update. Interval is parsed as a
                            // 64-bit value.
                            configSettings.TriggersList.Add(new Trigger
                            {
                                Type = trigger,
                                ScheduleName = configItem.Settings.First(x => x.Key == "ScheduleName").Value,
                                StartDateTime =
                                    DateTime.Parse(configItem.Settings.First(x => x.Key == "StartDateTime").Value,
                                        CultureInfo.InvariantCulture),
                                Interval = long.Parse(configItem.Settings.First(x => x.Key == "Interval").Value),
                                WeekDays = int.Parse(configItem.Settings.First(x => x.Key == "WeekDays").Value),
                                MonthDays = int.Parse(configItem.Settings.First(x => x.Key == "MonthDays").Value),
                                ExecutionMode = executionmode
                            });
                        }
                        else if (trigger == TriggerType.Event)
                        {
                            throw new Exception("TODO: TriggerType Event");
                        }
                        break;
                }
            }
        }
    }
}
