/*
 * Shows two pressure gauges, ABS on the upper row and TS on the lower, each with a caption on its
 * left and an open/close toggle button on its right. The constructor fills the button, label and
 * gauge lists and sets the grid styles. mountLayout then places the controls by list index, so the
 * create methods must run before it. The toggle buttons only flip a flag and their caption; this
 * class makes no device call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using EOL_Win.Properties;

namespace EOL_Win
{
    class panelSensorsPress : panelsManager
    {
        /// <summary>
        /// Three columns (caption, gauge, button) over a 10-pixel spacer row and two equal rows.
        /// </summary>
        private TableLayoutPanel tlpRecursos;

        private List<Button> listBtns;
        private List<Label> listLbls;
        /// <summary>
        /// One gauge per txtLbl entry: index 0 ABS, index 1 TS.
        /// </summary>
        private List<ucPressDisplay> listTach;

        /// <summary>
        /// Index 0 is wired to Btn_ABS and index 1 to Btn_TS; Toggle_ABS and Toggle_TS overwrite
        /// these entries to track the shown caption.
        /// </summary>
        private string[] txtBtns = new string[2] { "Abrir ABS", "Abrir TS"};
        private string[] txtLbl = new string[2] { "ABS", "TS"};

        /// <summary>
        /// True while the ABS button shows "Fechar ABS"; clickTS does the same for TS. Both start
        /// false.
        /// </summary>
        private bool clickABS;
        private bool clickTS;
        public panelSensorsPress(Panel container) : base(container)
        {
            tlpRecursos = new TableLayoutPanel();
            listBtns = new List<Button>();
            listLbls = new List<Label>();
            listTach = new List<ucPressDisplay>();

            container.Controls.Add(tlpRecursos);
            createButtons();
            createLabels();
            createTach();
            configurePanel();

            mountLayout();
        }

        /// <summary>
        /// Row 0 is an absolute 10-pixel gap, and the remaining height is split evenly between the
        /// ABS and TS rows.
        /// </summary>
        private void configurePanel()
        {
            this.tlpRecursos.Dock = DockStyle.Fill;
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.0f));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70.0f));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20.0f));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 10.0f));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
        }

        /// <summary>
        /// Each list index maps to one row: index 0 goes to row 1 and index 1 to row 2.
        /// </summary>
        private void mountLayout()
        {
            tlpRecursos.Controls.Add(listLbls[0], 0, 1);
            tlpRecursos.Controls.Add(listLbls[1], 0, 2);

            tlpRecursos.Controls.Add(listTach[0], 1, 1);
            tlpRecursos.Controls.Add(listTach[1], 1, 2);

            tlpRecursos.Controls.Add(listBtns[0], 2, 1);
            tlpRecursos.Controls.Add(listBtns[1], 2, 2);
        }

        private void createButtons()
        {
            for (int i = 0; i < txtBtns.Length; i++)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].FlatStyle = FlatStyle.Popup;
                listBtns[i].BackColor = Color.FromArgb(180, 0, 100, 255);
                listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[i].Font = new Font("Arial", 10, FontStyle.Bold);
                listBtns[i].Size = new Size(150, 50);
                listBtns[i].Dock = DockStyle.Top;
                listBtns[i].Text = txtBtns[i];
                listBtns[i].Name = String.Format("btn{0}", i);

                // Only index 0 goes to the ABS handler; every other button would go to Btn_TS.
                if (i < 1)
                {
                    listBtns[i].Click += new EventHandler(Btn_ABS);
                }
                else
                {
                    listBtns[i].Click += new EventHandler(Btn_TS);
                }
            }
        }

        /// <summary>
        /// Loops over txtLbl so each gauge gets the matching caption ("ABS" or "TS") on its scale,
        /// with "bar" as the unit.
        /// </summary>
        private void createTach()
        {
            for (int i = 0; i < txtLbl.Length; i++)
            {
                listTach.Add(new ucPressDisplay());
                listTach[i].Enabled = true;
                listTach[i].Visible = true;
                listTach[i].Dock = DockStyle.Fill;
                listTach[i].GaugeConfig(10, 0, 8, 0, Color.Black, 5);
                listTach[i].ConfiguraEscalaGauge(3, 30, 0, 5, txtLbl[i], "bar", Color.Black, Color.Red);
                // Both gauges start at the fixed value 2.223, and no other line in this class
                // changes it.
                listTach[i].AtualizaGauge(2.223);
            }
        }

        /// <summary>
        /// Top-docked labels, so each caption sits at the top of its row beside the gauge.
        /// </summary>
        private void createLabels()
        {
            for (int i = 0; i < txtLbl.Length; i++)
            {
                listLbls.Add(new Label());
                listLbls[i].Enabled = true;
                listLbls[i].Visible = true;
                listLbls[i].Dock = DockStyle.Top;
                listLbls[i].Font = new Font("Arial", 12, FontStyle.Bold);
                listLbls[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listLbls[i].Text = this.txtLbl[i];
                listLbls[i].Name = String.Format("txtLbl{0}", i);
            }
        }

        /// <summary>
        /// Switches the ABS caption between "Fechar ABS" and "Abrir ABS" and keeps clickABS
        /// matching the caption.
        /// </summary>
        private void Toggle_ABS()
        {
            if (!clickABS)
            { 
                this.listBtns[0].Text = txtBtns[0] = "Fechar ABS";
                clickABS = true;
            }
            else
            {
                this.listBtns[0].Text = txtBtns[0] ="Abrir ABS";
                clickABS = false;
            }
        }

        /// <summary>
        /// Same toggle for the TS button and clickTS.
        /// </summary>
        private void Toggle_TS()
        {
            if (!clickTS)
            {
                this.listBtns[1].Text = txtBtns[1] = "Fechar TS";
                clickTS = true;
            }
            else
            {
                this.listBtns[1].Text = txtBtns[1] = "Abrir TS";
                clickTS = false;
            }
        }

        /// <summary>
        /// The cast result is not used; the toggle always targets listBtns[0], whichever button
        /// raised the event.
        /// </summary>
        private void Btn_ABS(object sender, EventArgs e)
        {
            Toggle_ABS();
        }

        private void Btn_TS(object sender, EventArgs e)
        {
            Toggle_TS();
        }
    }
}
