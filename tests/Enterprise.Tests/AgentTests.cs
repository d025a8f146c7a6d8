using System.Linq;
using System.Net;
using PrineMex.SA.AirWatch;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The service agents' own rules, with the vendor's REST answers faked.
    /// </summary>
    public class AgentTests
    {
        [Fact]
        public void AirWatchScan_PutsEachDeviceWithItsAppsAndUserInItsOrganizationGroup()
        {
            var http = new FakeHttp
            {
                Answer = uri => uri switch
                {
                    "https://aw.test/API/" => (HttpStatusCode.OK, "{\"Status\": true}"),
                    "https://aw.test/API/mdm/devices/" => (HttpStatusCode.OK, "{'Devices':[" +
                        "{'Id':{'Value':5},'Uuid':'d5','MacAddress':'0A0B0C0D0E0F','PlatformId':{'Id':{'Value':0},'Name':'Apple'},'LocationGroupId':{'Id':{'Value':7}},'UserId':{'Id':{'Value':9}}}," +
                        "{'Id':{'Value':6},'Uuid':'d6','PlatformId':{'Id':{'Value':42},'Name':'Other'},'LocationGroupId':{'Id':{'Value':7}},'UserId':{'Id':{'Value':9}}}]," +
                        "'Page':0,'PageSize':500,'Total':2}"),
                    "https://aw.test/API/mdm/devices/5/apps" => (HttpStatusCode.OK, "{'DeviceApps':[{'ApplicationName':'Mail','Version':'1.2'}],'Page':0,'PageSize':500,'Total':1}"),
                    "https://aw.test/API/system/users/9" => (HttpStatusCode.OK, "{'Id':{'Value':9},'Uuid':'u9','UserName':'jdoe','LocationGroupId':'7'}"),
                    "https://aw.test/API/system/groups/7" => (HttpStatusCode.OK, "{'Id':{'Value':7},'Uuid':'g7','Name':'HQ'}"),
                    _ => (HttpStatusCode.NotFound, "")
                }
            };

            var groups = new AirWatchServiceAgent(http).Scan(null, null, null, client: http.CreateClient().SetBaseAddress("https://aw.test/API/"));

            var group = Assert.Single(groups);
            Assert.Equal("HQ", group.Name);
            var device = Assert.Single(group.AirWatchDevices); // the device of an unsupported platform is left out
            Assert.Equal("d5", device.Uuid);
            Assert.Equal("Mail", Assert.Single(device.AirWatchApplications).Name);
            var user = Assert.Single(group.AirWatchUsers);
            Assert.Equal("jdoe", user.UserName);
            Assert.Equal(5, Assert.Single(user.AirWatchDevices).DeviceId);
        }

        [Fact]
        public void Office365V2GlobalAdministrators_OfATenantWithoutTheActivatedRole_MarkNoUserAndAskNoMembers()
        {
            // A tenant where no one has signed in to Azure yet: Graph lists no Global Administrator directory role.
            var http = new FakeHttp
            {
                Answer = uri => uri.Contains("/directoryRoles?") ? (HttpStatusCode.OK, "{\"value\": []}") : (HttpStatusCode.NotFound, "")
            };
            var user = new PrineMex.Domain.Office365.Office365User { ObjectId = System.Guid.NewGuid() };

            new PrineMex.SA.Office365V2Agent(http).GetGlobalAdministratorsAsync(http.CreateClient(),
                new System.Collections.Generic.List<PrineMex.Domain.Office365.Office365User> { user },
                new System.Collections.Generic.List<PrineMex.Domain.Office365.Office365Group>()).GetAwaiter().GetResult();

            Assert.NotEqual(true, user.IsGlobalAdministrator);
            Assert.Single(http.Requests);
        }

        [Fact]
        public void EsxiScan_GivesTheHostTheDatastoresAndMachinesItHolds()
        {
            // The vSphere stand-in's host: each folder of VSPHERE_DATASTORES a datastore, each .vmx a machine.
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "esxi-" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, "ds1", "web01"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(root, "ds1", "web01", "web01.vmx"), "displayName = \"web01\"\nmemSize = \"2048\"\n");
            System.Environment.SetEnvironmentVariable("VSPHERE_DATASTORES", root);

            var esxi = new PrineMex.SA.Vmware.VCenterV2Client(new PrineMex.Utilities.DateSources.DummyDateTimeService()).ScanEsxi("root", "secret", "127.0.0.1");

            Assert.Equal("ds1", Assert.Single(Assert.Single(esxi.Datastores).Disks).Name);
            var machine = Assert.Single(esxi.VirtualMachines);
            Assert.Equal("poweredOff", machine.IsRunning);
            Assert.Equal(2048m, machine.MemorySizeMb);
        }
    }
}
