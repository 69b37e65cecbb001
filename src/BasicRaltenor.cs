/*
 * Generic "Basic" model marked as DeviceType.Modelos, with the sensor, end-of-line test and
 * backlog options turned off.
 */
namespace EOL_Win
{
    public class BasicRaltenor : DispModels
    {
        public BasicRaltenor()
        {
            this.DeviceModelName = "Basic";
            
            this.NONEDevice = DispModels.DeviceType.Modelos;
            this.Sensor = false;
            this.TesteEOL = false;
            this.Backlog = false;
        }
    }
}
