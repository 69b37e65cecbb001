/*
 * Sets up the ABS variant: two wheel speed sensors, one axle and two valves named left and right.
 * This constructor runs after TSRaltenor's, so these valve names and values replace the base ones.
 */
namespace EOL_Win
{
    /// <summary>
    /// Model Dispositivo Tracttion Sistem ABS
    /// </summary>
    public class TSABSModel : TSRaltenor
    {
        public TSABSModel()
        {
            SpeedSensorName = new string[2];
            SpeedSensorName[0] = "Roda Esquerda";
            SpeedSensorName[1] = "Roda Direita";
            ABSDevice = DeviceType.TS;
            DeviceName = "TS ABS";          

            // Válvulas
            AxleQntd = 1;
            ValveQntd = 2;
            ValveNamesValues = new NameValue[2]; //Nomes das valvulas e valores vindo com 0 (Para ABS)
            ValveNamesValues[0] = new NameValue("Válvula Esq.", "0");
            ValveNamesValues[1] = new NameValue("Válvula Dir.", "1");

        }
    }
}
