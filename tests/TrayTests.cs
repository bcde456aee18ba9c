/*
 * Checks the tray menu built for two made-up service names: one line per service with its state,
 * unavailable here, then a separator, the start and stop commands, another separator, About and
 * Exit.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class TrayTests
{
    [Fact]
    public void MenuListsEachServiceWithStateThenCommands()
    {
        TrayIconAPI.Config.ServiceNames = new[] { "TrayTestSvcA", "TrayTestSvcB" };
        using (ContextMenuStrip menu = TrayIconAPI.Program.BuildMenu())
        {
            string[] texts = menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
            Assert.Equal(new[] { "TrayTestSvcA: unavailable", "TrayTestSvcB: unavailable", "", "Start services", "Stop services", "", "About", "Exit" }, texts);
        }
    }
}
