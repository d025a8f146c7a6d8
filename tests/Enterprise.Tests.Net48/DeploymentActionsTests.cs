using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The deployment package editor (deployment/DeploymentActions.aspx: 126's markup on its code-behind and
    /// LS.CF.DeploymentActions.Load, which the deployment master runs too) against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class DeploymentActionsTests
    {
        private const string Page = "/deployment/DeploymentActions.aspx";
        private readonly ConsoleSite _site;

        public DeploymentActionsTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheAddDialogAndTheSettingsPostsStoreThePackageTheEditorShows()
        {
            string name = "Package " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("name=\"packageName\"", _site.Fetch(Page + "?action=addPackage"));
            string added = _site.Fetch(Page + "?action=addPackage", "packageName=" + Uri.EscapeDataString(name) + "&description=First&timeOutHours=0&timeOutMins=15&RunMode=2");
            int id = Convert.ToInt32(_site.Sql("SELECT PackageID FROM tsysPackages WHERE PackageName = @p0", name));
            try
            {
                Assert.Contains("\"ReturnValue\":" + id, added);
                _site.Fetch(Page + "?action=editTimeout&id=" + id, "hours=2&mins=5");
                _site.Fetch(Page + "?action=editEnabled&packageID=" + id, "enabled=2");
                Assert.Equal("7500/False/2", _site.Sql("SELECT CONCAT(Timeout, '/', CASE WHEN Enabled = 1 THEN 'True' ELSE 'False' END, '/', RunMode) FROM tsysPackages WHERE PackageID = @p0", id));

                string editor = _site.Fetch(Page + "?action=getSteps&id=" + id);
                Assert.Contains("value=\"" + name + "\"", editor);
                Assert.Contains("id=\"timeoutHourSpn\" name=\"timeOutHours\" min=\"0\" max=\"47\" value=\"2\"", editor);
                Assert.Matches("id=\"credentialsRbtn\" value=\"2\"[^>]*checked", editor);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysPackages WHERE PackageID = @p0", id);
            }
        }

        [Fact]
        public void TheEditorListsThePackagesStepsByTypeAndOpensAStepWithItsConditions()
        {
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tsysPackages (PackageName, Enabled, Timeout, ShutdownTime, ShutdownOption, Rescan, Created) VALUES ('Steps', 1, 900, 0, 0, 0, GETDATE()); SELECT SCOPE_IDENTITY()"));
            try
            {
                _site.Sql("INSERT INTO tsysPackageSteps (PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Exitcodes, Commandline, Parameters, MSIParameters) VALUES (@p0, 1, 2, 'Install it', -1, -3, 'setup.exe', '0', '', '', '')", id);
                int condition = Convert.ToInt32(_site.Sql("INSERT INTO tsysPackageSteps (PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Exitcodes, Commandline, Parameters, MSIParameters) VALUES (@p0, 2, 1, 'Check it', -2, -3, '', '0', '', '', ''); SELECT SCOPE_IDENTITY()", id));
                _site.Sql("INSERT INTO tsysPackageStepConditions (PackageStepID, ConditionTypeID, ConditionNameID, SpecificationOne, Value) VALUES (@p0, 2, 1, 'HKLM\\Software\\Console', '1')", condition);

                string steps = _site.Fetch(Page + "?action=getSteps&id=" + id);
                Assert.Matches("<td axis=\"name\">Install it</td>\\s*<td axis=\"type\" class=\"leftColumn lock\">installer</td>", steps);
                Assert.Matches("<td axis=\"name\">Check it</td>\\s*<td axis=\"type\" class=\"leftColumn lock\">condition</td>", steps);

                string step = _site.Fetch(Page + "?action=editStep&id=" + id + "&packageID=" + id + "&stepId=" + condition);
                Assert.Contains("setTypeForm(\"condition\"", step);
                // The registry condition without a value name reads (Default).
                Assert.Matches("var condition = \\[\"2\", \\d+,\\s*\"HKLM\\\\\\\\Software\\\\\\\\Console\",\\s*\"\\(Default\\)\"", step);

                // The dialog's save: the stored condition goes (left out of the JSON), a new one comes.
                _site.Fetch(Page + "?action=editStep&id=" + id + "&stepId=" + condition, "type=1&stepName=Check+again&success=-2&fail=-3&succesCodes=0" +
                    "&conditions=" + Uri.EscapeDataString("{\"new_1\":[\"1\",\"new_1\",\"C:\\\\app.exe\",\"\",\"7\",\"2.0\",\"\"]}"));
                Assert.Equal("Check again", _site.Sql("SELECT StepName FROM tsysPackageSteps WHERE PackageStepID = @p0", condition));
                Assert.Equal("1/C:\\app.exe/2.0", _site.Sql("SELECT CONCAT(COUNT(*), '/', MAX(SpecificationOne), '/', MAX(Value)) FROM tsysPackageStepConditions WHERE PackageStepID = @p0", condition));

                // A new step takes the package's next number.
                string added = _site.Fetch(Page + "?action=addStep&id=" + id, "type=3&stepName=Run&command=cmd+%2Fc+exit&succesCodes=0&success=-1&fail=-3&editMode=on");
                int newStep = Convert.ToInt32(_site.Sql("SELECT PackageStepID FROM tsysPackageSteps WHERE PackageID = @p0 AND StepName = 'Run'", id));
                Assert.Contains("\"ReturnValue\":" + newStep, added);
                Assert.Equal("3/3/cmd /c exit/True", _site.Sql("SELECT CONCAT(StepNr, '/', StepType, '/', Commandline, '/', CASE WHEN EditMode = 1 THEN 'True' ELSE 'False' END) FROM tsysPackageSteps WHERE PackageStepID = @p0", newStep));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysPackageStepConditions WHERE PackageStepID IN (SELECT PackageStepID FROM tsysPackageSteps WHERE PackageID = @p0); DELETE FROM tsysPackageSteps WHERE PackageID = @p0; DELETE FROM tsysPackages WHERE PackageID = @p0", id);
            }
        }
    }
}
