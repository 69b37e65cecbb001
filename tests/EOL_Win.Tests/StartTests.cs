/*
 * Starts the main window and checks which menu buttons and submenu entries are visible, first with
 * no port chosen and then after a model is picked.
 */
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
            // Cancel dismisses the port prompt, whose caption begins with Porta COM, since Seen
            // stores the caption first.
            using (var dialogs = new Dialogs(DialogResult.Cancel))
            using (var form = App.Start())
            {
                var menus = App.All<Button>(form).Where(b => b.Name.StartsWith("btnMenu")).ToList();
                // Of the five main menu buttons, only Dispositivos is visible when no model has
                // been chosen.
                Assert.Equal(new[] { "Dispositivos" }, menus.Where(b => b.Visible).Select(b => b.Text));
                Assert.Equal(5, menus.Count);
                Assert.Contains(dialogs.Seen, s => s.StartsWith("Porta COM"));
            }
        }
    
        [Fact]
        public void EachMenuShowsOnlyItsOwnEntriesForTheModel()
        {
            using (var dialogs = new Dialogs())
            using (var form = App.Start(lastPort: null))
            {
                App.ChooseModel(form, "TS", "TS");
                var modelScreen = App.Find<ComboBox>(form, c => c.Name == "cbxModels");
                App.Click(form, "Sensores");
                // For the TS model, clicking Sensores followed by Diagnostico leaves no submenu
                // entry visible.
                App.Click(form, "Diagnostico");
                var shown = App.All<Button>(form).Where(b => b.Name.StartsWith("btnSubMenu") && b.Visible).Select(b => b.Text);
                Assert.Empty(shown);
                App.Click(form, "Teste EOL");
                App.Click(form, "Parametrização");
                // Opening Parametrização disposes the model screen found earlier.
                Assert.True(modelScreen.IsDisposed);
                App.Click(form, "Sensores");
                shown = App.All<Button>(form).Where(b => b.Name.StartsWith("btnSubMenu") && b.Visible).Select(b => b.Text);
                // Ordering by a fixed rank makes the check ignore the order the three entries are
                // laid out in.
                Assert.Equal(new[] { "Velocidade", "Teste de Freio", "Sistema Eixos" }, shown.OrderBy(t => t == "Velocidade" ? 0 : t == "Teste de Freio" ? 1 : 2));
            }
        }
    }
}
