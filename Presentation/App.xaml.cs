using System.Windows;

namespace Presentation
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The sync, the order screens, the tablet and the counter read the local cache, so its
        /// tables are created here, before MainWindow opens, when the file has none yet.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            using (var model = new DataAccess.Model())
            {
                model.Database.EnsureCreated();
            }

            base.OnStartup(e);
        }
    }
}
