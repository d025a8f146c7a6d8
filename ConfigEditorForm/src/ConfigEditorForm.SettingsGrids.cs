/*
 * Loads key/value settings from .NET Configuration files into DataGridViews and keeps the raw XML
 * text in configXml in step with entries added from default dictionaries. It also runs the add and
 * edit dialogs that guard against duplicate keys, checks for unsaved changes when the form closes,
 * and restarts a Windows service by name. One key, the one compared against
 * ResourceLookup.csv(-572537581), is never shown in a grid: its value goes into firstSourceLabel
 * or secondSourceLabel, chosen by the text of the selected tab, and its cell shows a fixed string.
 * Because of that, every grid-filling call depends on which tab is selected at the time.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;

public sealed partial class ConfigEditorForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Appends to currentTableGrid each entry of existingEntries whose key has no row yet, matching
    /// keys without regard to case. It works on a copy, so existingEntries itself is never changed.
    /// </summary>
    private void MergePendingEntries()
    {
        try
        {
            // The copy made by CopyDictionary compares keys ordinally, so the Remove calls below
            // match keys exactly, whatever comparer existingEntries uses.
            Dictionary<string, string> dictionary = CopyDictionary(existingEntries);
            List<string> list = new List<string>();
            bool flag = false;
            // Any row whose key or value cell is null throws on ToString, and the catch at the end
            // reports it.
            foreach (DataGridViewRow row in currentTableGrid.Rows)
            {
                foreach (KeyValuePair<string, string> pair in dictionary)
                {
                    // If several rows share a key, that key is queued more than once, which does
                    // no harm because Remove on a key that is already gone simply returns false.
                    if (string.Equals(pair.Key, row.Cells[0].Value.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        list.Add(pair.Key);
                    }
                    // This test sits inside the inner loop, so it only runs when the copy has at
                    // least one entry. It also only matches when the lookup strings are lower
                    // case, because the cell text is lower-cased before comparison.
                    if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572537087)) && row.Cells[1].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572537113)))
                    {
                        flag = true;
                    }
                }
            }
            foreach (string key in list)
            {
                dictionary.Remove(key);
            }

            // When that key/value pair is present, the two keys that InitializeDefaults gives
            // empty values are dropped, so no rows are added for them.
            if (flag)
            {
                dictionary.Remove(ResourceLookup.csv(-572537108));
                dictionary.Remove(ResourceLookup.csv(-572537122));
            }

            // When every entry already has a row, configXml is neither parsed nor rewritten.
            if (dictionary.Any())
            {
                XmlDocument doc = LoadXmlDocument(configXml);
                foreach (KeyValuePair<string, string> pair in dictionary)
                {
                    AddRow(currentTableGrid, pair);
                }
                // AddRow only touches the grid, so this stores the document exactly as it was
                // parsed from configXml.
                configXml = doc.InnerXml;
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572537137) + e.Message);
        }
    }

    /// <summary>
    /// Makes a shallow key-by-key copy that callers can change freely. The new dictionary uses the
    /// default case-sensitive comparer, whatever comparer the source had. If the copy fails, for
    /// example because original is null, the error is reported and the entries copied so far are
    /// returned (none for a null source), so callers never receive null.
    /// </summary>
    protected Dictionary<string, string> CopyDictionary(Dictionary<string, string> original)
    {
        Dictionary<string, string> clone = new Dictionary<string, string>();
        try
        {
            foreach (KeyValuePair<string, string> pair in original)
            {
                clone.Add(pair.Key, pair.Value);
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572537203) + e.Message);
        }
        return clone;
    }

    /// <summary>
    /// Reloads appSettingsGrid from the appSettings section and then adds any defaults it lacks.
    /// AddMissingSettings must run after the grid is filled, because it decides what is missing by
    /// reading the grid.
    /// </summary>
    private void LoadAppSettingsGrid(Configuration config)
    {
        try
        {
            AppSettingsSection section = config.AppSettings;
            // With no section, the method returns before the grid is cleared, so the previous rows
            // stay visible.
            if (section == null)
                return;
            appSettingsGrid.Rows.Clear();
            foreach (KeyValueConfigurationElement setting in section.Settings)
            {
                AddRow(appSettingsGrid, new KeyValuePair<string, string>(setting.Key, setting.Value));
            }
            AddMissingSettings();
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572537249) + e.Message);
        }
    }

    /// <summary>
    /// Works like LoadAppSettingsGrid, but for a named section that is read into currentDetailGrid,
    /// and it does not add missing defaults.
    /// </summary>
    private void LoadFileSettingsGrid(Configuration config)
    {
        try
        {
            // The "as" cast gives null when the section is missing or is not an
            // AppSettingsSection; in either case the grid keeps its old rows.
            AppSettingsSection section = config.GetSection(ResourceLookup.csv(-572538100)) as AppSettingsSection;
            if (section == null)
                return;
            currentDetailGrid.Rows.Clear();
            foreach (KeyValueConfigurationElement setting in section.Settings)
            {
                AddRow(currentDetailGrid, new KeyValuePair<string, string>(setting.Key, setting.Value));
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572537312) + e.Message);
        }
    }

    /// <summary>
    /// Compares activeLookup with the keys in appSettingsGrid and adds each missing pair in two
    /// places: as a grid row and as an XML entry under one node of configXml. Both stores gain the
    /// same entries in the same order.
    /// </summary>
    private void AddMissingSettings()
    {
        try
        {
            // Keys are matched against the grid without regard to case, but the removals below act
            // on an ordinal copy, so they use the exact key text taken from the copy itself.
            Dictionary<string, string> dictionary = CopyDictionary(activeLookup);
            XmlDocument doc;
            List<string> list = new List<string>();
            foreach (DataGridViewRow currentRow in appSettingsGrid.Rows)
            {
                var currentRow1 = currentRow;
                list.AddRange(dictionary.Where(x => string.Equals(currentRow1.Cells[0].Value.ToString(), x.Key, StringComparison.InvariantCultureIgnoreCase)).Select(x => x.Key));
            }
            foreach (string key in list)
            {
                dictionary.Remove(key);
            }

            if (dictionary.Count > 0)
            {
                doc = LoadXmlDocument(configXml);
                // The node is chosen once by an XPath expression, and every missing entry is
                // appended under it.
                XmlNode appSettingsNode = doc.SelectSingleNode(ResourceLookup.csv(-572532226));
                foreach (KeyValuePair<string, string> pair in dictionary)
                {
                    AddRow(appSettingsGrid, pair);
                    AppendXmlEntry(doc, pair.Key, pair.Value, appSettingsNode);
                }
                // The serialized document replaces configXml, so the grid and the XML text now
                // hold the same added entries.
                configXml = doc.InnerXml;
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572532258) + e.Message);
        }
    }

    /// <summary>
    /// Builds the default dictionaries and the profile map. Every one of them compares keys without
    /// regard to case.
    /// </summary>
    private void InitializeDefaults()
    {
        try
        {
            // The two source dictionaries have the same five keys and differ only in the first
            // value. The last two keys carry empty values, and these are the same keys that
            // MergePendingEntries drops and that EditSetting and EditRowWithOptions add.
            firstSourceSettings = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
            {
                {ResourceLookup.csv(-572532335), ResourceLookup.csv(-572532337)}, {ResourceLookup.csv(-572532353), ResourceLookup.csv(-572532375)}, {ResourceLookup.csv(-572532410), ResourceLookup.csv(-572532422)}, {ResourceLookup.csv(-572537108), string.Empty}, {ResourceLookup.csv(-572537122), string.Empty}
            };

            secondSourceSettings = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
            {
                {ResourceLookup.csv(-572532335), ResourceLookup.csv(-572532434)}, {ResourceLookup.csv(-572532353), ResourceLookup.csv(-572532375)}, {ResourceLookup.csv(-572532410), ResourceLookup.csv(-572532422)}, {ResourceLookup.csv(-572537108), string.Empty}, {ResourceLookup.csv(-572537122), string.Empty}
            };

            firstPresets = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
            {
                {ResourceLookup.csv(-572532479), ResourceLookup.csv(-572532491)}
            };

            secondPresets = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
            {
                {ResourceLookup.csv(-572532483), ResourceLookup.csv(-572532501)}, {ResourceLookup.csv(-572532519), ResourceLookup.csv(-572532554)}, {ResourceLookup.csv(-572532549), ResourceLookup.csv(-572532605)}, {ResourceLookup.csv(-572532618), ResourceLookup.csv(-572532639)}
            };

            // Only one profile is created, and its key, as returned by GetKey, is the only entry
            // in entriesByKey.
            ServerProfile profileSpecActive = ServerProfile.Create(ResourceLookup.csv(-572532631), ResourceLookup.csv(-572532479), new[]
            {
                ResourceLookup.csv(-572532479), ResourceLookup.csv(-572532646), ResourceLookup.csv(-572532664), ResourceLookup.csv(-572532678)
            }, ResourceLookup.csv(-572532690));
            entriesByKey = new Dictionary<string, ServerProfile>(StringComparer.InvariantCultureIgnoreCase) { { profileSpecActive.GetKey(), profileSpecActive } };
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572532727) + e.Message);
        }
    }
    /// <summary>
    /// Encrypts the connection strings section with the provider named by the lookup string and
    /// saves the file. A section that is missing or already protected causes no change and no save.
    /// </summary>
    private static void ProtectConnectionStrings(System.Configuration.Configuration config)
    {
        try
        {
            ConnectionStringsSection connectionStringsSection = config.GetSection(ResourceLookup.csv(-572535309)) as ConnectionStringsSection;
            if (connectionStringsSection != null)
            {
                // Returning early here avoids protecting the section a second time and avoids
                // writing the file when nothing changed.
                if (connectionStringsSection.SectionInformation.IsProtected) { return; }
                connectionStringsSection.SectionInformation.ProtectSection(ResourceLookup.csv(-572535317));
                config.Save();
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572531750) + e.Message);
        }
    }

    /// <summary>
    /// Handles FormClosing. It compares the saved state with the current state and asks before
    /// discarding changes, and it sets e.Cancel unless the user answers Yes.
    /// </summary>
    private void ConfirmClose(object sender, FormClosingEventArgs e)
    {
        try
        {
            // Each tab is checked only if it exists. The connection string saved on disk is read
            // fresh from the file, and a missing file or entry throws here and ends up in the
            // catch.
            string dbConString = configTabs.TabPages.ContainsKey(ResourceLookup.csv(-572531811)) ? OpenConfiguration(firstConfigPath).ConnectionStrings.ConnectionStrings[ResourceLookup.csv(-572536254)].ConnectionString : string.Empty;
            string sysDbConString = configTabs.TabPages.ContainsKey(ResourceLookup.csv(-572531827)) ? OpenConfiguration(secondConfigPath).ConnectionStrings.ConnectionStrings[ResourceLookup.csv(-572536254)].ConnectionString : string.Empty;

            // This rebuilds the connection string from the tab's grid and the label value held in
            // memory. An empty result makes the comparison below skip that tab.
            string dbCon = configTabs.TabPages.ContainsKey(ResourceLookup.csv(-572531811)) ? BuildConnectionString(firstTabGrid, firstSourceLabel, null) : string.Empty;
            string sysDbCon = configTabs.TabPages.ContainsKey(ResourceLookup.csv(-572531827)) ? BuildConnectionString(secondTabGrid, secondSourceLabel, null) : string.Empty;

            // The current tab's XML is stored here in the same way SaveCurrentTabXml does, so
            // unsaved edits on the visible tab count in the comparison.
            string selectedTab = configTabs.SelectedTab.Text.ToLowerInvariant();
            if (selectedTab == ResourceLookup.csv(-572535688))
            {
                firstSourcePath = configXml;
            }
            else if (selectedTab == ResourceLookup.csv(-572535719))
            {
                footerText = configXml;
            }

            // lastSelectedName and lastSelectedValue act as the baseline for firstSourcePath and
            // footerText. Any difference, or any changed connection string, brings up the prompt.
            if (lastSelectedName != firstSourcePath ||
                lastSelectedValue != footerText ||
                (!dbCon.Equals(string.Empty) && dbConString != dbCon) ||
                (!sysDbCon.Equals(string.Empty) && sysDbConString != sysDbCon))
            {
                DialogResult dr = AskYesNoWarning(ResourceLookup.csv(-572531843));
                // Any answer other than Yes keeps the form open.
                e.Cancel = !(dr == DialogResult.Yes);
            }
            else
            {
                // The warning appears only when firstStateFlag holds false. A null value, which
                // RestartService leaves alone when the service is not found, does not trigger it.
                if (firstStateFlag != null && !(bool)firstStateFlag && checker.GetBotAgent().IsInstalled())
                {
                    ShowWarning(ResourceLookup.csv(-572531951), null);
                }
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ResourceLookup.csv(-572531988) + ex.Message);
            // Even when the checks above fail, the user still gets the same choice, so a failure
            // cannot force the form closed.
            e.Cancel = AskYesNoWarning(ResourceLookup.csv(-572531843)) != DialogResult.Yes;
        }
    }

    /// <summary>
    /// Shows the add dialog and appends the new pair to dgv, unless a row with the same key already
    /// exists (compared without regard to case).
    /// </summary>
    private void AddSetting(DataGridView dgv)
    {
        try
        {
            using (SettingEditorDialog frmNewSetting = new SettingEditorDialog(false))
            {
                DialogResult result;
                // The dialog is shown again only while it returns DialogResult.None. OK or Cancel
                // ends the loop, so after a duplicate warning the dialog does not reopen.
                do
                {
                    result = frmNewSetting.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        string newSetinngKey = frmNewSetting.GetKey();
                        bool valid;
                        string newSettingValue = frmNewSetting.GetValue();
                        valid = false;
                        foreach (DataGridViewRow row in dgv.Rows)
                        {
                            // Here "valid" means a duplicate was found.
                            if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(newSetinngKey.ToLowerInvariant()))
                            {
                                valid = true;
                            }
                        }

                        if (!valid)
                        {
                            AddRow(dgv, new KeyValuePair<string, string>(newSetinngKey, newSettingValue));
                        }
                        else
                        {
                            ShowWarning(ResourceLookup.csv(-572532139), null);
                        }
                    }

                } while (result == DialogResult.None);
            }

        }
        catch (Exception ex)
        {
            ShowErrorMessage(ResourceLookup.csv(-572532161) + ex.Message);
        }
    }
    /// <summary>
    /// Offers only the connectionLabels keys that dgv does not already contain and appends the
    /// chosen pair. It then adds or removes dependent rows, depending on which value was chosen for
    /// the key compared against ResourceLookup.csv(-572537087).
    /// </summary>
    private void EditSetting(DataGridView dgv)
    {
        try
        {
            // The dictionary is a fresh copy, so removing the keys already in use does not change
            // connectionLabels.
            Dictionary<string, string> allSettings = connectionLabels.ToDictionary(x => x.Key, x => x.Value);
            int indexOfDb;
            string newSettingKey;
            bool currentValBool = false;
            int indexOfSysDb;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                var row1 = row;
                // Keys are matched ordinally here, so a row whose key differs only in case does
                // not remove that option.
                string key = allSettings.FirstOrDefault(x => row1.Cells[0].Value.ToString() == x.Key).Key;
                if (key != null)
                {
                    allSettings.Remove(key);
                }

                if (key != null && key.ToLowerInvariant().Equals(ResourceLookup.csv(-572532212)))
                {
                    // Convert.ToBoolean accepts "True" or "False" text and throws on other text,
                    // and the outer catch reports that error.
                    currentValBool = Convert.ToBoolean(row1.Cells[1].Value);
                }
            }

            // When that setting is true, two more keys are taken out of the choices.
            if (currentValBool)
            {
                allSettings.Remove(ResourceLookup.csv(-572531229));
                allSettings.Remove(ResourceLookup.csv(-572537122));
            }
            KeyValueEditorDialog newSetting = new KeyValueEditorDialog(allSettings, false);
            DialogResult result;

            try
            {
                do
                {
                    result = newSetting.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        newSettingKey = newSetting.GetKey();
                        string newSettingValue = newSetting.GetValue(newSettingKey);

                        bool valid = false;
                        indexOfDb = -1;
                        indexOfSysDb = -1;
                        // The row indices are recorded before the new row is added. Because AddRow
                        // appends at the end, these indices stay valid.
                        foreach (DataGridViewRow row in dgv.Rows)
                        {
                            if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(newSettingKey.ToLowerInvariant()))
                            {
                                valid = true;
                            }
                            if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572538342)))
                            {
                                indexOfDb = row.Index;
                            }
                            if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572537581)))
                            {
                                indexOfSysDb = row.Index;
                            }
                        }

                        if (!valid)
                        {
                            // For this key, the value is passed through NormalizeConfigPath before
                            // it is stored.
                            if (newSettingKey.Trim().Equals(ResourceLookup.csv(-572531242), StringComparison.InvariantCultureIgnoreCase))
                            {
                                newSettingValue = NormalizeConfigPath(newSettingValue);
                            }
                            AddRow(dgv, new KeyValuePair<string, string>(newSettingKey, newSettingValue));

                            // Removing the lower-indexed row first shifts every later row up by
                            // one. With indexOfDb = 2 and indexOfSysDb = 5, row 2 is removed first
                            // and the other row, now at index 4, is removed next.
                            if (newSettingKey.ToLowerInvariant().Equals(ResourceLookup.csv(-572537087)) && newSettingValue.ToLowerInvariant().Equals(ResourceLookup.csv(-572537113)))
                            {
                                if (indexOfDb > -1)
                                { RemoveRow(dgv, indexOfDb); };
                                // If indexOfSysDb comes before indexOfDb, its index is not
                                // affected by the first removal, so it is not adjusted.
                                if (indexOfDb > -1 && indexOfDb < indexOfSysDb) { indexOfSysDb--; }
                                if (indexOfSysDb > -1)
                                { RemoveRow(dgv, indexOfSysDb); }

                            }
                            // With the other value, the two empty-valued default keys are
                            // appended, but only for whichever of the scanned rows was not found.
                            if (newSettingKey.ToLowerInvariant().Equals(ResourceLookup.csv(-572537087)) && newSettingValue.ToLowerInvariant().Equals(ResourceLookup.csv(-572532422)))
                            {
                                if (indexOfDb == -1)
                                {
                                    AddRow(dgv, new KeyValuePair<string, string>(ResourceLookup.csv(-572537108), string.Empty));
                                }
                                if (indexOfSysDb == -1)
                                {
                                    AddRow(dgv, new KeyValuePair<string, string>(ResourceLookup.csv(-572537122), string.Empty));
                                }
                            }
                        }
                        else
                        {
                            ShowWarning(ResourceLookup.csv(-572532139), null);
                        }
                    }
                } while (result == DialogResult.None);
            }
            finally
            {
                newSetting.Dispose();
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ResourceLookup.csv(-572531249) + ex.Message);
        }
    }

    /// <summary>
    /// Removes the row at the given index. An out-of-range index, or any other failure, is reported
    /// instead of thrown.
    /// </summary>
    private static void RemoveRow(DataGridView dgv, int index)
    {
        try
        {
            dgv.Rows.RemoveAt(index);
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ResourceLookup.csv(-572531337) + ex.Message);
        }
    }

    /// <summary>
    /// Edits the selected row in place using SettingEditorDialog. The row's key goes in cells[0]
    /// and its value in cells[1], so the selection must contain at least two cells in that order.
    /// Otherwise the indexer throws and the catch reports it.
    /// </summary>
    private void EditRow(DataGridView dgv, Dictionary<string, string> currentSettings)
    {
        try
        {
            string currentVal;
            SettingEditorDialog frmNewSetting = new SettingEditorDialog(true);
            try
            {
                DataGridViewSelectedCellCollection cells = dgv.SelectedCells;
                string currentKey;
                bool exists = false;

                currentKey = cells[0].Value.ToString();
                if (currentSettings != null)
                {
                    // "exists" depends on the comparer of currentSettings, and when
                    // currentSettings is null it stays false.
                    if (currentSettings.ContainsKey(currentKey)) { exists = true; }
                }

                frmNewSetting.LoadSetting(currentKey, cells[1].Value.ToString(), exists);
                DialogResult result;

                do
                {
                    result = frmNewSetting.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        string newKey = frmNewSetting.GetKey();
                        string newVal = frmNewSetting.GetValue();

                        bool valid = false;
                        // A rename that only changes the case, for example "Key" to "KEY", skips
                        // the duplicate scan and is always accepted.
                        if (!string.Equals(currentKey, newKey, StringComparison.InvariantCultureIgnoreCase))
                        {
                            foreach (DataGridViewRow row in dgv.Rows)
                            {
                                if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(newKey.ToLowerInvariant()) && cells[0].Value.ToString() != newKey)
                                {
                                    valid = true;
                                }
                            }
                        }

                        if (!valid)
                        {
                            cells[0].Value = newKey;
                            // The value for this key is stored in a label field instead of the
                            // grid, and it is rewritten first.
                            if (newKey.Trim().ToLowerInvariant().Equals(ResourceLookup.csv(-572537581)))
                            {
                                currentVal = newVal;
                                // Every occurrence of the first lookup string is replaced before
                                // the value is wrapped, so the wrapping string cannot appear
                                // inside the value, unless the replacement string itself contains
                                // it.
                                currentVal = currentVal.Replace(ResourceLookup.csv(-572531379), ResourceLookup.csv(-572531403));
                                // The value is wrapped only when neither its first nor its last
                                // character equals the wrapping string. An empty value throws at
                                // Substring(0, 1), and the catch reports it.
                                if (!currentVal.Substring(0, 1).Equals(ResourceLookup.csv(-572531379)) && !currentVal.Substring(currentVal.Length - 1, 1).Equals(ResourceLookup.csv(-572531379)))
                                {
                                    currentVal = ResourceLookup.csv(-572531379) + currentVal + ResourceLookup.csv(-572531379);
                                }

                                // When the selected tab matches neither name, the rewritten value
                                // is discarded, but the cell still shows the fixed text.
                                if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535688)))
                                {
                                    firstSourceLabel = currentVal;
                                }
                                else if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535719)))
                                {
                                    secondSourceLabel = currentVal;
                                }
                                // The cell shows this fixed text, and the real value is kept in
                                // the label field.
                                cells[1].Value = ResourceLookup.csv(-572531396);
                            }
                            else if (newKey.Trim().Equals(ResourceLookup.csv(-572531242), StringComparison.InvariantCultureIgnoreCase))
                            {
                                cells[1].Value = NormalizeConfigPath(newVal);
                            }
                            else
                            {
                                cells[1].Value = newVal;
                            }

                        }
                        else
                        {
                            ShowWarning(ResourceLookup.csv(-572532139), null);

                        }
                    }
                } while (result == DialogResult.None);
            }
            finally
            {
                frmNewSetting.Dispose();
            }
        }
        catch (Exception ex)
        {
            ShowErrorMessage(ResourceLookup.csv(-572531422) + ex.Message);
        }
    }

    /// <summary>
    /// Edits the selected row using KeyValueEditorDialog. The dialog lists every connectionLabels
    /// key not yet used by another row, plus the row's own key. After the edit, the dependent rows
    /// are added or removed in the same way EditSetting does it.
    /// </summary>
    private void EditRowWithOptions(DataGridView dgv, Dictionary<string, string> currentSettings)
    {
        try
        {
            DataGridViewSelectedCellCollection cells = dgv.SelectedCells;

            Dictionary<string, string> allSettings = connectionLabels.ToDictionary(x => x.Key, x => x.Value);
            KeyValueEditorDialog newSetting;
            int indexOfDb;
            string newSettingKey;
            bool currentValBool = false;
            int indexOfSysDb;

            foreach (DataGridViewRow row in dgv.Rows)
            {
                var row1 = row;
                string key = allSettings.FirstOrDefault(x => row1.Cells[0].Value.ToString() == x.Key).Key;
                // The selected row keeps its own key among the choices, so the dialog can show it
                // as the current selection.
                if (row1.Cells[0].Value.ToString() != cells[0].Value.ToString() && key != null)
                {
                    allSettings.Remove(key);
                }

                if (key != null && key.ToLowerInvariant().Equals(ResourceLookup.csv(-572532212)))
                {
                    currentValBool = Convert.ToBoolean(row1.Cells[1].Value);
                }
            }

            if (currentValBool)
            {
                allSettings.Remove(ResourceLookup.csv(-572531229));
                allSettings.Remove(ResourceLookup.csv(-572537122));
            }
            newSetting = new KeyValueEditorDialog(allSettings, true);
            DialogResult result;
            try
            {
                string currentSettingKey = cells[0].Value.ToString();
                // This check uses ordinal key equality and throws when currentSettings is null. It
                // differs from EditRow, which checks for null and uses the dictionary's own
                // comparer.
                bool exists = currentSettings.Any(x => x.Key == currentSettingKey);
                newSetting.LoadSetting(currentSettingKey, cells[1].Value.ToString(), exists);
                do
                {
                    result = newSetting.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        newSettingKey = newSetting.GetKey();
                        string newSettingValue = newSetting.GetValue(newSettingKey);
                        bool valid = false;
                        indexOfDb = -1;
                        indexOfSysDb = -1;

                        // The indices are taken before cells[0] is changed, so if the edited row's
                        // old key was one of the two scanned keys, it is counted at its own index.
                        foreach (DataGridViewRow row in dgv.Rows)
                        {
                            if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(newSettingKey.ToLowerInvariant()) && cells[0].Value.ToString() != newSettingKey)
                            {
                                valid = true;
                            }
                            if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572538342)))
                            {
                                indexOfDb = row.Index;
                            }
                            if (row.Cells[0].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572537581)))
                            {
                                indexOfSysDb = row.Index;
                            }

                        }

                        if (!valid)
                        {
                            cells[0].Value = newSettingKey;
                            if (newSettingKey.ToLowerInvariant().Equals(ResourceLookup.csv(-572537581)))
                            {
                                // Unlike in EditRow, the value is stored without replacement or
                                // wrapping.
                                string currentSettingValue = newSettingValue;

                                if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535688)))
                                {
                                    firstSourceLabel = currentSettingValue;
                                }
                                else if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535719)))
                                {
                                    secondSourceLabel = currentSettingValue;
                                }
                                cells[1].Value = ResourceLookup.csv(-572531396);
                            }
                            else if (newSettingKey.Trim().Equals(ResourceLookup.csv(-572531242), StringComparison.InvariantCultureIgnoreCase))
                            {
                                cells[1].Value = NormalizeConfigPath(newSettingValue);
                            }
                            else
                            {
                                cells[1].Value = newSettingValue;
                            }

                            // These checks read the cells after the update, so they see the new
                            // key and the value as shown in the grid. For the label key, the grid
                            // shows the fixed text, not the typed value.
                            if (cells[0].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572537087)) && cells[1].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572537113)))
                            {
                                if (indexOfDb > -1)
                                { RemoveRow(dgv, indexOfDb); }
                                if (indexOfDb > -1 && indexOfDb < indexOfSysDb) { indexOfSysDb--; }
                                if (indexOfSysDb > -1)
                                { RemoveRow(dgv, indexOfSysDb); }

                            }
                            if (cells[0].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572537087)) && cells[1].Value.ToString().ToLowerInvariant().Equals(ResourceLookup.csv(-572532422)))
                            {
                                if (indexOfDb == -1)
                                {
                                    AddRow(dgv, new KeyValuePair<string, string>(ResourceLookup.csv(-572537108), string.Empty));
                                }

                                if (indexOfSysDb == -1)
                                {
                                    AddRow(dgv, new KeyValuePair<string, string>(ResourceLookup.csv(-572537122), string.Empty));
                                }

                            }
                        }
                        else
                        {
                            ShowWarning(ResourceLookup.csv(-572532139), null);

                        }
                    }

                } while (result == DialogResult.None);
            }
            finally
            {
                newSetting.Dispose();
            }

        }
        catch (Exception ex)
        {
            ShowErrorMessage(ResourceLookup.csv(-572531463) + ex.Message);
        }
    }

    /// <summary>
    /// Adds the tab-specific prefix and a separator to the value unless the value already starts
    /// with the prefix, then limits the result to 128 characters. The prefix is matched to the tab
    /// name without regard to case.
    /// </summary>
    private string NormalizeConfigPath(string newSettingValue)
    {
        string prefix = string.Empty;
        // When the tab matches neither name, the prefix stays empty. Since every string starts
        // with an empty string, the value then comes back unchanged except for the length limit.
        if (configTabs.SelectedTab.Text.Equals(ResourceLookup.csv(-572535688), StringComparison.InvariantCultureIgnoreCase))
        {
            prefix = ResourceLookup.csv(-572531537);
        }
        else if (configTabs.SelectedTab.Text.Equals(ResourceLookup.csv(-572535719), StringComparison.InvariantCultureIgnoreCase))
        {
            prefix = ResourceLookup.csv(-572531553);
        }

        // A blank value becomes just the prefix, with no separator added.
        if (string.IsNullOrWhiteSpace(newSettingValue))
        {
            return prefix;
        }

        string password = newSettingValue.StartsWith(prefix) ? newSettingValue : prefix + ResourceLookup.csv(-572531569) + newSettingValue;
        // Example: a 10-character prefix, a 1-character separator and a 200-character value give
        // 211 characters, which is cut to the first 128.
        if (password.Length > 128)
        {
            password = password.Substring(0, 128);
        }

        return password;
    }
    /// <summary>
    /// Stops the service with the exact given name, waits for it to stop, pauses one second, starts
    /// it again and waits for it to run. It sets startedBefore to true on success and to false on
    /// any failure. If no service has that name, the method returns with startedBefore as it was
    /// passed in.
    /// </summary>
    private static void RestartService(string serviceName, ref bool? startedBefore)
    {
        ServiceController admin = null;

        try
        {
            admin = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);
            if (admin == null)
                return;
            TimeSpan timeout = TimeSpan.FromMilliseconds(60000);

            // Stop is called only when the status text matches the lookup string. The wait after
            // it still runs, so a service that is neither stopping nor stopped will time out.
            if (admin.Status.ToString().Equals(ResourceLookup.csv(-572531593)))
            {
                admin.Stop();
            }
            // Each wait allows up to 60 seconds, and if the status is not reached in time,
            // WaitForStatus throws into the catch below.
            admin.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
            System.Threading.Thread.Sleep(1000);

            if (admin.Status.ToString().Equals(ResourceLookup.csv(-572531591)))
            {
                admin.Start();
            }
            admin.WaitForStatus(ServiceControllerStatus.Running, timeout);
            startedBefore = true;
        }
        catch (Exception e)
        {
            if (serviceName.Equals(ResourceLookup.csv(-572536802)))
            {
                ShowWarning(ResourceLookup.csv(-572531605), null);
            }
            else
            {
                ShowErrorMessage(ResourceLookup.csv(-572530697) + e.Message);
            }
            // A failure anywhere, including a timeout, sets this to false, whichever message was
            // shown.
            startedBefore = false;
        }
        finally
        {
            if (admin != null) admin.Dispose();
        }
    }

    /// <summary>
    /// Appends a row with the key and its value. This overload handles object values by calling
    /// ToString only for the label key, so a null value for that key throws and the catch reports
    /// it.
    /// </summary>
    private void AddRow(DataGridView dgv, KeyValuePair<string, object> setting)
    {
        try
        {
            int count;
            DataGridViewRow row;
            count = dgv.Rows.Add();
            row = dgv.Rows[count];
            row.Cells[dgv.Columns[0].Name].Value = setting.Key;

            // The key is trimmed and lower-cased before comparison, so spacing and case around the
            // label key do not matter.
            if (setting.Key.ToLowerInvariant().Trim() == ResourceLookup.csv(-572537581))
            {
                if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535688)))
                {
                    firstSourceLabel = setting.Value.ToString();
                }
                else if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535719)))
                {
                    secondSourceLabel = setting.Value.ToString();
                }
                row.Cells[dgv.Columns[1].Name].Value = ResourceLookup.csv(-572531396);
            }
            else
            {
                row.Cells[dgv.Columns[1].Name].Value = setting.Value;
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572530724) + e.Message);
        }
    }

    /// <summary>
    /// Appends a row with the key and its value, and for the label key stores the value in the
    /// field of the selected tab. Loading a grid while another tab is selected therefore puts the
    /// label into the other tab's field.
    /// </summary>
    private void AddRow(DataGridView dgv, KeyValuePair<string, string> setting)
    {
        try
        {
            int count;
            DataGridViewRow row;
            // Rows.Add returns the index of the new row, and the cells are found by the names of
            // the grid's first two columns.
            count = dgv.Rows.Add();
            row = dgv.Rows[count];
            row.Cells[dgv.Columns[0].Name].Value = setting.Key;
            if (setting.Key.ToLowerInvariant().Trim() == ResourceLookup.csv(-572537581))
            {
                if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535688)))
                {
                    firstSourceLabel = setting.Value;
                }
                else if (configTabs.SelectedTab.Text.ToLowerInvariant().Equals(ResourceLookup.csv(-572535719)))
                {
                    secondSourceLabel = setting.Value;
                }
                row.Cells[dgv.Columns[1].Name].Value = ResourceLookup.csv(-572531396);
            }
            else
            {
                row.Cells[dgv.Columns[1].Name].Value = setting.Value;
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572530724) + e.Message);
        }
    }

    /// <summary>
    /// Stores configXml in the field that belongs to the selected tab. Two tab names lead to
    /// firstSourcePath, one leads to footerText, and any other tab changes nothing.
    /// </summary>
    private void SaveCurrentTabXml()
    {
        try
        {
            string selectedTab = configTabs.SelectedTab.Text.ToLowerInvariant();
            if (selectedTab == ResourceLookup.csv(-572535688) || selectedTab == ResourceLookup.csv(-572535702))
            {
                firstSourcePath = configXml;
            }
            else if (selectedTab == ResourceLookup.csv(-572535719))
            {
                footerText = configXml;
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572530771) + e.Message);
        }
    }

    /// <summary>
    /// Returns false only when both agents are installed, at least one mismatch between the two
    /// sources is found, and the user answers No. If both agents are not installed, or an error
    /// occurs, it returns true.
    /// </summary>
    private bool CanProceed()
    {
        try
        {

            // pendingChanges collects one line for each mismatch found, separated by a lookup
            // string, and it is cleared again before returning true.
            if (checker.GetBotAgent().IsInstalled() && checker.GetDaemon().IsInstalled())
            {
                pendingChanges = string.Empty;

                if (!SourcesMatchByKey())
                {
                    pendingChanges = ResourceLookup.csv(-572530820) + firstConfigName + ResourceLookup.csv(-572530917) + secondConfigName;
                }
                // The two label values are compared ordinally, so a difference in case counts as a
                // mismatch.
                if (firstSourceLabel != secondSourceLabel)
                {
                    if (pendingChanges != string.Empty)
                    {
                        pendingChanges += ResourceLookup.csv(-572530946);
                    }
                    pendingChanges += ResourceLookup.csv(-572530971);
                }

                if (!SourcesMatchByAlias())
                {
                    if (pendingChanges != string.Empty)
                    {
                        pendingChanges += ResourceLookup.csv(-572530946);
                    }
                    pendingChanges = pendingChanges + ResourceLookup.csv(-572531031) + firstSectionName + ResourceLookup.csv(-572531152) + secondSectionName;
                }

                if (pendingChanges != string.Empty)
                {
                    // Only the answer No stops the caller, and the default cursor is restored
                    // before returning.
                    if (AskYesNoWarning(pendingChanges + ResourceLookup.csv(-572531169)) == DialogResult.No)
                    {
                        this.Cursor = Cursors.Default;
                        return false;
                    }
                }
                pendingChanges = string.Empty;
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572531192) + e.Message);
        }
        return true;
    }

    /// <summary>
    /// Opens an arbitrary .config file as if it were an executable's configuration. On failure it
    /// reports the error and returns null, so callers that use the result right away will throw.
    /// </summary>
    public static Configuration OpenConfiguration(string fileName)
    {
        try
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap()
            {
                ExeConfigFilename = fileName
            };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572534333) + e.Message);
        }

        return null;
    }

    /// <summary>
    /// Parses rawXML. If that fails, it parses the current configXml instead, and if that also
    /// fails it returns an empty document. Callers here pass configXml itself and write
    /// doc.InnerXml back, so a double failure sets configXml to an empty string.
    /// </summary>
    private XmlDocument LoadXmlDocument(string rawXML)
    {
        XmlDocument doc = new XmlDocument();
        try
        {
            try { doc.LoadXml(rawXML); }
            catch (Exception ex)
            {
                ShowErrorMessage(ResourceLookup.csv(-572534353) + ex.Message + ResourceLookup.csv(-572534412));
                // When rawXML is configXml, this retry reads the same text again and lands in the
                // outer catch.
                doc.LoadXml(configXml);
            }
        }
        catch (Exception e)
        {
            ShowErrorMessage(ResourceLookup.csv(-572534457) + e.Message);
        }
        return doc;
    }
}
