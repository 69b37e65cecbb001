/*
 * Shows one screen at a time in a shared container panel. Each show method empties the panel,
 * disposing the old screen's controls, builds the requested screen, whose constructor fills the
 * panel with its own controls, and makes the panel visible. The screen object is held only in a
 * local variable, so the controls in the panel carry the screen from then on.
 */
using System;
using System.Windows.Forms;

namespace EOL_Win
{
    public class panelsManager : Form
    {

        protected Panel painel;

        /// <summary>
        /// Every screen passes the same panel through here, so it is docked to fill its parent
        /// again on each switch.
        /// </summary>
        public panelsManager(Panel container)
        {
            this.painel = container;
            painel.Dock = DockStyle.Fill;
        }

        public void clearAndDisposeControls()
        {
            Control[] old = new Control[painel.Controls.Count];
            painel.Controls.CopyTo(old, 0);
            this.painel.Controls.Clear();

            foreach (Control c in old)
            {
                IDisposable d = c as IDisposable;

                if (d != null)
                {
                    d.Dispose();
                }
            }
        }
        public void showDispositivosModelos()
        {
            clearAndDisposeControls();
            panelDispModels devices = new panelDispModels(this.painel);
            painel.Visible = true;

        }

        /// <summary>
        /// Clearing the panel when leaving this screen does not touch the speed screen's static
        /// timer; only panelSensorsSpeed.stopTimer disables it.
        /// </summary>
        public void showSensorsSpeed()
        {
            clearAndDisposeControls();
            panelSensorsSpeed sensors = new panelSensorsSpeed(this.painel);
            painel.Visible = true;
        }

        public void disposePanel()
        {
            
        }

        public void showParametersABS()
        {
            clearAndDisposeControls();
            panelDispABS panelABS = new panelDispABS(painel);
            painel.Visible = true;

        }

        public void showParametersTS()
        {
            clearAndDisposeControls();
            panelDispTS panelTS = new panelDispTS(painel);
            painel.Visible = true;

        }

        public void showParametersTSABS()
        {
            clearAndDisposeControls();
            panelDispTSABS panel = new panelDispTSABS(painel);
            painel.Visible = true;

        }

        public void showDiagnosticABS()
        {
            clearAndDisposeControls();
            panelDiagABS panelAutoDiag = new panelDiagABS(painel);
            painel.Visible = true;
        }

        public void showDiagnosticTS()
        {
            clearAndDisposeControls();
            panelDiagTS panelAutoDiag = new panelDiagTS(painel);
            painel.Visible = true;
        }

        public void showSensorsPress()
        {
            clearAndDisposeControls();
            panelSensorsPress panelAbsSensorsPres = new panelSensorsPress(painel);
            painel.Visible = true;
        }

        public void showActuator()
        {
            clearAndDisposeControls();
            panelSensorsAct panelAbsSensorsAct = new panelSensorsAct(painel);
            painel.Visible = true;
        }
        public void showReceita()
        {
            clearAndDisposeControls();
            panelsReceita panelABSReceita= new panelsReceita(painel);
            painel.Visible = true;
        }
        public void showAutoTest()
        {
            clearAndDisposeControls();
            panelsAutoTest panelABSAutoTest= new panelsAutoTest(painel);
            painel.Visible = true;
        }
        public void showSystemEixos()
        {
            clearAndDisposeControls();
            panelSystemEixos panelABSSystemEixos = new panelSystemEixos(painel);
            painel.Visible = true;
        }

        public void showLogs()
        {
            clearAndDisposeControls();
            panelLog panelABSLogs = new panelLog(painel);           
            painel.Visible = true;
        }
    }
}
