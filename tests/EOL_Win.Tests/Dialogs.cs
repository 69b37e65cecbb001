using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EOL_Win.Tests
{
    /// <summary>
    /// Answers the modal boxes a screen opens on the test's thread: a WinForms timer, which ticks
    /// inside the box's own message loop, records each box's caption and message and presses the
    /// button of the next answer (or the last one again).
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        /// <summary>Names typed, in turn, into the file dialogs that open.</summary>
        public readonly Queue<string> Files = new Queue<string>();
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly DialogResult[] answers;

        public Dialogs(params DialogResult[] answers)
        {
            this.answers = answers.Length > 0 ? answers : new[] { DialogResult.OK };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    string text = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(fi => fi.FieldType == typeof(string)).Select(fi => fi.GetValue(f) as string)
                        .FirstOrDefault(v => !string.IsNullOrEmpty(v) && v != f.Text);
                    Seen.Add(f.Text + ": " + text);
                    var accept = App.All<Button>(f).FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
                    if (accept != null && Files.Count > 0)
                    {
                        App.All<ComboBox>(f).Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = Files.Dequeue();
                        accept.PerformClick();
                        continue;
                    }
                    // Yes stands for the box's affirmative button (Yes or OK), No for its negative one.
                    var answer = this.answers[Math.Min(Seen.Count - 1, this.answers.Length - 1)];
                    var names = answer == DialogResult.Yes ? new[] { "Yes", "OK" } : answer == DialogResult.No ? new[] { "No", "Cancel", "OK" } : new[] { answer.ToString(), "OK" };
                    var button = names.Select(n => App.All<Button>(f).FirstOrDefault(b => b.Text == n)).FirstOrDefault(b => b != null);
                    if (button != null) { button.PerformClick(); }
                    else { f.DialogResult = answer; f.Close(); }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
