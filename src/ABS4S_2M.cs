/*
 * Two-axle ABS model with four wheel-speed sensors and two modulators; apart from the names, the
 * device name and the axle and valve counts, it sets the same values ABSRaltenor's constructor
 * already sets.
 */
namespace EOL_Win
{
    public class ABS4S_2M : ABSRaltenor
    {
        public ABS4S_2M()
        {
            this.HaveTeethConfig = false;
            this.TeethDefaultQntd = 100;
            this.TeethPossibleQntd = new uint[] {80, 100};
            //values -> NameValue(string name, string value)
            this.SpeedSensorName = new[] {"Roda T.E.", "Roda T.D.", "Roda D.E.", "Roda D.D."};
            this.AccSensorName = new string[] { };
            this.GyroSensorName = new string[] { };
            this.PressSensorName = new string[] { };

            this.HaveLamp = true;
            this.ABSDevice = DeviceType.ABS;

            this.DeviceModelName = "ABS";
            this.DeviceName = "ABS4S_2M";

            this.AxleQntd = 2;
            this.ValveQntd = 2;
            
            // Replaces the base three-valve list; testValve parses each value as a number, so the
            // screen sends 0 or 1.
            this.ValveNamesValues = new[] { new NameValue("Moduladora Direita", "0"),
                                            new NameValue("Moduladora Esquerda", "1") };
        }
    }
}
