/*
 * EBS model that takes every setting and behavior from EBSRaltenor unchanged.
 */
namespace EOL_Win
{
    public class EBS1Model : EBSRaltenor
    {
        public EBS1Model()
        {
            
        }
    }
}
