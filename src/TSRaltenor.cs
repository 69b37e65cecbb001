/*
 * Drives the unit over a serial link through a RaltenorTS protocol object and maps its raw byte
 * responses onto properties inherited from DispModels. connect must run first: it opens the port
 * and creates raltenorTS. While raltenorTS is null, which disconnect restores, nearly every other
 * member returns false, zero or an empty array. The read methods decode little-endian byte arrays
 * into typed properties. Update_Data_TS writes the current recipe from RecipeSingleton through
 * Write_User_Variables and then commits it to the unit's memory.
 */
using System;

using System.Windows.Forms;
using GalroLor.KLine;


namespace EOL_Win
{
    public class TSRaltenor : DispModels
    {
        /// <summary>
        /// Only the singleton handle is kept; getRecipe is called again for every value, so writes
        /// use whichever recipe is current at that moment.
        /// </summary>
        RecipeSingleton recipeSingleton = RecipeSingleton.Instance;
        RaltenorTS raltenorTS;
        ASCIISerialMessageSenderReceiver asciiCOM;

        /// <summary>
        /// Base settings shared by the TS variants; derived constructors run afterwards and may
        /// overwrite fields such as ValveNamesValues and the device names.
        /// </summary>
        public TSRaltenor()
        {
            HaveTeethConfig = false;
            TeethDefaultQntd = 100;
            // Teeth counts the configuration accepts, with 100 as the default.
            TeethPossibleQntd = new uint[] { 80, 100};  

            // Empty arrays: no accelerometer, gyro or pressure sensors are named for this unit.
            AccSensorName = new string[0] { };
            GyroSensorName = new string[0] { };
            PressSensorName = new string[0] { };

            HaveLamp = true;
            Sensor = true;
            TesteEOL = true;
            Backlog = true;
            NONEDevice = DeviceType.Modelos;
            TSDevice = DeviceType.TS;
            
            // Registers the generic tests and, in a separate list, the TS-specific parameter and
            // accelerometer tests.
            insertAvaliableTest(TestTypes.Voltage);          
            insertAvaliableTest(TestTypes.Valves);
            insertAvaliableTest(TestTypes.Speed);
            insertAvaliableTSTest(TSTestTypes.Params);
            insertAvaliableTSTest(TSTestTypes.Acelerometer);

            ValveNamesValues = new NameValue[2];
            ValveNamesValues[0] = new NameValue("Valvula Plus", "1");
            ValveNamesValues[1] = new NameValue("Válvula Minus", "2");
            
        }
        public override float[] getSpeedValues()
        {
            // With no connection, a fresh four-element array of zeros is returned; ReadVariables
            // fills only indices 0 and 1 of the live array.
            if(raltenorTS == null)
            {
                return new float[4];
            }
            return raltenorTS.wheelSpeed;
        }

        public override void testValve(string value)
        {
        }

        public override bool GetStatusCommunication()
        {
            if(raltenorTS == null)
            {
                return false;
            }
            return raltenorTS.getStatusCommunication();
        }

        public void Disposed()
        {
            raltenorTS.Disposed();
            disconnect();
        }
         
        public override void connect()
        { 
            // Opens the port named by ModelSingleton.nameCOM at 115200 baud, then starts the
            // protocol session on it.
            try
            {  
                asciiCOM = new ASCIISerialMessageSenderReceiver(ModelSingleton.nameCOM, 115200);
                asciiCOM.Setup();
                raltenorTS = new RaltenorTS(asciiCOM);
                raltenorTS.StartCommunication(); 

            }
            catch (Exception ex)
            {
                // Failures are only written to the console and leave raltenorTS null, so every
                // guarded member reports no connection, as after disconnect.
                Console.WriteLine(ex);
                raltenorTS = null;
            }
        }

        public override void disconnect()
        {
            // Cleared before the port closes, so every guarded member reports no connection from
            // here on.
            raltenorTS = null;
            if (asciiCOM != null)
            {
                asciiCOM.Disconnect();
            }
        }

