using System.Windows;

namespace App.Viewers
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public sealed partial class StartupApplication : Application
    {
    }
}
