using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace EOL_Win.Tests
{
    /// <summary>
    /// Runs the brake unit's stand-in (stubs/brake_unit.py) on its own pseudo terminal, linked as
    /// a /dev/ttyUSB port, and points ModelSingleton.nameCOM at it as the port choice does.
    /// </summary>
    sealed class BrakeUnit : IDisposable
    {
        private static int next = 40;
        public readonly string Port;
        private readonly Process process;
        private readonly List<string> events = new List<string>();

        public BrakeUnit(string unit, string args = "")
        {
            Port = "/dev/ttyUSB" + (next++);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "brake_unit.py"))) { dir = Path.GetDirectoryName(dir.TrimEnd('/')); }
            process = Process.Start(new ProcessStartInfo("python3", $"{Path.Combine(dir, "stubs", "brake_unit.py")} {unit} --link {Port} {args}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            process.StandardOutput.ReadLine();
            new System.Threading.Thread(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null) { lock (events) { events.Add(line); } }
            }) { IsBackground = true }.Start();
            ModelSingleton.nameCOM = Port;
        }

        /// <summary>
        /// Whether the unit reports that state change within the time, the window's loop running
        /// meanwhile.
        /// </summary>
        public bool Saw(string change, int ms = 3000)
        {
            Func<bool> seen = () => { lock (events) { return events.Contains(change); } };
            App.Wait(ms, seen);
            return seen();
        }

        public void Dispose()
        {
            // What the program does when the user leaves a device (panelDispModels.CBX_Click).
            ModelSingleton.Instance.getModel().disconnect();
            ModelSingleton.Instance.getModel().endABSCom();
            process.Kill();
            process.WaitForExit();
            if (File.Exists(Port)) { File.Delete(Port); }
        }
    }
}
