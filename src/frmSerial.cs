/*
 * Builds a borderless serial port settings panel in code, with no designer state beyond the form
 * settings applied last. The constructor makes six combo box lists, one per setting, each holding
 * six boxes matched by index to nameCbx. In each list only the box whose index names that setting
 * stays visible and enabled, and only that box receives the options and a default. Port names come
 * from the Portas list of a SerialComunication created in the constructor. Labels, port boxes and
 * the two buttons are then placed in a table docked over the form, and either button closes it.
 */
using ABSK_ConfigWin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace EOL_Win
{
    public class frmSerial : Form
    {
        #region Vars
        private TableLayoutPanel tlpRecursos;
        private List<Button> listBtns;
        private List<Label> listlbl;
        /// <summary>
        /// Each of these six lists holds one box per nameCbx entry after construction; the shown
        /// box sits at the index of its setting, and the other five are hidden, disabled and never
        /// filled.
        /// </summary>
        private List<ComboBox> listCbxCOM;
        private List<ComboBox> listCbxBps;
        private List<ComboBox> listCbxBdd;
        private List<ComboBox> listCbxPar;
        private List<ComboBox> listCbxBdp;
        private List<ComboBox> listCbxCdf;
        /// <summary>
        /// Button captions, Ok then Cancelar; createButtons makes one button per entry, and
        /// mountLayout places indexes 0 and 1.
        /// </summary>
        private string[] txtBtns = { "Ok", "Cancelar" };

        /// <summary>
        /// One label caption per setting, in the same order as nameCbx.
        /// </summary>
        private string[] txtlbl =
            { "Porta COM", "Bits por segundo", "Bit de dados", "Paridade", "Bits de parada", "Controle de fluxo" };

        /// <summary>
        /// Baud rate choices for the shown rate box; createCbxBps also uses the first six entries
        /// as the text of its six boxes, so this array needs at least six entries.
        /// </summary>
        private string[] txtCbxBps =
        {
"75",
"110",
"134",
"150",
"300",
"600",
"1200",
"1800",
"2400",
"4800",
"7200",
"9600",
"14400",
"19200",
"38400",
"57600",
"115200",
"128000"
        };

        /// <summary>
        /// Padded with blank entries to six so that the creation loop, which reads index i for
        /// every nameCbx entry, stays in range; the blanks are skipped when the shown box is
        /// filled.
        /// </summary>
        private string[] txtCbxBdd = { "4", "5", "6", "7", "8", " " };
        private string[] txtCbxPar = { "Even", "Odd", "Nenhum", "Mark", "Space", " " };
        private string[] txtCbxBdp = { "1", "1.5", "2", " ", " ", " " };
        /// <summary>
        /// Also padded to six; createCbxCdf reads it only to fill the shown box, skipping the
        /// blanks.
        /// </summary>
        private string[] txtCbxCdf = { "Xon / Xoff", "Hardware", "Nenhum", " ", " ", " " };

        /// <summary>
        /// Matched by exact string in every createCbx method: a box at index i stays shown only
        /// when nameCbx[i] equals that method's setting, so the port box is index 0, rate 1, data
        /// bits 2, parity 3, stop bits 4 and flow control 5. Changing one of these strings hides
        /// that setting's box.
        /// </summary>
        private string[] nameCbx =
            { "Porta COM", "Bits por segundo", "Bit de dados", "Paridade", "Bits de parada", "Controle de fluxo" };

        /// <summary>
        /// Created in the constructor before createCbxCOM, which reads its Portas list for the port
        /// names.
        /// </summary>
        private SerialComunication Porta_COM;

        private SerialPort serialPort1;
        private Calculadora_CRC crc16;

        private IContainer components;
        #endregion


        /// <summary>
        /// The order of calls is needed: the lists and Porta_COM must exist before the create
        /// methods add to or read them, and mountLayout must run after those methods because it
        /// indexes the buttons, labels and port boxes. InitializeComponent runs last and sets the
        /// client size, border and start position.
        /// </summary>
        public frmSerial()
        {
            tlpRecursos = new TableLayoutPanel();
            Controls.Add(tlpRecursos);
            listBtns = new List<Button>();
            listlbl = new List<Label>();
            listCbxCOM = new List<ComboBox>();
            listCbxBps = new List<ComboBox>();
            listCbxBdd = new List<ComboBox>();
            listCbxPar = new List<ComboBox>();
            listCbxBdp = new List<ComboBox>();
            listCbxCdf = new List<ComboBox>();
            Porta_COM = new SerialComunication();


            createButtons();
            configurePanel();
            createLbl();
            createCbxCOM();
            createCbxBps();
            createCbxBdd();
            createCbxPar();
            createCbxBdp();
            createCbxCdf();
            mountLayout();
            InitializeComponent();
        }

        #region Configure design functions

        private void configurePanel()
        {
            // Docked to fill, so the table takes the whole 350 by 500 client area set in
            // InitializeComponent.
            tlpRecursos.Dock = DockStyle.Fill;
            // Two equal columns: labels and the Ok button go in column 0, boxes and Cancelar in
            // column 1.
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            // Nine fixed rows, all 50 pixels except the eighth at 70, giving 470 pixels, which
            // fits the 500 pixel client height; the buttons use the ninth row, index 8.
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
        }

        private void mountLayout()
        {
            for (var i = 0; i < txtlbl.Length; i++) tlpRecursos.Controls.Add(listlbl[i], 0, i + 1);
            try
            {
                // Each setting's shown box sits beside its label.
                var shown = new[] { listCbxCOM[0], listCbxBps[1], listCbxBdd[2], listCbxPar[3], listCbxBdp[4], listCbxCdf[5] };
                for (var i = 0; i < nameCbx.Length; i++) tlpRecursos.Controls.Add(shown[i], 1, i + 1);
            }
            catch
            {
            }
            // Ok goes in the left cell and Cancelar in the right cell of the last row, index 8.
            tlpRecursos.Controls.Add(listBtns[0], 0, 8);
            tlpRecursos.Controls.Add(listBtns[1], 1, 8);
        }
        #endregion

        #region Create Design info (buttons, labels)

        private void createButtons()
        {
            for (var i = 0; i < txtBtns.Length; i++)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].FlatStyle = FlatStyle.System;
                // Opaque white background and opaque black text; the first FromArgb argument is
                // alpha.
                listBtns[i].BackColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listBtns[i].Font = new Font("Arial", 8, FontStyle.Bold);
                listBtns[i].Size = new Size(150, 50);
                listBtns[i].Dock = DockStyle.Top;
                listBtns[i].Text = txtBtns[i];
                listBtns[i].Name = "btn[i]";
                listBtns[i].Click += new EventHandler(Botao_Click);
            }
        }

        /// <summary>
        /// Each label takes its text from txtlbl at the same index, one per setting.
        /// </summary>
        private void createLbl()
        {
            for (var i = 0; i < txtlbl.Length; i++)
            {
                listlbl.Add(new Label());
                listlbl[i].Enabled = true;
                listlbl[i].Visible = true;
                listlbl[i].Dock = DockStyle.Top;
                listlbl[i].Font = new Font("Arial", 9f, FontStyle.Bold);
                listlbl[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listlbl[i].Text = txtlbl[i];
                listlbl[i].Name = "Lbl[i]";
            }
        }

        /// <summary>
        /// The first entry of Portas becomes the text of all six port boxes, so building them needs
        /// at least one port name.
        /// </summary>
        private void createCbxCOM()
        {
            try
            {
                for (var i = 0; i < nameCbx.Length; i++)
                {
                    listCbxCOM.Add(new ComboBox());
                    listCbxCOM[i].Enabled = true;
                    listCbxCOM[i].Visible = true;
                    listCbxCOM[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                    listCbxCOM[i].Font = new Font("Arial", 9f, FontStyle.Bold);
                    listCbxCOM[i].Dock = DockStyle.Top;
                    listCbxCOM[i].Text = Porta_COM.Portas[0];
                    listCbxCOM[i].Name = "COM[i]";
                    listCbxCOM[i].SelectedIndexChanged += new EventHandler(CBX_COM_SelectedIndexChanged);
                    if (nameCbx[i] != "Porta COM")
                    {
                        listCbxCOM[i].Enabled = false;
                        listCbxCOM[i].Visible = false;
                    }
                }
            }
            catch
            {
                // Any exception while building the boxes, including one from reading the first
                // port name, ends here: the user is told no COM port was found, and the form
                // closes as soon as it is shown.
                MessageBox.Show("Não foi encontrado nenhuma porta COM no dispositivo");
                Load += (s, e) => Close();
            }

            // Only the box at index 0, the one matching Porta COM, receives the port names as
            // choices.
            foreach (var item in Porta_COM.Portas) listCbxCOM[0].Items.Add(item);
        }

        private void createCbxBps()
        {
            for (var i = 0; i < nameCbx.Length; i++)
            {
                listCbxBps.Add(new ComboBox());
                listCbxBps[i].Enabled = true;
                listCbxBps[i].Visible = true;
                listCbxBps[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listCbxBps[i].Font = new Font("Arial", 9f, FontStyle.Bold);
                listCbxBps[i].Dock = DockStyle.Top;
                // Each box takes its text from the rate at the same index; only box 1 is shown.
                listCbxBps[i].Text = txtCbxBps[i];
                listCbxBps[i].Name = "Bps[i]";
                listCbxBps[i].SelectedIndexChanged += new EventHandler(CBX_BPS_SelectedIndexChanged);
                if (nameCbx[i] != "Bits por segundo")
                {
                    listCbxBps[i].Enabled = false;
                    listCbxBps[i].Visible = false;
                }
            }

            // Box 1 matches Bits por segundo in nameCbx, so it alone is filled with every rate.
            foreach (var item in txtCbxBps) listCbxBps[1].Items.Add(item);
            // The assignment runs right to left: box 0's text becomes 115200, and that string is
            // then made the selected item of box 1. Since 115200 is in box 1's items, the box
            // opens with it selected. The handler is already attached, so this selection raises
            // SelectedIndexChanged once.
            listCbxBps[1].SelectedItem = listCbxBps[0].Text = "115200";
        }

        private void createCbxBdd()
        {
            for (var i = 0; i < nameCbx.Length; i++)
            {
                listCbxBdd.Add(new ComboBox());
                listCbxBdd[i].Enabled = true;
                listCbxBdd[i].Visible = true;
                listCbxBdd[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listCbxBdd[i].Font = new Font("Arial", 9f, FontStyle.Bold);
                listCbxBdd[i].Dock = DockStyle.Top;
                listCbxBdd[i].Text = txtCbxBdd[i];
                listCbxBdd[i].Name = "Bdd[i]";
                listCbxBdd[i].SelectedIndexChanged += new EventHandler(CBX_BDD_SelectedIndexChanged);
                if (nameCbx[i] != "Bit de dados")
                {
                    listCbxBdd[i].Enabled = false;
                    listCbxBdd[i].Visible = false;
                }
            }

            foreach (var item in txtCbxBdd)
            {
                // Blank padding entries are skipped, so box 2 lists 4 to 8.
                if (item == " ") continue;
                listCbxBdd[2].Items.Add(item);
            }

            // The first real entry becomes the default, here 4 data bits.
            listCbxBdd[2].SelectedItem = listCbxBdd[2].Items[0];
        }

        private void createCbxPar()
        {
            for (var i = 0; i < nameCbx.Length; i++)
            {
                listCbxPar.Add(new ComboBox());
                listCbxPar[i].Enabled = true;
                listCbxPar[i].Visible = true;
                listCbxPar[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listCbxPar[i].Font = new Font("Arial", 9f, FontStyle.Bold);
                listCbxPar[i].Dock = DockStyle.Top;
                listCbxPar[i].Text = txtCbxPar[i];
                listCbxPar[i].Name = "Par[i]";
                listCbxPar[i].SelectedIndexChanged += new EventHandler(CBX_PAR_SelectedIndexChanged);
                if (nameCbx[i] != "Paridade")
                {
                    listCbxPar[i].Enabled = false;
                    listCbxPar[i].Visible = false;
                }
            }

            foreach (var item in txtCbxPar)
            {
                if (item == " ") continue;
                listCbxPar[3].Items.Add(item);
            }

            // Box 3 lists Even, Odd, Nenhum, Mark and Space, and Even is selected by default.
            listCbxPar[3].SelectedItem = listCbxPar[3].Items[0];
        }

        private void createCbxBdp()
        {
            for (var i = 0; i < nameCbx.Length; i++)
            {
                listCbxBdp.Add(new ComboBox());
                listCbxBdp[i].Enabled = true;
                listCbxBdp[i].Visible = true;
                listCbxBdp[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listCbxBdp[i].Font = new Font("Arial", 9f, FontStyle.Bold);
                listCbxBdp[i].Dock = DockStyle.Top;
                listCbxBdp[i].Text = txtCbxBdp[i];
                listCbxBdp[i].Name = "Bdp[i]";
                listCbxBdp[i].SelectedIndexChanged += new EventHandler(CBX_BDP_SelectedIndexChanged);
                if (nameCbx[i] != "Bits de parada")
                {
                    listCbxBdp[i].Enabled = false;
                    listCbxBdp[i].Visible = false;
                }
            }

            foreach (var item in txtCbxBdp)
            {
                if (item == " ") continue;
                listCbxBdp[4].Items.Add(item);
            }

            // Box 4 lists 1, 1.5 and 2 stop bits, with 1 selected by default.
            listCbxBdp[4].SelectedItem = listCbxBdp[4].Items[0];
        }

        private void createCbxCdf()
        {
            for (var i = 0; i < nameCbx.Length; i++)
            {
                listCbxCdf.Add(new ComboBox());
                listCbxCdf[i].Enabled = true;
                listCbxCdf[i].Visible = true;
                listCbxCdf[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listCbxCdf[i].Font = new Font("Arial", 9f, FontStyle.Bold);
                listCbxCdf[i].Dock = DockStyle.Top;
                // Unlike the other lists, these boxes get no starting text from txtCbxCdf.
                listCbxCdf[i].Name = "Cdf[i]";
                listCbxCdf[i].SelectedIndexChanged += new EventHandler(CBX_CDF_SelectedIndexChanged);
                if (nameCbx[i] != "Controle de fluxo")
                {
                    listCbxCdf[i].Enabled = false;
                    listCbxCdf[i].Visible = false;
                }
            }

            foreach (var item in txtCbxCdf)
            {
                if (item == " ") continue;
                listCbxCdf[5].Items.Add(item);
            }

            // Box 5 lists Xon / Xoff, Hardware and Nenhum, with Xon / Xoff selected by default.
            listCbxCdf[5].SelectedItem = listCbxCdf[5].Items[0];
        }
        #endregion

        #region Form Events (Button, Mouse, Key...)

        /// <summary>
        /// Shared by Ok and Cancelar, so either button closes the form the same way.
        /// </summary>
        private void Botao_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CBX_COM_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void CBX_BPS_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void CBX_BDD_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void CBX_PAR_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void CBX_BDP_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void CBX_CDF_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Disposes components only when it was set; controls in the form's Controls, including the
        /// table and what it holds, are disposed by the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applied after all controls are built: layout is suspended while font scaling, a 350 by
        /// 500 client area, no border or maximize box, and centring on the parent are set.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(350, 500);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            Name = "frmSerial";
            StartPosition = FormStartPosition.CenterParent;
            Text = "frmSerial";
            ResumeLayout(false);
        }
    }
}
