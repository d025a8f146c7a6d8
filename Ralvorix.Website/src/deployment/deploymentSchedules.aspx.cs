/// <summary>
/// Code-behind of deployment/deploymentSchedules.aspx (the deployment menu's "Scheduled deployments"): the list of
/// deployment schedules on the deployment master. What it shows is what LS.CF.DeploymentSchedules.Load fills for
/// ScheduleActions.aspx (the schedules with their package, time configuration, targets and last runs per server), so the
/// page is that page's class; editing, adding, deleting and running a schedule stay ScheduleActions.aspx's.
/// </summary>
public class deployment_deploymentSchedules : deployment_ScheduleActions
{
}
