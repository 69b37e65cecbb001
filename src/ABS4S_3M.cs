/*
 * Two-axle ABS model with four wheel-speed sensors and three modulators; its other settings repeat
 * what ABSRaltenor's constructor already sets.
 */
namespace EOL_Win
{
    public class ABS4S_3M : ABSRaltenor
    {
        public ABS4S_3M()
        {
            this.HaveTeethConfig = false;
            this.TeethDefaultQntd = 100;
            this.TeethPossibleQntd = new uint[] {80, 100};
            //values -> NameValue(string name, string value)
            this.SpeedSensorName = new[] {"Roda T.E.", "Roda T.D.", "RODA D.E.", "RODA D.D."};
            this.AccSensorName = new string[] { };
            this.GyroSensorName = new string[] { };
            this.PressSensorName = new string[] { };

            this.HaveLamp = true;
            this.ABSDevice = DeviceType.ABS;

            this.DeviceName = "ABS4S_3M";
            this.DeviceModelName = "ABS";

            this.AxleQntd = 2;
            this.ValveQntd = 3;
            
            // Three entries, 0 to 2, each parsed by testValve as a number and cast to the module's
            // valve-test value; the third modulator is the only difference from ABS4S_2M.
            this.ValveNamesValues = new[] { new NameValue("Moduladora Direita", "0"),
                                            new NameValue("Moduladora Esquerda", "1"),
                                            new NameValue("Terceira Moduladora", "2")};
        }
    }
}
