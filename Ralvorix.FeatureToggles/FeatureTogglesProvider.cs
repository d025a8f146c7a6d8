namespace Ralvorix.FeatureToggles
{
    /// <summary>
    /// Which optional features are switched on. Each toggle is an AppContext switch named
    /// "Ralvorix.FeatureToggles.&lt;Property&gt;" (e.g. "Ralvorix.FeatureToggles.IsLapsEnabled"), set in the
    /// host's runtimeconfig.json (configProperties) or app/web.config (AppContextSwitchOverrides); a
    /// toggle that is not set is off. Values are read once per process.
    /// </summary>
    public static class FeatureTogglesProvider
    {
        public static bool IsAdDomainScanningOptionsEnabled { get; } = IsEnabled(nameof(IsAdDomainScanningOptionsEnabled));
        public static bool IsAdGroupsCleanupEnabled { get; } = IsEnabled(nameof(IsAdGroupsCleanupEnabled));
        public static bool IsBlockInOnPremEnabled { get; } = IsEnabled(nameof(IsBlockInOnPremEnabled));
        public static bool IsCatalogSoftwareEnabled { get; } = IsEnabled(nameof(IsCatalogSoftwareEnabled));
        public static bool IsCdpScanningEnabled { get; } = IsEnabled(nameof(IsCdpScanningEnabled));
        public static bool IsCloudScanningCredentialEncryptionEnabled { get; } = IsEnabled(nameof(IsCloudScanningCredentialEncryptionEnabled));
        public static bool IsCredentialfullFingerprintingEnabled { get; } = IsEnabled(nameof(IsCredentialfullFingerprintingEnabled));
        public static bool IsDalteLorGroupUpdateEnabled { get; } = IsEnabled(nameof(IsDalteLorGroupUpdateEnabled));
        public static bool IsDriverScanningEnabled { get; } = IsEnabled(nameof(IsDriverScanningEnabled));
        public static bool IsFingV3Enabled { get; } = IsEnabled(nameof(IsFingV3Enabled));
        public static bool IsIncludeAllIntuneDataEnabled { get; } = IsEnabled(nameof(IsIncludeAllIntuneDataEnabled));
        public static bool IsLapsEnabled { get; } = IsEnabled(nameof(IsLapsEnabled));
        public static bool IsLdapsEnabled { get; } = IsEnabled(nameof(IsLdapsEnabled));
        public static bool IsLldpScanningEnabled { get; } = IsEnabled(nameof(IsLldpScanningEnabled));
        public static bool IsMedicalProtocolsEnabled { get; } = IsEnabled(nameof(IsMedicalProtocolsEnabled));
        public static bool IsMigrateToCloudEnabled { get; } = IsEnabled(nameof(IsMigrateToCloudEnabled));
        public static bool IsMsGraphAzureAdScanningEnabled { get; } = IsEnabled(nameof(IsMsGraphAzureAdScanningEnabled));
        public static bool IsNewLinuxScanningEnabled { get; } = IsEnabled(nameof(IsNewLinuxScanningEnabled));
        public static bool IsNewNonWindowsMergingLogicEnabled { get; } = IsEnabled(nameof(IsNewNonWindowsMergingLogicEnabled));
        public static bool IsProductivityDisplaysEnabled { get; } = IsEnabled(nameof(IsProductivityDisplaysEnabled));
        public static bool IsRenamedComputerDetectionWithoutMacEnabled { get; } = IsEnabled(nameof(IsRenamedComputerDetectionWithoutMacEnabled));
        public static bool IsSyncOtDataToClassicEnabled { get; } = IsEnabled(nameof(IsSyncOtDataToClassicEnabled));
        public static bool IsUiModernizationEnabled { get; } = IsEnabled(nameof(IsUiModernizationEnabled));

        private static bool IsEnabled(string toggle)
        {
            return AppContext.TryGetSwitch("Ralvorix.FeatureToggles." + toggle, out var enabled) && enabled;
        }
    }
}
