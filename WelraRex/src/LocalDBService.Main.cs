namespace WelraRex
{
    using System.ServiceProcess;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Outside the Service Control Manager (a console, or Mono, which has none) the service runs its start and,
            // after Enter, its stop.
            if (System.Environment.UserInteractive || System.Type.GetType("Mono.Runtime") != null)
            {
                WelraRex service = new WelraRex();
                service.Start(args);
                System.Console.WriteLine("Started; press Enter to stop.");
                System.Console.ReadLine();
                service.Stop();
                return;
            }
            // Blocks until the Service Control Manager stops the service.
            ServiceBase.Run(new ServiceBase[] { new WelraRex() });
        }
    }
}
