/*
 * Connects the generic device model used by the test screens to a RaltenorABS module reached over
 * an ASCII serial link. connect builds the link on ModelSingleton.nameCOM at 115200 baud, creates
 * the module object once, starts communication and runs a first static detection. Voltage and
 * wheel radius rerun static detection, while fault counts and name read the last result and the
 * odometer is requested from the module.
 * Wheel speeds come from dynamic detection. Most methods return zero, false or empty before
 * connect; the fault readers and DynamicDetection need connect to have run first.
 */
using GalroLor.KLine;

namespace EOL_Win
{
    public class ABSRaltenor : DispModels
    {
        public ABSRaltenor()
        {
            this.LabelNames = new[] {"Tensão(V)", "Velocidade(km/h)", "Ressaltos Roda Fônica"};
            //HasTeethConfig, DefaultTeethQntd, TeethValues
            this.HaveTeethConfig = false;
            this.TeethDefaultQntd = 100;
            this.TeethPossibleQntd = new uint[] {80, 100};
            //values -> NameValue(string name, string value)
            this.AccSensorName = new string[] { };
            this.GyroSensorName = new string[] { };
            this.PressSensorName = new string[] { };

            this.HaveLamp = true;
            this.ABSDevice = DeviceType.ABS;

            this.Sensor = true;
            this.TesteEOL = true;
            this.Backlog = true;

            this.ValveNamesValues = new[] { new NameValue("Valvula Esq", "1"), 
                                            new NameValue("Válvula Dir", "2"),
                                            new NameValue("Válvula Extra", "3")};
            
            // Only these four tests are offered for ABS models, including the subclasses, which
            // reach this constructor implicitly.
            this.insertAvaliableTest(TestTypes.Voltage);
            this.insertAvaliableTest(TestTypes.Valves);
            this.insertAvaliableTest(TestTypes.Lamps);
            this.insertAvaliableTest(TestTypes.Speed);
        }

        private RaltenorABS raltenorAbs;
        private ASCIISerialMessageSenderReceiver asciiCOM;

        /// <summary>
        /// Before connect, returns four zeros; otherwise refreshes the readings with a dynamic
        /// detection and returns the module's wheel speed array.
        /// </summary>
        public override float[] getSpeedValues()
        {
            if (raltenorAbs == null) return new float[4];

            raltenorAbs.DynamicDetection();
            return raltenorAbs.wheelSpeed;
        }

        public override void testValve(string value)
        {
            if (raltenorAbs == null)
                return;

            // The value string is parsed as a number and cast to the module's valve-test value, so
            // "2" becomes 2; a non-numeric value throws FormatException to the caller.
            raltenorAbs.TestValve((RaltenorABS.TestValveEnum) System.Convert.ToInt16(value));
        }

        /// <summary>
        /// Runs a new static detection on every call and returns 0 if it fails; the radius comes
        /// back as the module reports it.
        /// </summary>
        public override uint getWheelRadius()
        {
            if (raltenorAbs == null)
                return 0;

            if (!raltenorAbs.StaticDetection()) return 0;
            return raltenorAbs.staticDetection.WheelRadius_Hex_mm;
        }

        public override bool GetStatusCommunication()
        {
            return raltenorAbs != null && raltenorAbs.getStatusCommunication();
        }


        public override void clearFaults()
        {
            if (raltenorAbs == null) return;
            raltenorAbs.CleanFaults();
        }

        public override void factoryReset()
        {
            if (raltenorAbs == null) return;
            raltenorAbs.FactoryReset();
        }

        public override void setLampOn()
        {
            if (raltenorAbs == null) return;
            raltenorAbs.ForceLampOn();
        }

        public override void setLampOff()
        {
            if (raltenorAbs == null) return;
            raltenorAbs.ForceLampOff();
        }

        public override void setLampAuto()
        {
            if (raltenorAbs == null) return;
            raltenorAbs.LampAuto();
        }

        public override void connect()
        {
            try
            {
                // The serial link is rebuilt only when none exists or the chosen port name changed
                // since it was made; the module object is created again with each new link, after
                // the old one has ended its session and closed the old port.
                if (asciiCOM == null)
                {
                    asciiCOM = new ASCIISerialMessageSenderReceiver(ModelSingleton.nameCOM, 115200);
                    asciiCOM.Setup();
                } else if (ModelSingleton.nameCOM != asciiCOM.GetPortCOM_Name())
                {
                    raltenorAbs?._endCommunication();
                    raltenorAbs = null;
                    asciiCOM = new ASCIISerialMessageSenderReceiver(ModelSingleton.nameCOM, 115200);
                    asciiCOM.Setup();
                }

                if (raltenorAbs == null)
                {
                    raltenorAbs = new RaltenorABS(asciiCOM);
                }

                // Any exception in setup is only written to the console, so the caller learns of a
                // failure through GetStatusCommunication.
                raltenorAbs.StartCommunication();
                raltenorAbs.StaticDetection();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
            }
        }

        public override WheelStatus[] getFaultWheels()
        {
            // Needs connect to have created the module; returns null until a static detection has
            // produced data.
            return raltenorAbs.staticDetection?.wheelStatus;
        }

        public override void StaticDetection()
        {
            raltenorAbs?.StaticDetection();
        }

        /*
         * Raltenor has a internal detection via KLINE, made on Raltenor object
         */
        public override bool ReadVersion()
        {
            return false;
        }

        public override void DynamicDetection()
        {
            try
            {
                raltenorAbs.DynamicDetection();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return;
            }
        }

        public override byte getValveFaults()
        {
            // Returns 0 when no static detection exists yet, while the EEPROM and power counters
            // return -1, so only those two tell missing data apart from zero faults.
            if (raltenorAbs.staticDetection != null)
                return raltenorAbs.staticDetection.valveFaultQuantity;

            return 0x00;
        }

        public override int getEEpromFaults()
        {
            if (raltenorAbs.staticDetection != null)
                return raltenorAbs.staticDetection.EEPROMFaultQuantity;
            return -1;
        }

        public override int getPowerFaults()
        {
            if (raltenorAbs.staticDetection != null)
                return raltenorAbs.staticDetection.PowerFaultQuantity;
            return -1;
        }

        public override string getNameDevice()
        {
            if (raltenorAbs == null || raltenorAbs.staticDetection == null) return "";
            return raltenorAbs.staticDetection.modelName;
        }

        public override void disconnect()
        {
            if (asciiCOM == null) return;
            asciiCOM.Disconnect();
        }

        public override float getVoltage()
        {
            if (raltenorAbs == null) return 0;
            // Each call triggers a fresh static detection before reading the battery voltage.
            if (!raltenorAbs.StaticDetection()) return 0;

            return raltenorAbs.staticDetection.batteryVoltage;
        }

        public override void endABSCom()
        {
            raltenorAbs?._endCommunication();
        }

        public override float getOdometer()
        {
            // Needs a finished static detection, but the odometer itself is read from the module,
            // not from the detection result.
            if (raltenorAbs == null || raltenorAbs.staticDetection == null) return 0;
            raltenorAbs.RequestOdometer();
            return raltenorAbs.odometerKM;
        }

        /// <summary>
        /// The radius is given in centimetres and passed straight to the module; returns false when
        /// not connected or never detected.
        /// </summary>
        public override bool SetRadius(byte radius_cm)
        {
            if (raltenorAbs == null || raltenorAbs.staticDetection == null) return false;
            return raltenorAbs.SetRadiusCm(radius_cm);
        }
    }
}
