namespace PrineMex.Domain.Deployment
{
    /// <summary>
    /// Whose account a deployment package runs under; stored as the deployment run mode (1, 2, 3).
    /// The second set of names is the one the newer deployer uses for the same modes.
    /// </summary>
    public enum ExecutionMode
    {
        Service = 1,
        UserAccount = 2,
        LoggedOnUser = 3,
        NoneRequired = Service,
        Admin = UserAccount,
        User = LoggedOnUser
    }
}
