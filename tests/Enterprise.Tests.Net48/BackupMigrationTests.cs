using System.IO;
using System.Linq;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.ServiceCommon.Business;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.Net48
{
    // GarraLia.AutoConfigure (093): a Banckup XML export migrated from the command line into a configuration.
    public class BackupMigrationTests
    {
        private const string Export = @"<banckup>
  <job>
    <name>Docs</name>
    <historics>0</historics>
    <vss>false</vss>
    <schedule type='week'><time>21:30:00</time><days>mon,sun</days></schedule>
    <repoList>
      <repository type='local'><url>/srv/backup</url><password>secret</password></repository>
      <repository type='remote'><url>https://storage.invalid</url></repository>
    </repoList>
    <content><path>/home/docs</path><filter>*.tmp</filter><scriptBefore>pre.sh</scriptBefore></content>
  </job>
  <job>
    <name>Mail</name>
    <historics>3</historics>
    <schedule type='auto'><time>05:00:00</time></schedule>
    <repoList><repository type='remote' /></repoList>
  </job>
</banckup>";

        [Fact]
        public void MigratesAnExportIntoAConfiguration()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string export = Path.Combine(dir, "export.xml"), output = Path.Combine(dir, "config.json");
            File.WriteAllText(export, Export);

            Assert.Equal(0, GarraLia.AutoConfigure.Program.Main(new[] { "Banckup", export, output }));

            Configuration config = JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(output));
            Assert.Equal(new long[] { 1, 2, 3 }, config.SaveSetConfigurationList.Keys.OrderBy(k => k).ToArray());
            SaveSetConfiguration disk = config.SaveSetConfigurationList[1], cloud = config.SaveSetConfigurationList[2], mail = config.SaveSetConfigurationList[3];

            Assert.Equal("Docs Disk (1)", disk.SaveSetName);
            Assert.Equal(SaveSetStorageType.Disk, disk.StorageType);
            Assert.Equal("/srv/backup", disk.LocalStoragePath);
            Assert.Equal(7, disk.SnapshotDeletionDelay);
            Assert.False(disk.SaveOpenFiles);
            Assert.Equal("/home/docs", disk.SelectionItems.Single().Path);
            Assert.Equal("*.tmp", disk.SelectionFilters.Single().Pattern);
            Assert.True(disk.RunScriptBefore);
            Assert.False(disk.RunScriptAfter);
            ScheduleTask weekly = disk.ScheduleTasks.Single();
            Assert.Equal(TaskFrequency.Daily, weekly.Frequency);
            Assert.Equal("1,7", weekly.ScheduleSpan);
            Assert.Equal(new System.TimeSpan(21, 30, 0), weekly.ScheduleTime);

            Assert.Equal("Docs Cloud (2)", cloud.SaveSetName);
            Assert.Equal(SaveSetStorageType.Cloud, cloud.StorageType);
            Assert.Null(cloud.LocalStoragePath);
            Assert.Equal(2, cloud.BackupOrder);

            Assert.Equal("Mail", mail.SaveSetName);
            Assert.True(mail.SaveOpenFiles);
            Assert.Equal(3, mail.ScheduleTasks.Single().MaxSnapshot);
            Assert.Equal(TaskFrequency.Weekly, mail.ScheduleTasks.Single().Frequency);
            Assert.Equal("H,4", mail.ScheduleTasks.Single().ScheduleSpan);
        }

        [Fact]
        public void MigratesAnAutoScheduleOfLessThanAnHourAsHourly()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string export = Path.Combine(dir, "export.xml"), output = Path.Combine(dir, "config.json");
            File.WriteAllText(export, "<banckup><job><name>Mail</name><historics>3</historics><schedule type='auto'><time>00:30:00</time></schedule>"
                + "<repoList><repository type='remote' /></repoList></job></banckup>");

            Assert.Equal(0, GarraLia.AutoConfigure.Program.Main(new[] { "Banckup", export, output }));

            Configuration config = JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(output));
            Assert.Equal("H,1", config.SaveSetConfigurationList.Values.Single().ScheduleTasks.Single().ScheduleSpan);
        }
    }
}

