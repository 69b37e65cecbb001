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
        private readonly string arguments;
        private Process process;
        private readonly List<string> events = new List<string>();

        public BrakeUnit(string unit, string args = "")
        {
            Port = "/dev/ttyUSB" + (next++);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "brake_unit.py"))) { dir = Path.GetDirectoryName(dir.TrimEnd('/')); }
            arguments = $"{Path.Combine(dir, "stubs", "brake_unit.py")} {unit} --link {Port} {args}";
            Start();
            ModelSingleton.nameCOM = Port;
        }

        private void Start()
        {
            process = Process.Start(new ProcessStartInfo("python3", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            var output = process.StandardOutput;
            output.ReadLine();
            new System.Threading.Thread(() =>
            {
                string line;
                while ((line = output.ReadLine()) != null) { lock (events) { events.Add(line); } }
            }) { IsBackground = true }.Start();
        }

        private void Stop()
        {
            process.Kill();
            process.WaitForExit();
            if (File.Exists(Port)) { File.Delete(Port); }
        }

        /// <summary>
        /// The link drops: the unit goes away and comes back on a new pseudo terminal, in its
        /// start state, under the same port name.
        /// </summary>
        public void Restart()
        {
            Stop();
            lock (events) { events.Clear(); }
            Start();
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
            Stop();
        }
    }
}
