using System;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.Recognition
{
    /// <summary>
    /// Puts a recognized value (model, manufacturer, serial number) into the asset being scanned and its
    /// custom fields, unless the field is locked, recognition gave nothing, or a value the scan or a user set
    /// (one recognition did not set before) stands.
    /// </summary>
    public class AssetCustomFieldReplacer
    {
        private readonly IScanningAsset scanningAsset;
        private readonly bool? fieldLock;
        private readonly string recognizedValue;
        private readonly string scannedValue;
        private readonly string storedValue;
        private readonly Action<string> setScannedValue;
        private readonly Action<string> setStoredValue;
        private readonly string fieldName;
        private readonly AssetCustom assetCustom;
        private readonly Func<bool> isSetByRecognition;
        private readonly IDateTimeService dateTimeService;

        public AssetCustomFieldReplacer(IScanningAsset scanningAsset, bool? fieldLock, string recognizedValue, string scannedValue, string storedValue,
            Action<string> setScannedValue, Action<string> setStoredValue, string fieldName, AssetCustom assetCustom, Func<bool> isSetByRecognition,
            IDateTimeService dateTimeService)
        {
            this.scanningAsset = scanningAsset;
            this.fieldLock = fieldLock;
            this.recognizedValue = recognizedValue;
            this.scannedValue = scannedValue;
            this.storedValue = storedValue;
            this.setScannedValue = setScannedValue;
            this.setStoredValue = setStoredValue;
            this.fieldName = fieldName;
            this.assetCustom = assetCustom;
            this.isSetByRecognition = isSetByRecognition;
            this.dateTimeService = dateTimeService;
        }

        /// <returns>Whether the value was replaced.</returns>
        public bool ReplaceWhenNeeded()
        {
            if (fieldLock.GetValueOrDefault() || string.IsNullOrEmpty(recognizedValue))
            {
                return false;
            }

            var current = string.IsNullOrEmpty(scannedValue) ? storedValue : scannedValue;
            if (current == recognizedValue || (!string.IsNullOrEmpty(current) && !isSetByRecognition()))
            {
                return false;
            }

            Logger.LogSection(LogSection.Recognition, LogLevel.Debugging, scanningAsset, $"Recognition changed {fieldName} from '{current}' to '{recognizedValue}' for asset being scanned '{scanningAsset?.AssetUnique}'");
            setScannedValue?.Invoke(recognizedValue);
            if (assetCustom != null)
            {
                setStoredValue?.Invoke(recognizedValue);
                assetCustom.Lastchanged = dateTimeService.GetDatabaseDateTime();
            }

            return true;
        }
    }
}
