/*
 * CsvHelper converter that strips a trailing parenthesized suffix from a model string and
 * translates the rest through IScanConfig.TranslateModel. Any failure is logged and yields an
 * empty string rather than an exception.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using PrineMex.Logging;
using System;

namespace PrineMex.BL.DatabaseCache
{
    public sealed class DisplayModelTranslate : DefaultTypeConverter
    {
        private readonly IScanConfig _scanConfig;

        public DisplayModelTranslate(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig;
        }

        public override object? ConvertFromString(string? text, IReaderRow row, MemberMapData memberMapData)
        {
            var model = string.Empty;

            try
            {
                text = RemoveTrailingModelInformation(text);
                model = _scanConfig.TranslateModel(text);
            }
            catch
            {
                Logger.LogSection(LogSection.ExtendedDisplay, LogLevel.Critical, "Failed to translate " + text + ".", LoggingType.OnlyPublishedException);
            }

            return model;
        }

        /// <summary>
        /// Cuts from the last "(" when the text ends with ")". For example, "Foo (rev2)" becomes
        /// "Foo " with its trailing space kept, while "(abc)" stays whole because its "(" sits at
        /// index 0.
        /// </summary>
        private static string? RemoveTrailingModelInformation(string? text)
        {
            if (text != null && text.EndsWith(')'))
            {
                var index = text.LastIndexOf("(");
                if (index > 0)
                {
                    return text.Remove(index);
                }
            }

            return text;
        }
    }
}
