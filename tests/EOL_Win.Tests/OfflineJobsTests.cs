/*
 * Drives the application's real forms on the test thread. App helpers start the main window and
 * click menus and buttons, while Dialogs answers each modal box and types queued file names into
 * file dialogs. Each test checks what lands in ModelSingleton, RecipeSingleton, Settings.Default
 * or files on disk. Dialogs is opened before the form in every test, so its timer is already
 * running when a modal box blocks the thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EOL_Win.Properties;
using Xunit;

namespace EOL_Win.Tests
{
    /// <summary>
    /// The jobs that need no answer from the brake unit: port choice, recipes, parameters, tire
    /// models, report and update check.
    /// </summary>
    public class OfflineJobsTests
    {
        private static string Temp(string name)
        {
            // A GUID in the name keeps files from separate tests and runs apart, and nothing
            // creates the file here.
            string path = Path.Combine(Path.GetTempPath(), "eolwin-" + Guid.NewGuid().ToString("N") + name);
            return path;
        }

        [Fact]
        public void PortWindowAsksForAChoiceAndStoresIt()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs())
            using (var com = new frmCOM())
            {
                com.Show();
                // Clicking Conectar with no port chosen only raises a warning box. The second
                // click, after a choice, hides the window and stores the port both for this
                // session and in the saved settings.
                App.Click(com, "Conectar");
                Assert.Contains(dialogs.Seen, s => s.Contains("Selecione uma porta de comunicação"));

                App.Find<ComboBox>(com, c => true).SelectedItem = unit.Port;
                App.Click(com, "Conectar");
                Assert.False(com.Visible);
                Assert.Equal(unit.Port, ModelSingleton.nameCOM);
                Assert.Equal(unit.Port, Settings.Default.lastComPort);
            }
        }

        private static ToolStripComboBox PortList(frmPai form)
        {
            return (ToolStripComboBox)typeof(frmPai).GetField("cbxPortCom", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void SerialMenuPortIsListedAgainAtTheNextStart()
        {
            using (var unit = new BrakeUnit("ABS"))
            using (var dialogs = new Dialogs(DialogResult.Cancel))
            {
                using (var form = App.Start())
                {
                    App.Menu(form, "serialToolStripMenuItem");
                    var ports = PortList(form);
                    ModelSingleton.nameCOM = "";
                    ports.SelectedItem = unit.Port;
                    Assert.Equal(unit.Port, ModelSingleton.nameCOM);
                }
                // Seen is cleared so the next assertions count only boxes from the second start.
                // None may appear, because the port chosen before is preselected.
                dialogs.Seen.Clear();
                using (var form = App.Start(lastPort: null))
                {
                    var ports = PortList(form);
                    Assert.Equal(unit.Port, ports.SelectedItem);
                    Assert.Empty(dialogs.Seen);
                }
            }
        }

        [Fact]
        public void RecipeIsSavedLoadedAndReopenedWithItsModel()
        {
            string first = Temp(".cfr"), second = Temp(".cfr");
            using (var dialogs = new Dialogs())
            {
                using (var form = App.Start(lastPort: null))
                {
                    App.ChooseModel(form, "ABS", "4S/3M");
                    // This value is set before saving and looked for after loading, since a new
                    // recipe resets it to 0.
                    RecipeSingleton.Instance.getRecipe().Voltage.MaxValueCheck = 30;
                    dialogs.Files.Enqueue(first);
                    App.Menu(form, "salvarReceitaToolStripMenuItem");
                    Assert.Contains("\"ModelName\":\"ABS4S_3M\"", File.ReadAllText(first));

                    // A new recipe hides the Sensores menu and zeroes the value. Loading the saved
                    // file must bring back both the model and the value.
                    App.Menu(form, "novaReceitaToolStripMenuItem");
                    Assert.False(App.Find<Button>(form, b => b.Text == "Sensores").Visible);
                    Assert.Equal(0, RecipeSingleton.Instance.getRecipe().Voltage.MaxValueCheck);

                    dialogs.Files.Enqueue(first);
                    App.Menu(form, "carregarReceitaToolStripMenuItem");
                    Assert.Equal("ABS4S_3M", ModelSingleton.Instance.getModel().DeviceName);
                    Assert.True(App.Find<Button>(form, b => b.Text == "Sensores").Visible);
                    Assert.Equal(30, RecipeSingleton.Instance.getRecipe().Voltage.MaxValueCheck);

                    dialogs.Files.Enqueue(second);
                    App.Menu(form, "salvarReceitaComoToolStripMenuItem");
                    Assert.Equal(second, Settings.Default.lastFileOpen);
                }
                using (var form = App.Start(lastPort: null, lastFile: second))
                {
                    Assert.Equal("ABS4S_3M", ModelSingleton.Instance.getModel().DeviceName);
                    Assert.Equal(30, RecipeSingleton.Instance.getRecipe().Voltage.MaxValueCheck);
                }
            }
        }

        [Fact]
        public void NewTireModelIsAppendedAndOfferedOnTheRecipeScreen()
        {
            string pns = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pneus.pns");
            // Deleting the tire list first makes the line count and indices, which start at 0,
            // predictable.
            File.Delete(pns);
            using (var dialogs = new Dialogs())
            using (var form = App.Start(lastPort: null))
            {
                App.Menu(form, "novoModeloDePneuToolStripMenuItem");
                var tire = Application.OpenForms.OfType<panelNewTireModel>().Single();
                var boxes = App.All<TextBox>(tire).ToList();
                boxes[0].Text = "275";
                boxes[1].Text = "80";
                boxes[2].Text = "0";
                App.Click(tire, "Criar Modelo");
                // A rim of 0 is refused before anything is written, so the file is not even
                // created.
                Assert.False(File.Exists(pns));

                boxes[2].Text = "22,5";
                App.Click(tire, "Criar Modelo");
                Assert.Contains(dialogs.Seen, s => s.Contains("Modelo Adicionado!"));
                // The last field matches 2 × width × ratio/100 + rim × 25.4 with the fraction
                // dropped: 2 × 275 × 0.80 + 22.5 × 25.4 = 1011.5, giving 1011. For 295 the same
                // sum gives 1043.
                Assert.Equal(new[] { "0;275;80;22,5;1011;" }, File.ReadAllLines(pns));
                boxes[0].Text = "295";
                App.Click(tire, "Criar Modelo");
                // Typing 275 again is refused with a box and leaves the two lines unchanged.
                boxes[0].Text = "275";
                App.Click(tire, "Criar Modelo");
                Assert.Contains(dialogs.Seen, s => s.Contains("Modelo já existe"));
                Assert.Equal(new[] { "0;275;80;22,5;1011;", "1;295;80;22,5;1043;" }, File.ReadAllLines(pns));

                // The comma typed for the decimal mark is read as one whatever the culture.
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The rim is written back with the current culture's mark, a dot here. The
                // diameter 1075 shows that the typed 22,5 was still read as 22.5.
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                boxes[0].Text = "315";
                App.Click(tire, "Criar Modelo");
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                Assert.Equal("2;315;80;22.5;1075;", File.ReadAllLines(pns)[2]);
                tire.Close();

                App.ChooseModel(form, "ABS", "4S/3M");
                App.Open(form, "Teste EOL", "Parametrização");
                // Row 1, column 1 of the parameter grid holds the tire choice, listed from the
                // file's width, ratio and rim fields.
                var combo = App.All<DataGridView>(form).First().Rows[1].Cells[1] as DataGridViewComboBoxCell;
                Assert.Contains("275/ 80R 22,5", combo.Items.Cast<string>());
            }
        }

        [Fact]
        public void EachPickedTireModelStoresItsOwnDiameter()
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pneus.pns"), "0;295;80;22,5;1043;\n1;385;65;22,5;1072;\n");
            using (var dialogs = new Dialogs())
            using (var form = App.Start(lastPort: null))
            {
                App.ChooseModel(form, "ABS", "4S/3M");
                App.Open(form, "Teste EOL", "Parametrização");
                var grid = App.All<DataGridView>(form).First();
                // As under Mono, where the open list's selection does not reach the screen.
                App.EndEdit(grid, 1, 1, "385/ 65R 22,5");
                // Choosing a tire copies its line's last field into the recipe's D_Roda target,
                // and choosing another replaces it.
                Assert.Equal(1072, RecipeSingleton.Instance.getRecipe().D_Roda.SetValueCheck);
                App.EndEdit(grid, 1, 1, "295/ 80R 22,5");
                Assert.Equal(1043, RecipeSingleton.Instance.getRecipe().D_Roda.SetValueCheck);
            }
        }

        [Fact]
        public void ParametrizacaoWritesTheGridToTheRecipeAndRefusesAnEmptyCell()
        {
            using (var dialogs = new Dialogs())
            using (var form = App.Start(lastPort: null))
            {
                App.ChooseModel(form, "ABS", "4S/3M");
                App.Open(form, "Teste EOL", "Parametrização");
                var grid = App.All<DataGridView>(form).First();
                var recipe = RecipeSingleton.Instance.getRecipe();

                // EndEdit takes a zero-based row and column. Row 0, column 1 is the R_fonica
                // target, and row 2 holds the voltage minimum in column 0 and the maximum in
                // column 2.
                App.EndEdit(grid, 0, 1, 100);
                App.EndEdit(grid, 2, 0, 22);
                App.EndEdit(grid, 2, 2, 28);
                Assert.Equal(100, recipe.R_fonica.SetValueCheck);
                Assert.Equal(22, recipe.Voltage.MinValueCheck);
                Assert.Equal(28, recipe.Voltage.MaxValueCheck);

                // An empty cell is refused with a box that counts from 1, so row 3, column 2 is
                // reported as Linha 4, Coluna 3.
                App.EndEdit(grid, 3, 2, DBNull.Value);
                Assert.Contains(dialogs.Seen, s => s.Contains("Valor nulo ou inválido, Linha: 4, Coluna: 3"));
            }
        }

        [Fact]
        public void ReportIsSavedAsAPdfWithItsFooterOnEveryPage()
        {
            string pdf = Temp(".pdf");
            using (var dialogs = new Dialogs())
            using (var form = App.Start(lastPort: null))
            {
                App.ChooseModel(form, "ABS", "4S/3M");
                App.Open(form, "Resumo", "Relatório");
                dialogs.Files.Enqueue(pdf);
                // Mono hands no file to the desktop's viewer: it tries to run the PDF itself.
                var open = Record.Exception(() => App.Click(form, "Salvar"));
                Assert.True(open == null || open is System.ComponentModel.Win32Exception);
            }
            var reader = new iTextSharp.text.pdf.PdfReader(pdf);
            Assert.True(reader.NumberOfPages >= 1);
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                // Page content streams are raw bytes, and reading them as Windows-1252 lets the
                // accented words match. Pages are numbered from 1, as in the footer.
                string content = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(page));
                Assert.Contains("Relatório EOL", content);
                Assert.Contains("Página " + page + " de", content);
            }
        }

        [Fact]
        public void UpdateCheckOffersOnlyANewerVersion()
        {
            string json = Temp(".json");
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder to the one holding stubs/update_server.py. The
            // trailing slash is trimmed so GetDirectoryName drops a folder instead of only the
            // slash.
            while (!File.Exists(Path.Combine(root, "stubs", "update_server.py"))) { root = Path.GetDirectoryName(root.TrimEnd('/')); }
            // The stub serves the JSON file on the port taken from App.VersionUrl, so the
            // application's check reaches it.
            var server = Process.Start(new ProcessStartInfo("python3", $"{Path.Combine(root, "stubs", "update_server.py")} {json} {new Uri(App.VersionUrl).Port}") { UseShellExecute = false });
            try
            {
                App.Wait(800);
                // 1.0.10 must be offered and 1.0.7 not. As text, 1.0.10 sorts before 1.0.7, so a
                // plain text comparison would fail this pair.
                foreach (var (version, offered) in new[] { ("1.0.7", false), ("1.0.10", true) })
                {
                    File.WriteAllText(json, "{ \"Version\": \"" + version + "\", \"ReleaseNotes\": \"notas\" }");
                    using (var dialogs = new Dialogs(DialogResult.No))
                    using (var form = App.Start(lastPort: null))
                    {
                        // Waits up to three seconds for any update box, then checks that a box
                        // naming this version appeared only when it is newer.
                        App.Wait(3000, () => dialogs.Seen.Any(s => s.StartsWith("Nova versão")));
                        Assert.Equal(offered, dialogs.Seen.Any(s => s.StartsWith("Nova versão disponível") && s.Contains(version)));
                    }
                }
            }
            finally
            {
                // Killed in finally so a failing check does not leave the stub holding the port.
                server.Kill();
            }
        }
    }
}
