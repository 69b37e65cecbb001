/*
 * Holds one test recipe: file path, model names, notes, the overall result and a Parameters entry
 * for each test or vehicle value. The constructor gives every member a value, so a new recipe has
 * no null fields. Save, SaveAs and Open are virtual hooks that RecipeJson overrides. ResetTest and
 * testValues set the Approved flags that the report later reads.
 */
using System;

namespace EOL_Win
{
    public class TestDevice
    {
        /// <summary>
        /// These protected fields back the public properties. System.Text.Json reads and writes
        /// only the public properties, so these field names never appear in a recipe file.
        /// </summary>
        protected string filepath;
        protected string modelname;
        protected string chassisInfo;
        protected string model_roda;
        protected Parameters voltage;
        protected Parameters pressure;
        protected Parameters speed;
        protected Parameters r_fonica;
        protected Parameters valves;
        protected Parameters lamps;
        protected Parameters d_roda;
        protected bool _haveParameters;
        /// <summary>
        /// RecipeJson.Save empties this before writing, so notes never go into the recipe file.
        /// </summary>
        protected string testnotes;
        /// <summary>
        /// The overall pass flag. The report uses it for the large result icon and for the "Erros"
        /// row; neither ResetTest nor testValues changes it.
        /// </summary>
        protected bool testResult;
        //Add ABS Classics
        protected Parameters manufacturer;
        /// <summary>
        /// Its SetLabelCheck is printed as the first value in the ABS parameter table.
        /// </summary>
        protected Parameters nChassis;
        protected Parameters cgLoaded;
        protected Parameters cgUnloaded;
        protected Parameters width;
        protected Parameters height;
        protected Parameters length;
        protected Parameters suspensionType;
        protected Parameters implementType;
        protected Parameters securityType;

        //Parametros Yaw/Acl
        protected Parameters _parametersTS;

        /// <summary>
        /// Backs the "Posição" row of the TS report. ResetTest leaves its Approved flag unchanged.
        /// </summary>
        protected Parameters _parametersYawAcl;


        //Flags

        public bool HaveParameters { get => _haveParameters; set => _haveParameters = value; }
        public bool TestResult { get => testResult; set => testResult = value; }

        //Parameters functions

        public string Filepath { get => filepath; set => filepath = value; }
        public string ModelName { get => modelname; set => modelname = value; }
        public string ChassisInfo { get => chassisInfo; set => chassisInfo = value; }
        public Parameters Voltage { get => voltage; set => voltage = value; }
        public Parameters D_Roda { get => d_roda; set => d_roda = value; }
        public string Model_Roda { get => model_roda; set => model_roda = value; }
        public Parameters Pressure { get => pressure; set => pressure = value; }
        public Parameters Speed { get => speed; set => speed = value; }
        public Parameters R_fonica { get => r_fonica; set => r_fonica = value; }
        public Parameters Lamps { get => lamps; set => lamps = value; }
        public Parameters Valves { get => valves; set => valves = value; }
        public string TestNotes { get => testnotes; set => testnotes = value; }


        //ABS Classics

        public Parameters Manufacturer { get => manufacturer; set => manufacturer = value; }
        public Parameters Nchassis { get => nChassis; set => nChassis = value; }
        public Parameters LoadedCG { get => cgLoaded; set => cgLoaded = value; }
        public Parameters UnloadedCG { get => cgUnloaded; set => cgUnloaded = value; }
        public Parameters Width { get => width; set => width = value; }
        public Parameters Height { get => height; set => height = value; }
        public Parameters Length { get => length; set => length = value; }
        public Parameters SuspensionType { get => suspensionType; set => suspensionType = value; }
        public Parameters ImplementType { get => implementType; set => implementType = value; }
        public Parameters SecurityType { get => securityType; set => securityType = value; }

        public Parameters ParametersYawAcl { get => _parametersYawAcl; set => _parametersYawAcl = value; }

        public Parameters ParametersTS { get => _parametersTS; set => _parametersTS = value; }

        //Initialization
        public TestDevice()
        {
            // Every reference member gets an empty string or a fresh Parameters object, so code
            // reading a new recipe can dereference them without null checks.
            _haveParameters = false;
            testnotes = "";
            filepath = "";
            modelname = "";
            model_roda = "";
            voltage = new Parameters();
            pressure = new Parameters();
            speed = new Parameters();
            r_fonica = new Parameters();
            d_roda = new Parameters();
            lamps = new Parameters();
            valves = new Parameters();

            manufacturer = new Parameters();
            nChassis = new Parameters();
            cgLoaded = new Parameters();
            cgUnloaded = new Parameters();
            width = new Parameters();
            height = new Parameters();
            length = new Parameters();
            suspensionType = new Parameters();
            implementType = new Parameters();
            securityType = new Parameters();

            _parametersTS = new Parameters();
            _parametersYawAcl = new Parameters();
        }

        //Save and open methods

        public virtual bool Save()
        {
            // The base versions save and open nothing and report failure.
            return false;
        }

        public virtual bool SaveAs(string fileName)
        {
            return false;
        }

        public virtual bool Open(string filePath)
        {
            return false;
        }

        // Zerar variavel de teste

        public void ResetTest()
        {
            // Clears the per-test flags before a run. ParametersYawAcl, the vehicle-value entries
            // and TestResult keep their current values.
            voltage.Approved = false;
            pressure.Approved = false;
            speed.Approved = false;
            r_fonica.Approved = false;
            d_roda.Approved = false;
            valves.Approved = false;
            lamps.Approved = false;
            _parametersTS.Approved = false;
        }


        //Validar variável

        public Boolean testValues()
        {
            // Sets four flags to approved directly, without reading MinValueCheck or
            // MaxValueCheck, and always returns true.
            speed.Approved = true;
            r_fonica.Approved = true;
            d_roda.Approved = true;
            voltage.Approved = true;
            return true;
        }

    }
}
