/*
 * Stores a recipe as a JSON file. Save writes every public property with System.Text.Json to
 * Filepath, after clearing TestNotes, so a saved recipe always carries empty notes.
 */
using System.IO;
using System.Text.Json;

namespace EOL_Win
{
    public class RecipeJson : TestDevice
    {


        public override bool Save()
        {
            TestNotes = "";
            // Save returns true whenever it finishes; a failed write surfaces as an exception
            // instead of false.
            string jsonString = JsonSerializer.Serialize(this);
            File.WriteAllText(Filepath, jsonString);
            return true;

        }

        public override bool SaveAs(string fileName)
        {
            Filepath = fileName;
            TestNotes = "";
            return Save();
        }


        public override bool Open(string filePath)
        {
            if (File.Exists(filePath))
            {
                Filepath = filePath;
                // Open reads the file as a plain TestDevice and copies selected properties into
                // this object. Valves, Nchassis, TestResult, TestNotes, ParametersTS and
                // ParametersYawAcl are not copied and keep their current values. It returns false,
                // with nothing changed, when the path does not exist.
                TestDevice device = JsonSerializer.Deserialize<TestDevice>(File.ReadAllText(filePath));

                D_Roda = device.D_Roda;
                Model_Roda = device.Model_Roda;
                Pressure = device.Pressure;
                Lamps = device.Lamps;
                ModelName = device.ModelName;
                Voltage = device.Voltage;
                Speed = device.Speed;
                R_fonica = device.R_fonica;
                HaveParameters = device.HaveParameters;
                LoadedCG = device.LoadedCG;
                UnloadedCG = device.UnloadedCG;
                Width = device.Width;
                Height = device.Height;
                Length = device.Length;
                SuspensionType = device.SuspensionType;
                ImplementType = device.ImplementType;
                SecurityType = device.SecurityType;
                Manufacturer = device.Manufacturer;
                ChassisInfo = device.ChassisInfo;

                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
