/*
 * EBS device settings: the same teeth defaults, empty sensor lists and lamp as the ABS models,
 * both the Modelos and EBS device flags, three valves, and no tests added.
 */
namespace EOL_Win
{
    public class EBSRaltenor : DispModels
    {
        public EBSRaltenor()
        {
            //HasTeethConfig, DefaultTeethQntd, TeethValues
            this.HaveTeethConfig = false;
            this.TeethDefaultQntd = 100;
            this.TeethPossibleQntd = new uint[] { 80, 100 };
            //values -> NameValue(string name, string value)
            this.AccSensorName = new string[] { };
            this.GyroSensorName = new string[] { };
            this.PressSensorName = new string[] { };

            this.HaveLamp = true;
            this.NONEDevice = DeviceType.Modelos;

            this.EBSDevice = DeviceType.EBS;
            this.ValveNamesValues = new[] {new NameValue("Valvula Esq","1"),
                                           new NameValue("Válvula Dir","2"),
                                           new NameValue("Válvula Extra","3")};
        }

        /// <summary>
        /// Always an empty array, so EBS models report no wheel speeds.
        /// </summary>
        public override float[] getSpeedValues()
        {
            return new float[] {};
        }
    }
}
