namespace WelraRex
{
    using System.ServiceProcess;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Blocks until the Service Control Manager stops the service.
            ServiceBase.Run(new ServiceBase[] { new WelraRex() });
        }
    }
}
