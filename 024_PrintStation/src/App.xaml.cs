using System.Windows;
using PrintStation.Support;
using Seagull.Framework.About;

namespace PrintStation
{
    /// <summary>
    /// The program's start: reads the settings (with the command-line switches), checks the run
    /// permission, shows the splash and the main window; on exit stops the engine and writes the
    /// security manager's state.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            AppData appData = new AppData();

            if (!SecuritySupport.HasRunPermission())
            {
                Shutdown();
                return;
            }

            if (appData.ShowSplash)
            {
                Splash.Instance.CollectData();
                Splash.Instance.Show();
            }

            Main main = new Main(appData);
            MainWindow = main;
            main.Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            TaskManagerSingleton.DeleteInstance();
            SecuritySupport.Cleanup();
        }
    }
}
