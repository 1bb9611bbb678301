/*
 * Checks that the main window lists the configured scan directories in configuration order. It
 * also checks that selecting a row exposes that row's directory through _toolListView.ValueData.
 */
using IService.Setting;
using IService.WebMonitor;
using System.Windows.Forms;
using WebsiteMonitorMan;
using Xunit;

namespace WebMonitor.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindow_ListsScanDirsAndGivesSelectedFolder()
        {
            using var host = new ProgramHost();
            using var window = new WebsiteMonitorMan.WebMonMan(host.Get<IBackSerService>(), host.Get<ISettingService>(), host.Get<IWebMonService>(), Program.Configuration);
            var listView = window.Controls.OfType<ListView>().Single();

            Assert.Equal(new[] { ProgramHost.Site, ProgramHost.Excluded }, listView.Items.Cast<ListViewItem>().Select(t => t.SubItems[1].Text));

            // The window is shown before selecting so the ListView raises SelectedIndexChanged,
            // which is what fills ValueData.
            window.Show();
            listView.Items[1].Selected = true;

            Assert.Equal(ProgramHost.Excluded, window._toolListView.ValueData[1]);
        }
    }
}