        // Read Configs Params
        public override bool ReadConfigs()
        {
            if(raltenorTS == null)
            {
                return false;
            }
            var response = raltenorTS.ReadConfigs();
            if (response == null)
            {
                Console.WriteLine("Send Data Failed");
                return false;
            }
            // Response layout, with every multi-byte field little-endian: bytes 0-1 wheelTeethRead,
            // byte 2 alignment phase, byte 3 powerCoil, bytes 4-13 five 16-bit size values, then
            // security level, suspension type and axle configuration. For example, bytes 0x64,
            // 0x00 give 100.
            UInt16 wheelTeethRead = (UInt16)((response[0] | (response[1] << 8)));
            byte wheelTeethAlignmentPhaseRead = response[2];
            byte powerCoil = response[3];
            UInt16 length = (UInt16)((response[4] | (response[5] << 8)));
            UInt16 width = (UInt16)((response[6] | (response[7] << 8)));
            UInt16 height = (UInt16)((response[8] | (response[9] << 8)));
            UInt16 loadGcg = (UInt16)((response[10] | (response[11] << 8)));
            UInt16 unloadGcg = (UInt16)((response[12] | (response[13] << 8)));
            byte securityLevel = response[14];
            byte suspensionType = response[15];
            byte axleConfig = response[16];

            // Diameter is filled from wheelTeethRead, bytes 0-1.
            this.Diameter = wheelTeethRead;
            this.Length = length;
            this.Width = width;
            this.Height = height;
            this.LoadedCGheight = loadGcg;
            this.UnloadedCGheight = unloadGcg;
            this.SuspType = suspensionType;
            this.ImpTypeAxleConfig = axleConfig;
            this.SecurityLevel = securityLevel;



            // The identity strings come from four separate requests, made after the configuration
            // block has been decoded.
            this.N_chassi = raltenorTS.User_Read_Vin_Number();
            this.Chassi = raltenorTS.User_Read_Model();
            this.Manufacturer = raltenorTS.User_Read_Manufacturer();
            this.SerialNumber = raltenorTS.Manufacture_Read_Serial_Number();
             
            

            return true;
        }

        public override float getVoltage()
        {
            if (raltenorTS == null)
            {
                return 0;
            }
            // Battery voltage is taken from static detection only when that request succeeds;
            // otherwise the method returns the fixed value 24, and it returns 0 when there is no
            // connection.
            if (raltenorTS.StaticDetection())
            {
                return raltenorTS.staticDetection.batteryVoltage;
            }  
            return 24;
        }

        // Read wheel speeds, yaw and latAcc
        public override bool ReadVariables()
        {
            if (raltenorTS == null)
            {
                return false;
            }
            var response = raltenorTS.ReadAllVariables();
            if (response == null)
            {
                Console.WriteLine("Send Data Failed");
                return false;
            }

            // Wheel speeds are unsigned 16-bit values divided by 100 in integer arithmetic, so the
            // remainder is dropped: bytes 0x39, 0x30 give 12345, stored as 123.
            UInt16 wheelSpdLeft = (UInt16)((response[0] | (response[1] << 8)) / 100);
            UInt16 wheelSpdRight = (UInt16)((response[2] | (response[3] << 8)) / 100);
            UInt16 parameterSpdLeft = response[4];
            UInt16 parameterSpdRight = response[5];
            UInt16 faultColor = response[6];
            // Signed readings: the two bytes are cast to Int16 before the 1/1000 scaling, so bytes
            // 0x18, 0xFC form 0xFC18, which is -1000, and give -1.0.
            float yaw = ((Int16)(response[7] | (response[8] << 8))) / 1000f;
            float latAcl = ((Int16)(response[9] | (response[10] << 8))) / 1000f;
            float aclLong = ((Int16)(response[11] | (response[12] << 8))) / 1000f;
            float aclGravity = ((Int16)(response[13] | (response[14] << 8))) / 1000f;
            UInt16 versionTROS = (UInt16)((UInt16)(response[15] | (response[16] << 8)) / 100);
             
            // Only the two wheel speeds, yaw and lateral acceleration are kept; the other decoded
            // values stay local.
            raltenorTS.wheelSpeed[0] = wheelSpdLeft;
            raltenorTS.wheelSpeed[1] = wheelSpdRight;

            this.ParamYaw = yaw;
            this.ParamLatAcl = latAcl;
          
            return true;
        }

