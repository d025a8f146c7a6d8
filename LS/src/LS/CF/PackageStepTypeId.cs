namespace LS.CF
{
    /// <summary>
    /// tsysPackageSteps.StepType: the kinds of step the package editor (deployment/DeploymentActions.aspx) offers, named as
    /// its step forms' sections. Condition is the service's number (DeploymentConfig.StepType); the others follow in the
    /// editor's order.
    /// </summary>
    public enum PackageStepTypeId
    {
        Condition = 1,
        Installer = 2,
        Command = 3,
        KillProcess = 4,
        Script = 5,
        MSIUninstaller = 6
    }
}
