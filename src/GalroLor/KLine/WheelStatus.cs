/*
 * Fault counters of one wheel-speed sensor, as the ABS unit reports them in its static detection.
 */
namespace GalroLor.KLine
{
    public class WheelStatus
    {
        public byte OpenCircuitQuantaty;
        public byte ShortCircuitQuantaty;
        public byte MissingTeethQuantity;
        public byte SensorClearenceQuantity;
    }
}