        // Read IMU
        public override bool ReadIMU()
        {
            if (raltenorTS == null)
            {
                return false;
            }
            var response = raltenorTS.ReadAllIMU();
            if (response == null)
            {
                Console.WriteLine("Send data failed");
                return false;
            }

            // A 20-byte response: six signed 16-bit readings scaled by 1/1000 as in ReadVariables,
            // then two unsigned 32-bit little-endian counters in bytes 12-15 and 16-19.
            float gyroYaw = ((Int16)(response[0] | (response[1] << 8))) / 1000f;
            float gyroPitch = ((Int16)(response[2] | (response[3] << 8))) / 1000f;
            float gyroRoll = ((Int16)(response[4] | (response[5] << 8))) / 1000f;
            float aclLat = ((Int16)(response[6] | (response[7] << 8))) / 1000f;
            float aclLong = ((Int16)(response[8] | (response[9] << 8))) / 1000f;
            float aclGravity = ((Int16)(response[10] | (response[11] << 8))) / 1000f;
            // Example: bytes 0x01, 0x00, 0x01, 0x00 give 1 + 65536 = 65537.
            uint gyroCounter = (uint)(response[12] | (response[13] << 8) | (response[14] << 16) | (response[15] << 24));
            uint aclCounter = (uint)(response[16] | (response[17] << 8) | (response[18] << 16) | (response[19] << 24));

            this.GyroYaw = gyroYaw;
            this.GyroPitch = gyroPitch;
            this.GyroRoll = gyroRoll;
            this.AclLat = aclLat;
            this.AclLong = aclLong;
            this.AclGravity = aclGravity;
            this.GyroCounter = gyroCounter;
            this.AclCounter = aclCounter;
            
            return true;
        }

        public override bool ReadVersion()
        {
            if(raltenorTS == null)
            {
                return false;
            }
            var versions = raltenorTS.ReadVersions();
            if(versions == null)
            {
                Console.WriteLine("Erro");
                return false;
            }
            // Each version is four little-endian bytes combined into an int and stored as decimal
            // text; bytes 0x01, 0x02, 0x00, 0x00 give 513.
            this.HardwareVersion = (versions[0] | (versions[1] << 8) | (versions[2] << 16) | (versions[3] << 24)).ToString() ?? "";
            this.BiosVersion = (versions[4] | (versions[5] << 8) | (versions[6] << 16) | (versions[7] << 24)).ToString() ?? "";
            this.BootloaderVersion = (versions[8] | (versions[9] << 8) | (versions[10] << 16) | (versions[11] << 24)).ToString() ?? "";
            this.ApplicationVersion = (versions[12] | (versions[13] << 8) | (versions[14] << 16) | (versions[15] << 24)).ToString() ?? "";

            return true;
        }

        

        /// <summary>
        /// The writes must come before the commit. A failure in either step closes the serial port,
        /// shows a message and returns false; success shows a confirmation.
        /// </summary>
        public override bool Update_Data_TS()
        {
            if(raltenorTS == null)
            {
                return false;
            }
            if (!Write_User_Variables())
            {
                Console.WriteLine("User Variables Write Fail");
                asciiCOM.Disconnect();
                MessageBox.Show("Falha ao gravar Parâmetros");
                return false;
            }
            if (!raltenorTS.CommitMemory())
            {
                Console.WriteLine("Fail in Commit of Memory");
                asciiCOM.Disconnect();
                MessageBox.Show("Falha ao gravar Parâmetros");
                return false;
            }
            Console.WriteLine("Update Configs Complete");
            MessageBox.Show("Parâmetros gravados com sucesso");

            return true;
        }

