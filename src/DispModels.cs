/*
 * Describes one braking unit for the test station: which tests it offers, its sensor and valve
 * names, its tooth and wheel-radius options, its vehicle parameters, IMU readings and firmware
 * strings, all held in fields behind plain get/set properties. Derived unit classes override the
 * virtual actions at the bottom to talk to real hardware, and the base versions return fixed
 * defaults (empty arrays, NaN, false, 0, 0xFF or 1) or do nothing. The constructor only creates
 * the two available-test lists, so they start empty and every availability check returns false
 * until the insert methods fill them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EOL_Win
{
    public class DispModels
    {
        /// <summary>
        /// Three labels in the same order as AxleType, so (int)AxleType.Pneumatica = 1 picks
        /// "Pneumatica".
        /// </summary>
        public readonly string[] SuspensionType = { "Mecânica", "Pneumatica", "Mista" };
        /// <summary>
        /// Twelve labels in the same order as ImpType_AxleConfig, from Reboque1_1 = 0 to Dolly2 =
        /// 11, so an enum value cast to int indexes its label here.
        /// </summary>
        public readonly string[] Implement_Config = { "Reboque 1 + 1", "Reboque 1 + 2", "Reboque 2 + 2",
                                                        "Semirreboque 1 eixo", "Semirreboque 1 + 1", "Semirreboque 2 eixos", "Semirreboque 1 + 2",
                                                        "Semirreboque 3 eixos", "Semirreboque 1 + 1 + 1", "Semirreboque 1 + 3", "Dolly 1 eixo", "Dolly 2 eixos"
                                                    };
        /// <summary>
        /// Three labels for index 0 to 2; no enum in this class matches them.
        /// </summary>
        public readonly string[] Security_Level = { "Baixo", "Médio", "Alto" };

        public enum AxleType
        {
            Mecanica = 0,
            Pneumatica,
            Mista
        };
        public enum ImpType_AxleConfig
        {
            Reboque1_1 = 0,
            Reboque1_2,
            Reboque2_2,
            Semirreboque1,
            Semirreboque1_1,
            Semirreboque2,
            Semirreboque1_2,
            Semirreboque3,
            Semirreboque1_1_1,
            Semirreboque1_3,
            Dolly1,
            Dolly2
        };
        /// <summary>
        /// Modelos takes value 0, so it is the default value of every DeviceType field below until
        /// a property setter changes it.
        /// </summary>
        public enum DeviceType
        {
            Modelos = 0,
            ABS,
            TS,
            EBS
        };
        protected bool _haveTeethConfig;
        /// <summary>
        /// MaxTests equals 5 and counts the real test kinds before it, matching the five entries of
        /// TestTypeStr.
        /// </summary>
        public enum TestTypes { Voltage = 0, Speed, Pressure, Valves, Lamps, MaxTests };
        /// <summary>
        /// Params = 0, Acelerometer = 1 and Length = 2.
        /// </summary>
        public enum TSTestTypes { Params = 0, Acelerometer, Length };
        protected uint _teethDefaultQntd;
        protected uint[] _teethPossibleQntd;
        protected uint[] _wheelRadius;

        protected string _deviceName;
        /// <summary>
        /// Only this sensor name array starts as an empty array; the accelerometer, gyro and
        /// pressure name arrays stay null until their setters run.
        /// </summary>
        protected string[] speedSensorName = {};
        /// <summary>
        /// Indexed by (int)TestTypes: Voltage 0 gives "Tensão(V)" and Pressure 2 gives
        /// "Pressão(Bar)", while Valves and Lamps map to empty strings.
        /// </summary>
        public static readonly string[] TestTypeStr = { "Tensão(V)", "Velocidade(km/h)",
                                                       "Pressão(Bar)",
                                                       "", ""};
        /// <summary>
        /// Holds eleven labels, the last one empty, so its length does not follow the three
        /// TSTestTypes values.
        /// </summary>
        public static readonly string[] TSTestTypeStr = {"Fabricante", "Modelo Implemento",
                                                        "CG Carregado(mm)", "CG Sem Carga(mm)", "Largura(mm)", "Altura(mm)", "Comprimento(mm)",
                                                        "Tipo de Suspensão", "Tipo de Implemento + Config dos Eixos", "Nível de Sensibilidade",""};
        protected string[] accSensorName;
        protected string[] gyroSensorName;
        protected string[] pressSensorName;
        protected bool _haveLamp;
        protected NameValue[] _valveNamesValues;
        protected string[] labelNames;
        /// <summary>
        /// Plain lists, so the same test may be added more than once.
        /// </summary>
        protected List<TestTypes> AvaliableTests;
        protected List<TSTestTypes> AvaliableTSTests;
        protected int _axleQntd;
        protected int _valveQntd;
        protected string _deviceModelName;
        /*Variables*/

        protected string _manufacturer;
        protected string _chassisNumber;
        protected string _modelDescription;
        protected ushort _length;
        protected ushort _height;
        protected ushort _width;
        protected ushort _loadedCGheight;
        protected ushort _unloadedCGheight;
        protected ushort _diameter;
        protected string _chassi;
        protected byte _suspensionType;
        protected byte _impTypeAxleConfig;
        protected byte _securitylevel;

        protected string _serialNumber;
        /*Parameter IMU*/

        protected float gyroYaw;
        protected float gyroPitch;
        protected float gyroRoll;
        protected float aclLat;
        protected float aclLong;
        protected float aclGravity;
        protected uint gyroCounter;
        protected uint aclCounter;
        protected float paramYaw;
        protected float paramLatAcl;
        /*Firmware versions*/
        protected string _hardwareVersion;
        protected string _biosVersion;
        protected string _bootloaderVersion;
        protected string _applicationVersion;

        /// <summary>
        /// Four separate DeviceType slots, each set on its own through the matching property.
        /// </summary>
        protected DeviceType _nonedevice;
        protected DeviceType _absdevice;
        protected DeviceType _tsdevice;
        protected DeviceType _ebsdevice;
        /// <summary>
        /// All three flags start false.
        /// </summary>
        protected bool _sensor, _testeEOL, _backlog;
        /// <summary>
        /// Only the two test lists are created here; every other array except speedSensorName stays
        /// null and every number stays zero until set.
        /// </summary>
        public DispModels()
        {            
            AvaliableTests = new List<TestTypes>();
            AvaliableTSTests = new List<TSTestTypes>();
        }

        /// <summary>
        /// Appends with no duplicate check; adding Speed twice stores it twice, and isTestAvaliable
        /// still returns true.
        /// </summary>
        public void insertAvaliableTest(TestTypes test)
        {
            AvaliableTests.Add(test);
        }

        public void insertAvaliableTSTest(TSTestTypes tts)
        {
            AvaliableTSTests.Add(tts);
        }
        
        /// <summary>
        /// Linear search through the list; returns false for any test not inserted, including every
        /// test on a new instance.
        /// </summary>
        public bool isTestAvaliable(TestTypes test)
        {
            return AvaliableTests.Contains(test);
        }
        
        public bool isTSTestAvaliable(TSTestTypes tts)
        {
            return AvaliableTSTests.Contains(tts);
        }

        /// <summary>
        /// Plain get/set wrappers over the device-type fields; no setter checks or links the four
        /// values.
        /// </summary>
        public DeviceType NONEDevice { get { return _nonedevice; } set { _nonedevice = value; } }

        public DeviceType ABSDevice { get { return _absdevice; } set { _absdevice = value; } }

        public DeviceType TSDevice { get { return _tsdevice; } set { _tsdevice = value; } }

        public DeviceType EBSDevice { get { return _ebsdevice; } set { _ebsdevice = value; } }        

        public bool Sensor { get { return _sensor; } set { _sensor = value; } }
        
        public bool TesteEOL { get { return _testeEOL; } set { _testeEOL = value; } }

        public bool Backlog { get { return _backlog; } set { _backlog = value; } }
        
        public bool HaveTeethConfig { get { return _haveTeethConfig; } set { _haveTeethConfig = value; } }
        
        public uint TeethDefaultQntd { get { return _teethDefaultQntd; } set {_teethDefaultQntd = value; } }
        
        /// <summary>
        /// Returns the stored array itself, so a caller that changes an element changes this
        /// model's data too.
        /// </summary>
        public uint[] TeethPossibleQntd { get { return _teethPossibleQntd; } set { _teethPossibleQntd = value; } }
        
        public uint[] WheelRadius { get { return _wheelRadius; } set { _wheelRadius = value; } }
        
        public string[] SpeedSensorName { get { return speedSensorName; } set { speedSensorName = value; } }
        
        public string[] AccSensorName { get { return accSensorName; } set { accSensorName = value; } }
        
        public string[] GyroSensorName { get { return gyroSensorName; } set { gyroSensorName = value; } }
        
        public string[] PressSensorName { get { return pressSensorName; } set { pressSensorName = value; } }

        public bool HaveLamp { get { return _haveLamp; } set { _haveLamp = value; } }

        public NameValue[] ValveNamesValues { get { return _valveNamesValues; } set { _valveNamesValues = value; } }

        public string[] LabelNames { get { return labelNames; } set { labelNames = value; } }

        /// <summary>
        /// Backed by _deviceName and kept apart from DeviceModelName, which has its own field.
        /// </summary>
        public string DeviceName { get { return _deviceName; } set { _deviceName = value; } }

        public string DeviceModelName { get { return _deviceModelName; } set { _deviceModelName = value; } }


        public int AxleQntd { get { return _axleQntd; } set { _axleQntd = value; } }

        public int ValveQntd { get { return _valveQntd;  } set { _valveQntd = value; } }

        public ushort Diameter { get { return _diameter; } set { _diameter = value; } }

        public ushort Width { get { return _width; } set { _width = value; } }

        public ushort Height { get { return _height; } set { _height = value; } }
        
        public ushort Length { get { return _length; } set { _length = value; } }
        
        public string Chassi { get { return _chassi; } set { _chassi = value; } }
        
        public string Manufacturer { get { return _manufacturer; } set { _manufacturer = value; } }
        
        /// <summary>
        /// Backed by _chassisNumber, a separate string from the one behind Chassi.
        /// </summary>
        public string N_chassi { get { return _chassisNumber; } set { _chassisNumber = value; } }
        
        public ushort UnloadedCGheight { get { return _unloadedCGheight; } set { _unloadedCGheight = value; } }
        
        public ushort LoadedCGheight { get { return _loadedCGheight; } set { _loadedCGheight = value; } }
        
        /// <summary>
        /// The setter keeps any byte as given, with no range check against the three suspension
        /// labels.
        /// </summary>
        public byte SuspType { get { return _suspensionType; } set { _suspensionType = value; } }
        
        /// <summary>
        /// Kept as a byte as given, with no range check against the twelve ImpType_AxleConfig
        /// values.
        /// </summary>
        public byte ImpTypeAxleConfig { get { return _impTypeAxleConfig; } set { _impTypeAxleConfig = value; } }
        
        public byte SecurityLevel { get { return _securitylevel; } set { _securitylevel = value; } }

        public string SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } }

        public float GyroYaw { get { return gyroYaw; } set { gyroYaw = value; } }

        public float GyroPitch { get { return gyroPitch; } set { gyroPitch = value; } }
        
        public float GyroRoll { get { return gyroRoll; } set { gyroRoll = value; } }
        
        public float AclLat { get { return aclLat; } set { aclLat = value; } }
        
        public float AclLong { get { return aclLong; } set { aclLong = value; } }
        
        public float AclGravity { get { return aclGravity; } set { aclGravity = value; } }
        
        public uint GyroCounter { get { return gyroCounter; } set { gyroCounter = value; } }
        
        public uint AclCounter { get { return aclCounter; } set { aclCounter = value; } }
        
        public float ParamYaw { get { return paramYaw; } set { paramYaw = value; } }
        
        public float ParamLatAcl { get { return paramLatAcl; } set { paramLatAcl = value; } }
        
        public string HardwareVersion { get { return _hardwareVersion; } set { _hardwareVersion = value; } }
        
        public string BiosVersion { get { return _biosVersion; } set { _biosVersion = value; } }
        
        public string BootloaderVersion { get { return _bootloaderVersion; } set { _bootloaderVersion = value; } }
        
        public string ApplicationVersion { get { return _applicationVersion; } set { _applicationVersion = value; } }

        /// <summary>
        /// Base defaults: array getters return a new empty array, so callers get length 0 instead
        /// of null.
        /// </summary>
        public virtual float[] getSpeedValues() { return new float[0]; }
        public virtual GalroLor.KLine.WheelStatus[] getFaultWheels() { return new GalroLor.KLine.WheelStatus[0]; }
        /// <summary>
        /// The three fault getters in the base return 0xFF.
        /// </summary>
        public virtual byte getValveFaults() { return 0xFF; }
        public virtual int getEEpromFaults() { return 0xFF; }
        public virtual int getPowerFaults() { return 0xFF; }
        /// <summary>
        /// False in the base, so a unit class that does not override it always reports no
        /// communication.
        /// </summary>
        public virtual bool GetStatusCommunication() { return false; }

        /// <summary>
        /// Returns 0 in the base, unlike the WheelRadius property, which returns the stored array.
        /// </summary>
        public virtual uint getWheelRadius() { return 0; }
        public virtual float[] getAccValues() { return new float[0]; }
        public virtual float[] getGyroValues() { return new float[0]; }
        public virtual float[] getPressValues() { return new float[0]; }
        /// <summary>
        /// Lamp, fault, reset and valve actions do nothing in the base.
        /// </summary>
        public virtual void setLampOn() { }
        public virtual void clearFaults() { }
        public virtual void setLampOff() { }
        public virtual void factoryReset() { }
        public virtual void setLampAuto() { }
        public virtual void testValve(string value) { }
        /// <summary>
        /// NaN in the base; comparing with == never matches NaN, so callers must use float.IsNaN to
        /// detect it.
        /// </summary>
        public virtual float getVoltage() { return float.NaN; }
        public virtual float getOdometer() { return float.NaN; }
        public virtual string getNameDevice() { return ""; }
        /// <summary>
        /// Read and write operations return false in the base to mean nothing was done.
        /// </summary>
        public virtual bool ReadVariables() { return false; }
        public virtual bool ReadConfigs() { return false; }
        public virtual void connect() { }
        public virtual void disconnect() { }
        public virtual void StaticDetection() { }
        public virtual void DynamicDetection() { }
        /// <summary>
        /// Radius is passed as one byte in centimetres, so it must be 0 to 255.
        /// </summary>
        public virtual bool SetRadius(byte radius_cm) { return false; }
        public virtual bool Update_Data_TS() { return false; }
        public virtual bool Write_User_Variables() { return false; }
		public virtual bool Write_Manufacture_Variables() { return false; }
		public virtual bool PlusValveAct(byte mode) { return false; }
        public virtual bool MinusValveAct(byte mode) { return false; }
        public virtual bool BrakeForce(byte mode) { return false; }
        /// <summary>
        /// Returns 1 in the base, the only getter here whose default is 1.
        /// </summary>
        public virtual byte GetBrakeForce() { return 1; }
        public virtual bool ReadIMU() { return false; }
        public virtual bool ReadVersion() { return false;}
        /// <summary>
        /// Does nothing in the base.
        /// </summary>
        public virtual void endABSCom() { }
    }
}
