/*
 * Sets the default product ID saved in LicenseData, taking it from the edition in a config file or
 * from a product name given on the command line. PrepareRun always registers the config-file
 * option, but registers the product option and its list of available names only in provider or MBS
 * mode. RunCommand uses the config file when it is specified and the product name otherwise. In
 * both paths the matched product's ID is saved, with a notice logged first when it differs from
 * the stored one. The command's own parameter is hidden from help.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Utils;

public class LicenseCommand2 : CommandBase {
    private CommandParameter configFileParameter;
    private CommandParameter productParameter;
    private List<string> productNames;

    public override CommandParameter GetParameter() {
        CommandParameter x = new CommandParameter(StringTable.LookupString1957(), StringTable.LookupString1958());
        // Hidden, so the command is left out of the visible command list.
        x.SetVisible(false);
        return x;
    }

    protected override void RunCommand() {
        // The config file wins over the product option. A blank path, a missing file and text that
        // fails the version regex each end the run as failed before anything is loaded.
        if (configFileParameter.IsSpecified()) {
            if (string.IsNullOrWhiteSpace(configFileParameter.GetValue())) {
                ConsoleWriter.WriteError(StringTable.LookupString1959());
                Finish(false);
                return;
            }

            var configFileName = configFileParameter.GetValue();

            if (!File.Exists(configFileName)) {
                ConsoleWriter.WriteError(StringTable.LookupString1173(), configFileName);
                Finish(false);
                return;
            }

            var configVersionRE = new Regex(StringTable.LookupString1960());
            // The whole file is read as text only to test it against the version pattern.
            var text = File.ReadAllText(configFileName);
            if (!configVersionRE.IsMatch(text)) {
                ConsoleWriter.WriteError(StringTable.LookupString1961());
                Finish(false);
                return;
            }

            try {
                TordaFenBackupConfig.LoadConfig(configFileName);
                // Picks the first product whose edition equals the edition of the config just
                // loaded.
                var id = LicenseService.GetInstance().GetProducts().FirstOrDefault(p => p.GetEdition() == TordaFenBackupConfig.Edition);

                if (id != null) {
                    // The comparison ignores case; only a real change is logged, but the ID is
                    // saved either way.
                    if (string.Compare(LicenseData.Instance.DefaultProductID, id.GetProductId(), StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        AppLog.LogNotice(
                            string.Format(
                                StringTable.LookupString1962(),
                                LicenseData.Instance.DefaultProductID, id.GetProductId()));
                    }
                    LicenseData.Instance.DefaultProductID = id.GetProductId();
                    LicenseData.Instance.Save();
                    WriteLineFormat(StringTable.LookupString1963(), id.GetName());
                }
                else {
                    ConsoleWriter.WriteError(StringTable.LookupString1785(), TordaFenBackupConfig.Edition.ToString());
                }
            }
            catch (Exception ex) {
                ConsoleWriter.WriteError(StringTable.LookupString1964(), ex.Message);
                Finish(false);
            }
            finally {
                // Runs after both success and failure, calling LoadConfig with null once the
                // edition has been read.
                TordaFenBackupConfig.LoadConfig(null);
            }
        }
        else if (productParameter != null && productParameter.IsSpecified()) {
            if (string.IsNullOrWhiteSpace(productParameter.GetValue())) {
                ConsoleWriter.WriteError(StringTable.LookupString1965());
                Finish(false);
                return;
            }

            // The name must be one of the available product names collected in PrepareRun,
            // compared exactly and case-sensitively.
            if (!productNames.Contains(productParameter.GetValue())) {
                ConsoleWriter.WriteError(StringTable.LookupString1966(), productParameter.GetValue());
                Finish(false);
                return;
            }

            // IsSameID looks for the given name among all products returned by the service, not
            // only the available ones.
            var id = LicenseService.GetInstance().GetProducts().FirstOrDefault(IsSameID);
            if (id != null) {
                if (string.Compare(LicenseData.Instance.DefaultProductID, id.GetProductId(), StringComparison.OrdinalIgnoreCase) != 0)
                {
                    AppLog.LogNotice(
                        string.Format(
                            StringTable.LookupString1967(), 
                            LicenseData.Instance.DefaultProductID, id.GetProductId()));
                }
                LicenseData.Instance.DefaultProductID = id.GetProductId();
                LicenseData.Instance.Save();
                // In MBS mode only the product name is printed. Otherwise the freeze-billing state
                // picks one of three messages: not freeze-billed, freeze-billed with a
                // frozen-until date, or freeze-billed without a date.
                if (ProductSettings.GetInstance().IsMbs) {
                    WriteLineFormat(StringTable.LookupString1968(), id.GetName());
                }
                else {
                    string upgradePath;
                    DateTime? frozenUntil;
                    bool freezeBilled = ((ICredentialProvider)LicenseService.GetInstance()).IsFreezeBilled(((LicenseState)LicenseService.GetInstance()).GetAccountName(), id.GetProductId(), string.Empty, false, out upgradePath, out frozenUntil, string.Empty);
                    if (!freezeBilled) {
                        WriteLineFormat(StringTable.LookupString1969(), upgradePath ?? String.Empty);
                    } else if (frozenUntil.HasValue) {
                        WriteLineFormat(StringTable.LookupString1970(), upgradePath ?? String.Empty, frozenUntil.Value);
                    } else {
                        WriteLineFormat(StringTable.LookupString1971(), upgradePath ?? String.Empty);
                    }
                    WriteLineFormat(StringTable.LookupString1963(), id.GetName());
                }
            }
            else {
                ConsoleWriter.WriteError(StringTable.LookupString1785(), TordaFenBackupConfig.Edition.ToString());
            }
        }
    }

    /// <summary>
    /// Plain string equality, so "Pro" and "pro" do not match.
    /// </summary>
    private bool IsSameID(ProductInfo productInfo) {
        return string.Equals(productInfo.GetName(), productParameter.GetValue());
    }

    protected override void PrepareRun() {
        // Either provider mode or the MBS product setting turns on the product-name option and the
        // matching help text.
        bool mbs = LicenseManager<LicenseService>.IsProviderMode() || ProductSettings.GetInstance().IsMbs;
        ParameterList().SetDescription(StringTable.LookupString1972() + Environment.NewLine + Environment.NewLine + (mbs ? StringTable.LookupString1973() : StringTable.LookupString1974()) + Environment.NewLine);

        configFileParameter = new CommandParameter(StringTable.LoadString408(), StringTable.LookupString1975());
        ParameterList().Add(configFileParameter);

        if (mbs) {
            productNames =
                LicenseService.GetInstance().GetProducts()
                  .Where(p => p.IsAvailable())
                  .Select(vc => vc.GetName())
                  .ToList();

            // The help text lists the allowed product names joined by a string-table separator.
            productParameter = new CommandParameter(StringTable.Text310(), string.Format(StringTable.LookupString1976(), string.Join(StringTable.Text307(), productNames)));
            ParameterList().Add(productParameter);
        }

        SetDestinationPath(StringTable.LookupString1977());
    }
}
