/*
 * Drives frmPai's ABS pages against a BrakeUnit process through the user's own buttons and combo
 * boxes. The first test presses connect before any model is chosen, then chooses ABS 2S/2M by hand
 * and connects. The second connects as a 4S/3M and reads the ABS MODELO grid. The using chain
 * disposes the form first and the unit last.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EOL_Win.Tests
{
    public class AbsTests
    {
        [Fact]
        public void ModelChoiceShowsItsMenusAndConnects()
        {
            using (var unit = new BrakeUnit("ABS", "--model 2S/2M"))
            using (var dialogs = new Dialogs())
            using (var form = App.Start(unit.Port))
            {
                App.Open(form, "Dispositivos", "Modelos");
                App.Click(form, "Iniciar Comunicação");
                // Pressed before a model is chosen, the button shows this selection message.
                Assert.Contains(dialogs.Seen, s => s.Contains("Selecione o tipo e modelo de Dispositivo"));

                App.Find<ComboBox>(form, c => c.Name == "cbxModels").SelectedItem = "ABS";
                var variant = App.Find<ComboBox>(form, c => c.Name == "cbxABS");
                variant.SelectedItem = "2S/2M";
                Assert.True(App.Find<Button>(form, b => b.Text == "Sensores").Visible);
                // A click on the combo that keeps its item still leaves that model chosen.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(variant, new object[] { EventArgs.Empty });
                App.Click(form, "Iniciar Comunicação");
                Assert.True(ModelSingleton.Instance.getModel().GetStatusCommunication());
                Assert.Equal("2S/2M", ModelSingleton.Instance.getModel().getNameDevice());
            }
        }

        [Fact]
        public void AbsModeloShowsTheUnitsValues()
        {
            using (var unit = new BrakeUnit("ABS", "--voltage 24.4"))
            using (var form = App.Connect(unit, "ABS", "4S/3M"))
            {
                App.Click(form, "ABS MODELO");
                var values = App.Column(form);
                Assert.Equal("4S/3M", values[0]);
                Assert.Equal("6599,2", values[1]);
                // 24.4 is a whole number of the 0.2 V steps the static detection uses (122), and
                // the grid shows it with a decimal comma.
                Assert.Equal("24.4".Replace(".", ","), values[2]);
                Assert.Equal("1000", values[3]);
                // Click matches captions exactly, so this unaccented spelling must stay as the ABS
                // screen writes it.
                App.Click(form, "Coletar Parametros");
                Assert.Equal("4S/3M", App.Column(form)[0]);
            }
        }
    }
}
