/*
 * The pressure gauge of panelSensorsPress: the analog display with readings in bar, which come as
 * decimals and are shown rounded to the nearest whole unit of the scale.
 */
using System;

namespace EOL_Win
{
    public class ucPressDisplay : ucAnalogDisplay
    {
        public void AtualizaGauge(double valor_atual)
        {
            AtualizaGauge((int)Math.Round(valor_atual));
        }
    }
}
