/*
 * Configures log4net from the application configuration and writes a start marker to the log. It
 * then runs the normal WPF startup and creates the folders that the application files live in.
 */
using log4net;
using System.Windows;
using ZakazMidador.Utils;

namespace ZakazMidador
{
    public partial class App : Application
    {
        static readonly ILog log = LogManager.GetLogger(typeof(App));

        protected override void OnStartup(StartupEventArgs e)
        {
            log4net.Config.XmlConfigurator.Configure();

            log.Info("        =============  Started Logging  =============        ");

            base.OnStartup(e);

            AppFiles.CreateFolders();
        }
    }
}
