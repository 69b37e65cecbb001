/*
 * One sensor or actuator of a unit, the element type of WelteraTsStaticDetection's sensor and
 * actuator lists, which no reply fills yet.
 */
namespace GalroLor.KLine
{
    public class SensorsActuators
    {
    }
}
