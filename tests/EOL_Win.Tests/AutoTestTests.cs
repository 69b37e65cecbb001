/*
 * Runs the whole sequence of Teste EOL > Teste on ABS and TS units and reads its verdict from the
 * recipe. Recipe fills the shared recipe with every value the sequence checks. Run connects,
 * starts the test and waits up to a minute for the report screen's Salvar button. With Dialogs set
 * to answer Yes, every operator question gets a yes. One test leaves the recipe unfilled to see
 * the missing-value messages, and another enters the test screen twice.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EOL_Win.Tests
{
    /// <summary>
    /// Teste EOL > Teste: the whole sequence on the unit against the recipe, the operator
    /// answering every question with Yes, up to the report screen.
    /// </summary>
    public class AutoTestTests
    {
        /// <summary>
        /// Sets fields on the recipe singleton itself and returns it, so Run reads TestResult from
        /// the same object the sequence uses; callers vary only the voltage maximum.
        /// </summary>
        private static TestDevice Recipe(int voltageMax)
        {
            var recipe = RecipeSingleton.Instance.getRecipe();
            recipe.Nchassis.SetLabelCheck = "CH-01";
            recipe.D_Roda.SetValueCheck = 1000;
            recipe.R_fonica.SetValueCheck = 100;
            recipe.Voltage.MinValueCheck = 20;
            recipe.Voltage.MaxValueCheck = voltageMax;
            recipe.Speed.MinValueCheck = 5;
            recipe.Speed.MaxValueCheck = 50;
            recipe.ChassisInfo = "Semirreboque";
            recipe.Manufacturer.SetLabelCheck = "Fabricante";
            recipe.LoadedCG.SetValueCheck = 1600;
            recipe.UnloadedCG.SetValueCheck = 1100;
            recipe.Width.SetValueCheck = 2500;
            recipe.Height.SetValueCheck = 3900;
            recipe.Length.SetValueCheck = 13000;
            recipe.SecurityType.SetLabelCheck = "Alta";
            recipe.SecurityType.GetIndex = 2;
            return recipe;
        }

        private static bool Run(BrakeUnit unit, string type, string variant, int voltageMax, Dialogs dialogs)
        {
            using (var form = App.Connect(unit, type, variant))
            {
                var recipe = Recipe(voltageMax);
                App.Open(form, "Teste EOL", "Teste");
                App.Click(form, "Iniciar Teste");
                // Wait returns as soon as Salvar shows; if the minute runs out first, the assert
                // that follows is what fails.
                App.Wait(60000, () => App.All<Button>(form).Any(b => b.Text == "Salvar" && b.Visible));
                Assert.Contains(App.All<Button>(form), b => b.Text == "Salvar" && b.Visible);
                return recipe.TestResult;
            }
        }

        [Fact]
        public void AbsTestPassesWithinTheRecipeAndFailsOutsideIt()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs(DialogResult.Yes))
            {
                // Both runs use the same unit and differ only in the voltage maximum, so the
                // verdict flips on the voltage check: pass at 28, fail at 22.
                Assert.True(Run(unit, "ABS", "4S/3M", 28, dialogs));
                // This is the same event the Teste Moduladora Externa button produces, so the
                // sequence sent that actuator command.
                Assert.True(unit.Saw("valve 02"));
                Assert.False(Run(unit, "ABS", "4S/3M", 22, dialogs));
            }
        }

        [Fact]
        public void TsTestWritesTheParametersAndPasses()
        {
            using (var unit = new BrakeUnit("TS"))
            using (var dialogs = new Dialogs(DialogResult.Yes))
            {
                Assert.True(Run(unit, "TS", "TS", 28, dialogs));
                // Saw compares whole event lines, so each expected write must match the unit's
                // printout byte for byte.
                Assert.True(unit.Saw("write A2 01 C8 32 C4 09 3C 0F 40 06 4C 04"));
                Assert.True(unit.Saw("write BA 02"));
            }
        }

        [Fact]
        public void MissingRecipeValuesAreReportedFirst()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs())
            using (var form = App.Connect(unit, "ABS", "4S/3M"))
            {
                App.Open(form, "Teste EOL", "Teste");
                App.Click(form, "Iniciar Teste");
                // Both messages are expected and no Salvar button afterwards, so the sequence
                // stops before it runs.
                Assert.Contains(dialogs.Seen, s => s.Contains("Você precisa informar o Chassi"));
                Assert.Contains(dialogs.Seen, s => s.Contains("Velocidade máxima igual a 0"));
                Assert.DoesNotContain(App.All<Button>(form), b => b.Text == "Salvar" && b.Visible);
            }
        }

        [Fact]
        public void ASecondVisitRunsTheSequenceOnce()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs(DialogResult.Yes))
            using (var form = App.Connect(unit, "ABS", "4S/3M"))
            {
                Recipe(28);
                // Pneus.pns is written into the program's base directory before Parametrização is
                // visited.
                File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pneus.pns"), "0;275;80;22,5;1011;\n");
                App.Open(form, "Teste EOL", "Teste");
                // Going to Parametrização and back to Teste enters the test screen a second time.
                App.Click(form, "Parametrização");
                App.Click(form, "Teste");
                App.Click(form, "Iniciar Teste");
                App.Wait(60000, () => App.All<Button>(form).Any(b => b.Text == "Salvar" && b.Visible));
                // Exactly one lamp question means the two visits ran the sequence once, not once
                // per visit.
                Assert.Single(dialogs.Seen, s => s.Contains("A lâmpada Ligou?"));
            }
        }
    }
}
