/*
 * Exercises each screen that exchanges frames with the unit, one test per job, each connecting
 * through App.Connect to a fresh BrakeUnit process. The checks look at the visible grid, the
 * gauges, the connected model's fields, or the event lines the unit prints. BrakeUnit.Saw waits
 * for those lines while the window's message loop keeps running, so timers and clicks are still
 * served. The last two tests either restart the unit under the same port name or open a second
 * unit on a new port, and expect the model to relink.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EOL_Win.Tests
{
    /// <summary>
    /// The jobs that talk to the unit, each through its screen, against the brake unit stand-in.
    /// </summary>
    public class DeviceJobsTests
    {
        [Fact]
        public void TsModeloShowsTheUnitsConfiguration()
        {
            using (var unit = new BrakeUnit("TS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "TS", "TS"))
            {
                App.Click(form, "TS MODELO");
                App.Click(form, "Coletar Parâmetros");
                // Cells become strings, with null staying null, so they compare with the expected
                // text.
                var values = App.Column(form).Select(v => v?.ToString()).ToArray();
                Assert.Equal("Fabricante", values[0]);
                Assert.Equal("SN000123", values[1]);
                // Looked up anywhere in the column rather than at a fixed row.
                Assert.Contains("12000", values);
                Assert.Empty(dialogs.Seen);
            }
        }

        [Fact]
        public void SpeedGaugesFollowTheWheels()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "ABS", "4S/3M"))
            {
                App.Open(form, "Sensores", "Velocidade");
                // Leaves the speed screen for Atuadores and comes back, then lets its timer run
                // 1.5 s before the gauges are read.
                App.Click(form, "Atuadores");
                App.Click(form, "Velocidade");
                App.Wait(1500);
                var gauges = App.All<ucAnalogDisplay>(form).ToList();
                // 4S/3M is a four-sensor model, so four gauges are expected, each reading within
                // 16 to 24 inclusive.
                Assert.Equal(4, gauges.Count);
                Assert.All(gauges, g => Assert.InRange(g.Leitura_atual, 16, 24));
            }
        }

        [Fact]
        public void DiagnosticReadsAndClearsTheFaults()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "ABS", "4S/3M"))
            {
                App.Open(form, "Diagnostico", "ABS");
                App.Click(form, "Ler Erros");
                // The cells must hold byte values: a boxed int 1 would not equal (byte)1 here.
                Assert.Equal(new object[] { (byte)1, (byte)0, (byte)0, (byte)2 }, App.Column(form));
                App.Click(form, "Limpar Erros");
                App.Click(form, "Ler Erros");
                Assert.All(App.Column(form), v => Assert.Equal((byte)0, v));
                // Index 1 picks the second visible grid, whose first cell must also read zero
                // after clearing.
                Assert.Equal((byte)0, App.Column(form, 1)[0]);
            }
        }

        /// <summary>
        /// Sistema Eixos draws ReadIMU's values on charts, which Mono's DataVisualization cannot
        /// build (NotImplementedException): its tick's read is taken on the connected model.
        /// </summary>
        [Fact]
        public void SistemaEixosReadsTheImu()
        {
            using (var unit = new BrakeUnit("TS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "TS", "TS"))
            {
                var model = ModelSingleton.Instance.getModel();
                Assert.True(model.ReadIMU());
                // AclGravity is compared to 1.0 rounded to three decimal places, and GyroCounter
                // must be above zero after the read.
                Assert.Equal(1.0f, model.AclGravity, 3);
                Assert.True(model.GyroCounter > 0);
            }
        }
    
        [Fact]
        public void ActuatorsDriveTheAbsLampValvesAndReset()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "ABS", "4S/3M"))
            {
                App.Open(form, "Sensores", "Atuadores");
                App.Click(form, "Lampada Auto");
                // Each click is checked against its own event line, within Saw's 3 s default,
                // before the next click.
                Assert.True(unit.Saw("lamp auto"));
                App.Click(form, "Ligar Lampada");
                Assert.True(unit.Saw("lamp on"));
                App.Click(form, "Desligar Lampada");
                Assert.True(unit.Saw("lamp off"));
                App.Click(form, "Teste Moduladora Esquerda");
                Assert.True(unit.Saw("valve 10"));
                App.Click(form, "Teste Moduladora Externa");
                Assert.True(unit.Saw("valve 02"));
                App.Click(form, "Reset");
                Assert.True(unit.Saw("factory reset"));
            }
        }

        [Fact]
        public void BrakeTestBrakesAndReleases()
        {
            using (var unit = new BrakeUnit("TS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "TS", "TS"))
            {
                App.Open(form, "Sensores", "Teste de Freio");
                App.Click(form, "Frear");
                // Saw checks each write's presence, not the order of the three; the last one is
                // given 5 s instead of 3 s.
                Assert.True(unit.Saw("write C1 01 02"));
                Assert.True(unit.Saw("write C0 01 28"));
                Assert.True(unit.Saw("write C0 01 00", 5000));
            }
        }
    
        [Fact]
        public void GravarParametrosWritesTheRecipeToTheTs()
        {
            using (var unit = new BrakeUnit("TS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "TS", "TS"))
            {
                var recipe = RecipeSingleton.Instance.getRecipe();
                App.Open(form, "Teste EOL", "Parametrização");
                recipe.Nchassis.SetLabelCheck = "9BW000TEST";
                recipe.Manufacturer.SetLabelCheck = "ACME";
                recipe.ChassisInfo = "Graneleiro";
                var grid = App.All<DataGridView>(form).First();
                Assert.True(grid.Width > grid.Parent.Width / 2);
                // Row 11, column 1 is set to Pneumatica and its edit is ended; the SuspType of 1
                // read back below is expected from it.
                App.EndEdit(grid, 11, 1, "Pneumatica");
                App.Click(form, "Gravar Parâmetros");
                Assert.Contains(dialogs.Seen, s => s.Contains("Parâmetros gravados com sucesso"));
                Assert.True(unit.Saw("write A5 01 41 43 4D 45"));
                Assert.True(unit.Saw("write BA 02"));
                var model = ModelSingleton.Instance.getModel();
                // ReadConfigs reads the values back from the unit, so the asserts below check what
                // was written, not the recipe.
                Assert.True(model.ReadConfigs());
                Assert.Equal("ACME", model.Manufacturer);
                Assert.Equal("Graneleiro", model.Chassi);
                Assert.Equal(1, model.SuspType);
            }
        }

        [Fact]
        public void SpeedScreenReconnectsWhenTheTsLinkDrops()
        {
            using (var unit = new BrakeUnit("TS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "TS", "TS"))
            {
                App.Open(form, "Sensores", "Velocidade");
                // Restart brings a new unit up under the same port name in its start state; the
                // test calls no connect, so the screen itself must relink within 10 s.
                unit.Restart();
                Assert.True(unit.Saw("unlocked", 10000));
                App.Wait(500);
                // After a short settle, both the status and a fresh ReadVariables exchange must
                // succeed on the new link.
                Assert.True(ModelSingleton.Instance.getModel().GetStatusCommunication());
                Assert.True(ModelSingleton.Instance.getModel().ReadVariables());
            }
        }

        [Fact]
        public void AbsReconnectsOnItsOwnLinkAndOnANewPort()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "ABS", "4S/3M"))
            {
                var model = ModelSingleton.Instance.getModel();
                // The test drops the link itself, the way BrakeUnit.Dispose does, then restarts
                // the unit and reconnects by hand on the same port.
                model.disconnect();
                model.endABSCom();
                unit.Restart();
                model.connect();
                Assert.True(unit.Saw("unlocked"));
                Assert.True(model.GetStatusCommunication());
                Assert.Equal("4S/3M", model.getNameDevice());
                // A second BrakeUnit takes the next /dev/ttyUSB number and sets
                // ModelSingleton.nameCOM to it, so this connect opens the new port and reads the
                // 2S/2M model it was started as.
                using (var other = new BrakeUnit("ABS", "--model 2S/2M"))
                {
                    model.connect();
                    Assert.True(other.Saw("unlocked"));
                    Assert.Equal("2S/2M", model.getNameDevice());
                }
            }
        }
    }
}