        /// <summary>
        /// Needs a connection, because raltenorTS is used without the null check the other members
        /// make; Update_Data_TS performs that check first. Fields go out one request at a time in a
        /// fixed order. The first failure returns false, and the earlier writes have already
        /// reached the unit.
        /// </summary>
        public override bool Write_User_Variables()
        {
            // The wheel configuration is sent only when both recipe values are non-zero; otherwise
            // it is skipped without failing. For values outside the Int16 range, Convert.ToInt16
            // throws OverflowException instead of returning false.
            if (recipeSingleton.getRecipe().D_Roda.SetValueCheck != 0 && recipeSingleton.getRecipe().R_fonica.SetValueCheck != 0)
            {
                if (!raltenorTS.User_Write_Wheel_Config(Convert.ToInt16(recipeSingleton.getRecipe().D_Roda.SetValueCheck), Convert.ToInt16(recipeSingleton.getRecipe().R_fonica.SetValueCheck)))
                {
                    Console.WriteLine("Write Wheel Config Failed");
                    return false;
                }
            }
            // All five vehicle dimensions go in one request, sent only when none is zero;
            // Convert.ToUInt16 likewise throws for negative or oversized values.
            if (recipeSingleton.getRecipe().Length.SetValueCheck != 0 && recipeSingleton.getRecipe().Width.SetValueCheck != 0 && recipeSingleton.getRecipe().Height.SetValueCheck != 0 && recipeSingleton.getRecipe().LoadedCG.SetValueCheck != 0 && recipeSingleton.getRecipe().UnloadedCG.SetValueCheck != 0)
            {
                if (!raltenorTS.User_Write_Vehicle_Size(Convert.ToUInt16(recipeSingleton.getRecipe().Length.SetValueCheck), Convert.ToUInt16(recipeSingleton.getRecipe().Width.SetValueCheck), Convert.ToUInt16(recipeSingleton.getRecipe().Height.SetValueCheck), Convert.ToUInt16(recipeSingleton.getRecipe().LoadedCG.SetValueCheck), Convert.ToUInt16(recipeSingleton.getRecipe().UnloadedCG.SetValueCheck)))
                {
                    Console.WriteLine("Write Vehicle Size Failed");
                    return false;
                }
            }


            // An empty security label skips this write; otherwise the selected index is sent cast
            // to a byte.
            if (recipeSingleton.getRecipe().SecurityType.SetLabelCheck != "")
            {
                if(!raltenorTS.User_Write_Security_Level((byte)recipeSingleton.getRecipe().SecurityType.GetIndex))
                {
                    Console.WriteLine("Write Security Level Failed");
                    MessageBox.Show("Write Security Level Failed");
                    return false;
                }
            }
            // Unlike the optional fields above, the VIN, manufacturer and model are required: an
            // empty value returns false, and nothing after it is written.
            if (!string.IsNullOrEmpty(recipeSingleton.getRecipe().Nchassis.SetLabelCheck))
            {
                if (!raltenorTS.User_Write_Vin_Number(recipeSingleton.getRecipe().Nchassis.SetLabelCheck))
                {
                    Console.WriteLine("Write Vin Number Failed");
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Implement type and suspension type are always written, each as the byte cast of its
            // selected index.
            if (!raltenorTS.User_Write_Implement_Type((byte)recipeSingleton.getRecipe().ImplementType.GetIndex))
            {
                Console.WriteLine("Write Implement Type Failed");
                return false;
            }

            if (!string.IsNullOrEmpty(recipeSingleton.getRecipe().Manufacturer.SetLabelCheck))
            {
                if (!raltenorTS.User_Write_Manufacturer(recipeSingleton.getRecipe().Manufacturer.SetLabelCheck))
                {
                    Console.WriteLine("Write Manufacturer Failed");
                    return false;
                }
            }
            else
            {
                return false;
            }

            if (!string.IsNullOrEmpty(recipeSingleton.getRecipe().ChassisInfo))
            {
                if (!raltenorTS.User_Write_Model(recipeSingleton.getRecipe().ChassisInfo))
                {
                    Console.WriteLine("Write Model Failed");
                    return false;
                }
            }
            else
            {
                return false;
            }

            if (!raltenorTS.User_Write_Suspension_Type((byte)recipeSingleton.getRecipe().SuspensionType.GetIndex))
            {
                Console.WriteLine("Write Suspension Type Failed");
                return false;
            }


            return true;
        }

        /// <summary>
        /// The valve and brake commands pass the mode byte straight to the unit and return its
        /// result, or false when there is no connection.
        /// </summary>
        public override bool PlusValveAct(byte mode)
        {
            if(raltenorTS == null)
            {
                return false;
            }
            return raltenorTS.Set_Increase_Valve_Mode(mode);
        }

        public override bool MinusValveAct(byte mode)
        {
            if (raltenorTS == null)
            {
                return false;
            }
            return raltenorTS.Set_Decrease_Valve_Mode(mode);
        }

        public override bool BrakeForce(byte mode)
        {
            if(raltenorTS == null)
            {
                return false;
            }
            return raltenorTS.Set_Brake_Force(mode);
        }

        /// <summary>
        /// Returns 0 when there is no connection, so a zero reading alone does not show that the
        /// unit answered.
        /// </summary>
        public override byte GetBrakeForce()
        {
            if (raltenorTS == null)
            {
                return 0;
            }
            return raltenorTS.getBrakeForce();
        }



    }
}
