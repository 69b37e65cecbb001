using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EOL_Win.Properties;

namespace EOL_Win.Tests
{
    /// <summary>
    /// The program as Program.Main builds it, driven through its own buttons and boxes.
    /// </summary>
    static class App
    {
        public const string VersionUrl = "http://127.0.0.1:18765/EOLversion.json";

        /// <summary>
        /// Points the update check's ping and version URL at this machine, then builds frmPai and
        /// shows it with the given port saved as the last one.
        /// </summary>
        public static frmPai Start(string lastPort = "", string lastFile = "")
        {
            // A new process starts with an empty model holder.
            typeof(ModelSingleton).GetField("_model", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new ModelButton());
            Settings.Default["pingHost"] = "127.0.0.1";
            Settings.Default["versionUrl"] = VersionUrl;
            if (lastPort != null) { Settings.Default.lastComPort = lastPort; }
            Settings.Default.lastFileOpen = lastFile;
            var form = new frmPai();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            return All<T>(root).First(match);
        }

        public static System.Collections.Generic.IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T t) { yield return t; }
                foreach (T inner in All<T>(c)) { yield return inner; }
            }
        }

        /// <summary>
        /// Clicks the visible button with that caption, as the user does.
        /// </summary>
        public static void Click(Control root, string text)
        {
            var button = Find<Button>(root, b => b.Text == text && b.Visible);
            try
            {
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Chooses a device model on Dispositivos > Modelos, as the user does, without connecting.
        /// </summary>
        public static void ChooseModel(frmPai form, string type, string variant)
        {
            Open(form, "Dispositivos", "Modelos");
            Find<ComboBox>(form, c => c.Name == "cbxModels").SelectedItem = type;
            Find<ComboBox>(form, c => c.Name == (type == "ABS" ? "cbxABS" : "cbxTS")).SelectedItem = variant;
        }

        /// <summary>
        /// Starts the program with the unit's port saved, chooses the model and presses
        /// "Iniciar Comunicação".
        /// </summary>
        public static frmPai Connect(BrakeUnit unit, string type, string variant)
        {
            var form = Start(unit.Port);
            ChooseModel(form, type, variant);
            Click(form, "Iniciar Comunicação");
            Xunit.Assert.True(ModelSingleton.Instance.getModel().GetStatusCommunication());
            return form;
        }

        /// <summary>
        /// The values of one column of a visible grid.
        /// </summary>
        public static object[] Column(Control root, int grid = 0, int column = 0)
        {
            var g = All<DataGridView>(root).Where(d => d.Visible).ElementAt(grid);
            return g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToArray();
        }

        /// <summary>
        /// Types a value into a cell and leaves it, which ends the edit.
        /// </summary>
        public static void EndEdit(DataGridView grid, int row, int column, object value)
        {
            grid.Rows[row].Cells[column].Value = value;
            typeof(DataGridView).GetMethod("OnCellEndEdit", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the window's message loop for a while, for timers and awaited work.
        /// </summary>
        public static void Wait(int ms, Func<bool> until = null)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end && (until == null || !until()))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Clicks an entry of the menu strip at the top.
        /// </summary>
        public static void Menu(frmPai form, string item)
        {
            ((ToolStripMenuItem)typeof(frmPai).GetField(item, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Opens a menu entry of the left column, then its submenu entry.
        /// </summary>
        public static void Open(frmPai form, string menu, string submenu)
        {
            Click(form, menu);
            Click(form, submenu);
        }
    }
}
