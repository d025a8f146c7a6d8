/*
 * Converts a list of DalteLorConfigItem to and from XML text and keeps that text in one XML file
 * in the application base directory. Callers serialize with ToXml before SaveConfigToFile, and
 * pass the text from LoadConfigFromFile into FromXml.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.BL
{
    public class ConfigManager
    {

        /// <summary>
        /// Built from the application base directory, so saving and loading use the same file
        /// whatever the current working directory is.
        /// </summary>
        private string configPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "daltelorconfiguration.xml");

        public string ToXml(List<DalteLorConfigItem> configItems)
        {
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(configItems.GetType());
            using (var textWriter = new System.IO.StringWriter())
            {
                using (var xmlWriter = System.Xml.XmlWriter.Create(textWriter))
                {
                    xmlSerializer.Serialize(xmlWriter, configItems);
                    // StringWriter reports UTF-16, so the XML declaration names utf-16.
                    return textWriter.ToString();
                }
            }
        }

        public List<DalteLorConfigItem> FromXml(string xml)
        {
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<DalteLorConfigItem>));
            // Encoding.Unicode yields UTF-16 bytes, which match the utf-16 declaration that ToXml
            // writes.
            using (var textReader = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(xml)))
            {
                return (List<DalteLorConfigItem>)xmlSerializer.Deserialize(textReader);
            }
        }

        public void SaveConfigToFile(string configfile)
        {
            System.IO.File.WriteAllText(configPath, configfile);
        }

        public string LoadConfigFromFile()
        {
            if (System.IO.File.Exists(configPath))
            {
                return System.IO.File.ReadAllText(configPath);
            }
            // Callers get an empty string, not an exception, when the file does not exist yet.
            return string.Empty;
        }
    }
}
