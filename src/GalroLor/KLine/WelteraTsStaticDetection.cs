/*
 * Decodes a 23-byte identification payload into a model ID, model name and battery voltage. A
 * wrong length or an unknown model throws an exception before any further field is set.
 */
using System;

namespace GalroLor.KLine
{
    class WelteraTsStaticDetection
    {
        public byte modelID;
        public String modelName;
        public float batteryVoltage;

        public SensorsActuators[] Gyro = new SensorsActuators[3];

        public SensorsActuators[] Aceletrometer = new SensorsActuators[3];

        public SensorsActuators[] Speed = new SensorsActuators[2];

        public SensorsActuators[] Valves = new SensorsActuators[2];

        public SensorsActuators[] Lamp = new SensorsActuators[1];

        public SensorsActuators[] Pressure = new SensorsActuators[2];

        public WelteraTsStaticDetection(byte[] data)
        {
            //Must be 23 bytes
            if (data.Length != 23)
            {
                throw new Exception("Data length is not 23");
            }

            //Model
            modelID = data[0];

            // Only 0x22 ("TSABS") and 0x42 ("TS") are accepted.
            switch (modelID)
            {
                case 0x22:
                    modelName = "TSABS";
                    break;

                case 0x42:
                    modelName = "TS";
                    break;

                // An unknown ID throws before the voltage is read. For a known model the voltage
                // is data[1] times 0.2, so a value of 60 gives 12.0.
                default:
                    throw new Exception("Model ID not supported: " + modelID.ToString());
            }

            //Battery voltage
            batteryVoltage = (float)(data[1] * 0.2);
        }
    }
}
