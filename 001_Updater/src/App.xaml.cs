/*
 * Parses the startup arguments into the shared AppInfo.App configuration, then shows the main
 * window unless that configuration is missing or silent.
 */
using System.Windows;

namespace Updater
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            AppInfo.App = Helper.GetConfig(e.Args);
            var main = new MainWindow();

            if (AppInfo.App != null && !AppInfo.App.IsSilent)
            {
                main.Show();
            }
            else main.Hide();
        }
    }
}
