namespace LS.CF
{
    /// <summary>
    /// tsysPackageSteps.StepType: the kinds of step the package editor (deployment/DeploymentActions.aspx) offers, named as
    /// its step forms' sections. The numbers are told nowhere: Condition is the service's (DeploymentConfig.StepType), the
    /// others take the next free numbers in the editor's order (README guesses).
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
