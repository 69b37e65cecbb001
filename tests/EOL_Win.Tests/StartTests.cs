using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EOL_Win.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsOnlyTheFirstMenuAndAsksForAPort()
        {
            using (var dialogs = new Dialogs(DialogResult.Cancel))
            using (var form = App.Start())
            {
                var menus = App.All<Button>(form).Where(b => b.Name.StartsWith("btnMenu")).ToList();
                Assert.Equal(new[] { "Dispositivos" }, menus.Where(b => b.Visible).Select(b => b.Text));
                Assert.Equal(5, menus.Count);
                Assert.Contains(dialogs.Seen, s => s.StartsWith("Porta COM"));
            }
        }
    }
}
