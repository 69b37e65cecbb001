/*
 * Sets up the plain TS variant: two wheel speed sensors, one axle and Plus/Minus valves. Because
 * it runs after the base constructor, its valve values 0 and 1 replace TSRaltenor's 1 and 2.
 */
namespace EOL_Win
{
    public class TSModel : TSRaltenor
    {
        public TSModel()
        {
            SpeedSensorName = new string[2];
            SpeedSensorName[0] = "Roda Esquerda";
            SpeedSensorName[1] = "Roda Direita";
            TSDevice = DeviceType.TS;
            DeviceName = "TS";
            DeviceModelName = "TS";
            
            // Válvulas
            AxleQntd = 1;
            ValveQntd = 2;

            ValveNamesValues = new NameValue[2]; 
            ValveNamesValues[0] = new NameValue("Válvula Plus.", "0");
            ValveNamesValues[1] = new NameValue("Válvula Minus.", "1");
        }
    }
}
