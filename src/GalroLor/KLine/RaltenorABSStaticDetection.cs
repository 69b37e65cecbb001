/*
 * Decodes the ABS unit's 23-byte static detection reply. Byte 0 is the model ID (0x22 "2S/2M",
 * 0x42 "4S/2M", 0x43 "4S/3M"), byte 1 the battery voltage in 0.2 V steps, bytes 2-3 the wheel
 * radius in mm (big-endian, as the unit sends all its words), bytes 4-19 four groups of wheel
 * sensor fault counts (open circuit, short circuit, missing teeth, sensor clearance), one group per
 * wheel sensor of which the 2S model uses the first two, then byte 20 the valve, byte 21 the
 * EEPROM and byte 22 the power fault counts. A wrong length or an unknown model throws before any
 * further field is set, as WelteraTsStaticDetection does for the TS.
 */
using System;

namespace GalroLor.KLine
{
    class RaltenorABSStaticDetection
    {
        public byte modelID;
        public String modelName;
        public float batteryVoltage;
        public ushort WheelRadius_Hex_mm;
        public WheelStatus[] wheelStatus;
        public byte valveFaultQuantity;
        public byte EEPROMFaultQuantity;
        public byte PowerFaultQuantity;

        public RaltenorABSStaticDetection(byte[] data)
        {
            if (data.Length != 23)
            {
                throw new Exception("Data length is not 23");
            }

            modelID = data[0];
            switch (modelID)
            {
                case 0x22: modelName = "2S/2M"; break;
                case 0x42: modelName = "4S/2M"; break;
                case 0x43: modelName = "4S/3M"; break;
                default: throw new Exception("Model ID not supported: " + modelID.ToString());
            }

            batteryVoltage = (float)(data[1] * 0.2);
            WheelRadius_Hex_mm = (ushort)((data[2] << 8) | data[3]);

            wheelStatus = new WheelStatus[modelID == 0x22 ? 2 : 4];
            for (int i = 0; i < wheelStatus.Length; i++)
            {
                wheelStatus[i] = new WheelStatus
                {
                    OpenCircuitQuantaty = data[4 + 4 * i],
                    ShortCircuitQuantaty = data[5 + 4 * i],
                    MissingTeethQuantity = data[6 + 4 * i],
                    SensorClearenceQuantity = data[7 + 4 * i]
                };
            }

            valveFaultQuantity = data[20];
            EEPROMFaultQuantity = data[21];
            PowerFaultQuantity = data[22];
        }
    }
}