namespace Enterprise.Tests.Net48
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Text;
    using GarraLia.ControlStation;
    using GarraLia.RemotingSharedLib.Business;
    using GarraLia.RemotingSharedLib.Business.Preferences;
    using GarraLia.RemotingSharedLib.Business.UserContent;
    using GarraLia.ServiceCommon;
    using GarraLia.ServiceCommon.Business;
    using GarraLia.ServiceCommon.Business.Preferences;
    using GarraLia.ServiceCommon.Protocols;
    using GarraLia.ServiceCommon.Utils;
    using GarraLia.ServiceCommon.VMWare;
    using GarraLia.VMwareLib;
    using Unity;
    using Xunit;

    // GarraLia.ControlStation (094): one polling round against the control-station stand-in.
    public class ControlStationPollingTests
    {
        private static readonly string[] Actions =
        {
            "{\"Id\":1,\"Action\":\"CHANGE_WORKSPACE\",\"JsonParams\":\"{\\\"WorkSpace\\\":\\\"/srv/work\\\"}\"}",
            "{\"Id\":2,\"Action\":\"RUN_BACKUP\",\"JsonParams\":\"{\\\"Id\\\":5,\\\"TaskId\\\":1}\"}"
        };

        [Fact]
        public void RunsTheQueuedActions()
        {
            var agent = new Agent();
            agent.Preferences.ServerPref.IsBackupPolicyMember = true;
            string log = Poll(agent);

            Assert.Equal("/srv/work", agent.Preferences.LocalPref.UserWorkspace);
            Assert.Contains("PUT /computers/pc1/actions/1 {\"Status\":\"SUCCESS\"}", log);
            // Backup set 5 is unknown here.
            Assert.Contains("PUT /computers/pc1/actions/2 {\"Status\":\"ERROR\"}", log);
            Assert.Equal(new[] { ApplicationEventSeverity.Information, ApplicationEventSeverity.Error }, agent.Config.Events.Select(e => e.Severity).ToArray());
            Assert.Equal(ApplicationEventType.Control_Station_Action_ChangeWorkspace, agent.Config.Events[0].EventType);
            Assert.Equal(5L, agent.Config.Events[1].SaveSetId);
        }

        [Fact]
        public void RefusesActionsWhileTheLocalConfigurationIsNotSent()
        {
            var agent = new Agent();
            string log = Poll(agent);

            Assert.Null(agent.Preferences.LocalPref.UserWorkspace);
            Assert.Contains("PUT /computers/pc1/actions/1 {\"Status\":\"ERROR\"}", log);
            Assert.Contains("PUT /computers/pc1/actions/2 {\"Status\":\"ERROR\"}", log);
            Assert.All(agent.Config.Events, e => Assert.Equal(ApplicationEventSeverity.Error, e.Severity));
        }

        // Runs DoPolling once against the stand-in serving the two actions; returns what the stand-in logged.
        private static string Poll(Agent agent)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string state = Path.Combine(dir, "state.json");
            File.WriteAllText(state, "{\"actions\":[" + string.Join(",", Actions) + "]}");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            string server = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GarraLia.ControlStationServer.exe");
            var output = new StringBuilder();
            using (var process = Process.Start(new ProcessStartInfo("mono", "\"" + server + "\" \"" + state + "\" " + url) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                try
                {
                    WaitUntilListening(url);
                    var container = new UnityContainer();
                    container.RegisterInstance<IServicePlatformFactory>(agent);
                    var manager = new ControlStationManager(container)
                    {
                        HttpProtocolProvider = new HttpProtocolProvider(url, "pc1"),
                        PreferencesManager = agent.Preferences,
                        ServiceSaveSetManager = agent,
                        ServerServiceConfig = agent.Config,
                        JobScheduler = agent,
                        PlatformFactory = agent
                    };
                    manager.DoPolling();
                }
                finally
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
            lock (output) return output.ToString();
        }

        private static void WaitUntilListening(string url)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadString(url + "computers/none/configuration/version");
                    }
                    return;
                }
                catch (WebException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        // The backup service's parts the manager is handed: preferences, backup sets (none), event log, scheduler.
        private sealed class Agent : IServiceSaveSetManager, IJobScheduler, IServicePlatformFactory
        {
            public readonly Preferences Preferences = new Preferences();
            public readonly ServiceConfig Config = new ServiceConfig();

            public Dictionary<long, IServiceSaveSet> GetSaveSets() => new Dictionary<long, IServiceSaveSet>();
            public IList<IServiceSaveSet> GetSaveSetList() => new List<IServiceSaveSet>();
            public IServiceSaveSet CreateSaveSet(SaveSetElement saveSet, string computerId, bool isBackupOffline, int backupOrder, string storagePath, SaveSetType saveSetType) => throw new NotSupportedException();
            public void RescheduleTaskAt(SaveSetConfiguration saveSet, IScheduleTask task, bool isStandByTime, TimeSpan start, TimeSpan finish, bool isScheduled) { }
            public void RescheduleNow() { }
            public void ReschedulePolling() { }
            public IPlatformConfiguration Configuration => null;
            public IOSHelper OSHelper => null;
            public PasswordManager PasswordManager => new PasswordManager();
        }

        private sealed class Preferences : IPreferencesManager
        {
            public ServerPreferences ServerPref { get; } = new ServerPreferences();
            public LocalPreferences LocalPref { get; } = new LocalPreferences();
            public string LocalVersion => "1";
            public long LocalVersionNumber => 1;
            public long GetVersionNumber(string version) => long.Parse(version);
            public void SetLocalPrefUserWorkspace(string workspace) => LocalPref.UserWorkspace = workspace;
            public void SaveLocalApplicationPreferences() { }
            public void UpdateConfiguration(IConfiguration configuration) { }
            public void SaveConfiguration(bool toServer) { }
        }

        private sealed class ServiceConfig : IServiceConfig
        {
            public readonly List<ApplicationEvent> Events = new List<ApplicationEvent>();
            public UserInfo UserInfo { get; } = new UserInfo();
            public void AddEvent(ApplicationEvent applicationEvent, bool sendNow) => Events.Add(applicationEvent);
            public void AddSaveset(SaveSetElement saveSet) { }
            public void DeleteSaveSet(long saveSetId, string saveSetName) { }
            public void RefreshSaveSets() { }
            public void InitNtfsUsnInfos(long saveSetId) { }
            public void SaveToCache() { }
        }
    }

    // GarraLia.VMwareLib (096): a machine's disk read for backup, on the vSphere and VDDK stand-ins
    // over a datastore folder.
    public class VmWareBackupTests
    {
        [Fact]
        public void SnapshotsAMachineAndReadsItsDiskInBlocks()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string folder = Path.Combine(root, "ds1", "web01");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "web01.vmx"), "displayName = \"web01\"\nuuid.bios = \"42 01\"\nmemsize = \"2048\"\nscsi0:0.fileName = \"web01.vmdk\"\n");
            File.WriteAllText(Path.Combine(folder, "web01.vmdk"), "ddb.uuid = \"60 00 c2 9a\"\n");
            byte[] disk = Enumerable.Range(0, 3 * 1024 * 1024).Select(i => (byte) (i / 4096)).ToArray();
            File.WriteAllBytes(Path.Combine(folder, "web01-flat.vmdk"), disk);
            Environment.SetEnvironmentVariable("VSPHERE_DATASTORES", root);

            var container = new UnityContainer();
            container.RegisterInstance<NLog.ILogger>(NLog.LogManager.GetLogger("vmware"));
            var host = new VmWareHost(container);
            string password = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes("secret"), null, DataProtectionScope.CurrentUser));
            host.Connect("127.0.0.1", "root", password, 443, 902);

            IVmMachine machine = host.GetVmMachines().Single();
            Assert.Equal("web01", machine.Name);
            IVmWareDisk vmDisk = machine.Disks.Single();
            Assert.Equal(disk.Length, vmDisk.CapacityInBytes);

            host.CreateSnapshot(machine, out IVmObject first, out var changeIds);
            host.CreateSnapshot(machine, out IVmObject second, out changeIds);
            Assert.Equal("ooSnapshot_1", first.Name);
            Assert.Equal("ooSnapshot_2", second.Name);
            Assert.Equal("60 00 c2 9a", changeIds.Keys.Cast<string>().Single());

            // Without change tracking the whole disk is one changed range.
            DiskChangeInfo range = host.QueryChangedDiskAreas(machine, second, vmDisk.Key, vmDisk.CapacityInBytes, null).Single();
            Assert.Equal(disk.Length, range.Length);

            vmDisk.Open(true);
            List<VmBlockItem> blocks = vmDisk.Read(range, 1024 * 1024).ToList();
            vmDisk.Close();
            Assert.Equal(new long[] { 0, 1, 2 }, blocks.Select(b => b.Index));
            Assert.Equal(disk, blocks.SelectMany(b => b.Buffers).ToArray());
        }
    }
}
