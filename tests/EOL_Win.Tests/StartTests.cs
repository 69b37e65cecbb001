using System.Windows.Forms;
using EOL_Win;
using Xunit;

namespace EOL_Win.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsOnlyTheFirstMenuAtStart()
        {
            Local.PointSettingsHere();
            using (var form = new frmPai())
            {
                var first = (Button)form.Controls.Find("btnMenu0", true)[0];
                Assert.Equal("Dispositivos", first.Text);
                Assert.True(first.Enabled);
                for (int i = 1; i < 5; i++)
                {
                    Assert.False(((Button)form.Controls.Find("btnMenu" + i, true)[0]).Enabled);
                }
            }
        }
    }
}
