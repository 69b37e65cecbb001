/*
 * One-axle ABS model with two wheel-speed sensors and two modulator valves; all test behavior
 * comes from ABSRaltenor, and the valve values "0" and "1" are what testValve receives.
 */
namespace EOL_Win
{
    public class ABS2S_2M : ABSRaltenor
    {
        public ABS2S_2M()
        {
            this.SpeedSensorName = new string[] {"Roda Esquerda", "Roda Direita"};
            this.ABSDevice = DeviceType.ABS;

            this.DeviceName = "ABS2S_2M";
            this.DeviceModelName = "ABS";


            this.AxleQntd = 1;
            this.ValveQntd = 2;
            
            this.ValveNamesValues = new[] {new NameValue("Moduladora Direita", "0"), new NameValue("Moduladora Esquerda", "1")};
        }
    }
}
