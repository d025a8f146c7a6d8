/*
 * Reads and writes agent settings in a one-section INI file in the application base directory.
 * LoadConfig parses the file into sections and keeps the node whose name matches the configured
 * section. ReadKey looks values up in that node, so LoadConfig must run first; GetConfig and
 * SaveEchoSettings call it themselves. Writes go through a separate in-memory list that Update
 * fills and Save writes out, replacing the whole file with one section header and the listed
 * key=value lines. GetConfig turns the raw strings into an EchoIniInfo and falls back to defaults
 * for missing or unparsable values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.BL
{
    public class IniFileManagerCore : IIniFileManager
    {

        private readonly string _path;
        public const string Section = "default";       
        private string _section;

        private ININode _iniNode;
        /// <summary>
        /// Holds pending entries for Save in insertion order with unique keys. It is separate from
        /// _iniNode, so any key not passed to Update is left out of the file on Save.
        /// </summary>
        private DataItemList _iniData = new DataItemList();

        public IniFileManagerCore(string iniPath = "DalteLor.ini", string section = Section)
        {
            this._section = section;   
            // A relative iniPath is resolved against the base directory and turned into a full
            // path. An absolute iniPath replaces the base directory in Path.Combine.
            _path = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, iniPath)).FullName;
        }
        

        public string ReadKey(string key)
        {
            return _iniNode.Get(key);
        }

        public void Update(string key, string value)
        {
            this.AddOrReplace(_iniData, new DataItem() { Key = key, Value = value });
        }

        public void AddOrReplace( DataItemList list, DataItem item)
        {
            // Keys compare by ordinal, case-sensitive equality, so "Port" and "port" are kept as
            // two entries.
            int found = list.FindIndex(delegate(DataItem n) { return n.Key.Equals(item.Key); });
            if (found != -1)
                list[found] = item;
            else
                list.Add(item);
        }

        public void Save()
        {            
            using (StreamWriter sw = System.IO.File.CreateText(_path))
            {
                sw.WriteLine("[" + _section + "]");
                foreach (DataItem entry in _iniData)
                {
                    sw.WriteLine(entry.Key + "=" + entry.Value);
                }
            }
        }

        public void LoadConfig()
        {
            List<KeyValuePair<string, ININode>> nodes = LoadNodes(_path);
            // If no section name matches, _iniNode becomes null.
            _iniNode = nodes.Where(x => x.Key == _section).Select(x => x.Value).FirstOrDefault();
        }

        public EchoIniInfo GetConfig()
        {
            LoadConfig();
            var result = new EchoIniInfo();
            // Enabled is on when the key is absent, and any value other than "1" counts as off.
            result.Enabled = (ReadKey("Enabled") ?? "1") == "1";
            try
            {
                var rawAgentKey = ReadKey("AgentKey") ?? "";
                // An empty or absent key becomes Guid.Empty, and malformed text that makes
                // Guid.Parse throw is mapped to Guid.Empty by the catch.
                result.AgentKey = Guid.Parse(rawAgentKey.Length <= 0 ? Guid.Empty.ToString() : rawAgentKey);
            }
            catch
            {
                result.AgentKey = Guid.Empty;
            }

            
            try
            {
                var rawAgentId = ReadKey("AssetId") ?? "";
                result.AssetId = Guid.Parse(rawAgentId.Length <= 0 ? Guid.Empty.ToString() : rawAgentId);
            }
            catch
            {
                result.AssetId = Guid.Empty;
            }
            result.ComputerName = ReadKey("ComputerName") ?? "";
            result.Server = ReadKey("Server") ?? "";
            result.Port = ReadKey("Port") ?? "9524";

            if (!string.IsNullOrEmpty(result.Server))
            {
                result.Url = "https://" + result.Server + ":" + result.Port;
            }

            try
            {
                var rawLastScan = ReadKey("LastScan");
                // The stored value is a tick count, matching what SaveEchoSettings writes; for
                // example, "0" gives DateTime.MinValue. Empty or non-numeric text leaves the value
                // null.
                result.LastScan = string.IsNullOrEmpty(rawLastScan) ? new Nullable<DateTime>() : new DateTime(long.Parse(rawLastScan));
            }
            catch
            {
                result.LastScan = new Nullable<DateTime>();
            }
            try
            {
                var rawLastSent = ReadKey("LastSent");
                result.LastSent = string.IsNullOrEmpty(rawLastSent) ? new Nullable<DateTime>() : new DateTime(long.Parse(rawLastSent));
            }
            catch
            {
                result.LastSent = new Nullable<DateTime>();
            }
            try
            {
                var rawUpdateStatus = ReadKey("Status") ?? UpdateStatus.Undefined.ToString();
                // Enum.Parse accepts the member name that SaveEchoSettings writes, and an unknown
                // name throws and falls back to Undefined.
                result.Status = (UpdateStatus)Enum.Parse(typeof(UpdateStatus), rawUpdateStatus);
            }
            catch
            {
                result.Status = UpdateStatus.Undefined;
            }

            result.Version = ReadKey("Version") ?? "";

            result.Sudo = ReadKey("Sudo") ?? "";
            result.SudoPass = ReadKey("SudoPass") ?? "public";
            result.ForceScan = (ReadKey("ForceScan") ?? "0") == "1";
            result.DebugLogging = (ReadKey("DebugLogging") ?? "0") == "1";

            return result;
        }

        public void SaveEchoSettings(EchoIniInfo settings)
        {
            LoadConfig();

            // Server and Port are not taken from settings; their current file values are carried
            // over because Save rewrites the file only from _iniData. A missing key is written
            // back with an empty value.
            Update("Server", _iniNode.Get("Server"));
            Update("Port", _iniNode.Get("Port"));
            // The Sudo keys are copied only when present, so Save does not add them to a file that
            // lacked them.
            if (_iniNode.Get("Sudo") != null) Update("Sudo", _iniNode.Get("Sudo"));
            if (_iniNode.Get("SudoPass") != null) Update("SudoPass", _iniNode.Get("SudoPass"));
            Update("AgentKey", settings.AgentKey != Guid.Empty ? settings.AgentKey.ToString() : "");
            Update("Enabled", settings.Enabled ? "1" : "0");
            Update("AssetId", settings.AssetId.ToString());
            Update("ComputerName", settings.ComputerName);
            
            Update("LastScan", settings.LastScan.HasValue ? settings.LastScan.Value.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
            Update("LastSent", settings.LastSent.HasValue ? settings.LastSent.Value.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
           
            Update("Status", settings.Status.ToString());
            Update("Version", settings.Version);

            // ForceScan and DebugLogging are written only when true. When false they are left out
            // unless an earlier Update on this instance added them, so the rewritten file omits
            // them and GetConfig reads the default "0".
            if (settings.ForceScan)
            {
                Update("ForceScan", "1");
            }

            if (settings.DebugLogging)
            {
                Update("DebugLogging", "1");
            }

            this.Save();
        }




        private List<KeyValuePair<string, ININode>> LoadNodes(string path)
        {
            List<KeyValuePair<string, ININode>> nodes = new List<KeyValuePair<string, ININode>>();
            ININode parent = null;
            FileInfo fi = new FileInfo(path);

            // A missing file is created with just the section header, so the read below finds an
            // empty section instead of failing.
            if (!File.Exists(path))
            {
                using (StreamWriter sw = System.IO.File.CreateText(path))
                {
                    sw.WriteLine("[" + _section + "]");
                }
            }
            
            using (Stream stream = fi.OpenRead())
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // trim it
                        line = line.Trim();
                        // if line is empty then move to begining while loop
                        char[] chars = line.ToCharArray();
                        // Blank lines and lines starting with ';' are skipped as comments.
                        if (chars.Length == 0 || chars[0] == ';') continue;
                        // if first char is '[' and last char is ']' 
                        // then this is a name of a section
                        if (chars[0] == '[' && chars[chars.Length - 1] == ']')
                        {
                            // name of the node without brackets
                            string name = new string(chars, 1, chars.Length - 2);
                            // set parent
                            parent = new ININode(name);
                            // and add to collection
                            nodes.Add(new KeyValuePair<string, ININode>(name, parent));
                            // Later key lines attach to this node until the next header. A
                            // repeated section name adds a second node, and LoadConfig keeps the
                            // first one.
                            continue;
                        }
                        // if line is not section then it is key and value
                        string[] keyValueArray = line.Split('=');
                        // Lines with no '=' or with more than one are ignored, so a value that
                        // contains '=' is not read. Key and value keep any spaces around the '='.
                        if (keyValueArray.Length == 2)
                        {
                            parent.Add(keyValueArray[0], keyValueArray[1]);
                        }
                    }
                }
            }
            return nodes;
        }
    }
}
