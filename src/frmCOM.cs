/*
 * Dialog that lets the user pick the serial port. The constructor builds a grid with a label, a
 * combo box and a button. It fills the combo with the port names found by a new SerialComunication
 * and preselects the port saved from the last run. Choosing an entry stores it both in the
 * settings and in ModelSingleton.nameCOM, which ABSRaltenor.connect reads. The button closes the
 * form only once a port is selected, and the choice is passed on only through those two places.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ABSK_ConfigWin;

namespace EOL_Win
{
    public class frmCOM : Form
    {
        private TableLayoutPanel tlpRecursos;
        private Label LblCOM;
        private ComboBox CbxCOM;
        private Button BtnCOM;
        private System.ComponentModel.IContainer components = null;
        private string txtLbl = "Porta COM";
        private string txtBtn = "Conectar";

        public frmCOM()
        {
            InitializeComponent();
            tlpRecursos = new TableLayoutPanel();
            LblCOM = new Label();
            CbxCOM = new ComboBox();
            BtnCOM = new Button();

            // The panel is added first; the helper calls below only set properties and place the
            // controls in it.
            this.Controls.Add(tlpRecursos);

            configPanel();
            createLabels();
            createComboBox();
            createButtons();
            mountLayout();

            SerialComunication serialCOM = new SerialComunication();
            CbxCOM.Items.Clear();

            // Each found port is listed. If it equals the saved port, setting Text selects that
            // item, which fires Cbx_SelectedIndexChanged and sets ModelSingleton.nameCOM without a
            // click.
            for (int i = 0; i < serialCOM.Portas.Length; i++)
            {
                CbxCOM.Items.Add(serialCOM.Portas[i]);

                if (serialCOM.Portas[i] == EOL_Win.Properties.Settings.Default.lastComPort)
                {
                    CbxCOM.Text = serialCOM.Portas[i];
                }
            }
        }

        private void configPanel()
        {
            tlpRecursos.Dock = DockStyle.Fill;

            // Five equal rows and three equal columns; mountLayout uses only row 1, leaving the
            // rows above and below as spacing.
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33f));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33f));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33f));
        }

        private void createLabels()
        {         
            LblCOM.Enabled = true;
            LblCOM.Visible = true;
            LblCOM.Dock = DockStyle.Fill;
            LblCOM.Text = txtLbl;
            LblCOM.ForeColor = Color.Black;
            LblCOM.Font = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Bold);
            LblCOM.TextAlign = ContentAlignment.TopCenter;
        }

        private void createComboBox()
        {
            CbxCOM.Enabled = true;
            CbxCOM.Visible = true;
            CbxCOM.Dock = DockStyle.Fill;
            // Placeholder text shown until a port is selected; it is not an item, so SelectedIndex
            // stays at -1.
            CbxCOM.Text = "0";
            CbxCOM.SelectedIndexChanged += new System.EventHandler(Cbx_SelectedIndexChanged);
            CbxCOM.Font = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Bold);
            CbxCOM.ForeColor = Color.Black;
        }

        private void createButtons()
        {
            BtnCOM.Enabled = true;
            BtnCOM.Visible = true;
            BtnCOM.Dock = DockStyle.Top;
            BtnCOM.Text = txtBtn;
            BtnCOM.BackColor = Color.FromArgb(180, 0, 100, 255);
            BtnCOM.ForeColor = Color.FromArgb(255, 255, 255, 255);
            BtnCOM.Font = new Font("Arial", 10f, FontStyle.Bold);
            BtnCOM.Cursor = Cursors.Hand;
            BtnCOM.FlatStyle = FlatStyle.Popup;

            BtnCOM.Click += new System.EventHandler(Btn_ConnectCOM);
            BtnCOM.Size = new Size(150,50);
        }

        private void mountLayout()
        {
            tlpRecursos.Controls.Add(LblCOM, 0, 1);
            tlpRecursos.Controls.Add((CbxCOM), 1, 1);
            tlpRecursos.Controls.Add(BtnCOM, 2, 1);
        }

        private void Cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chained assignment gives both the saved setting and ModelSingleton.nameCOM the
            // chosen text, and Save keeps it for the next start.
            EOL_Win.Properties.Settings.Default.lastComPort = ModelSingleton.nameCOM = CbxCOM.Text;
            EOL_Win.Properties.Settings.Default.Save();
        }

        private void Btn_ConnectCOM(object sender, EventArgs e)
        {
            // SelectedIndex stays -1 while no listed port is chosen, including when text was only
            // typed into the box.
            if (CbxCOM.SelectedIndex == -1)
            {
                MessageBox.Show("Selecione uma porta de comunicação");
                return;
            }

            this.Close();
        }

        private void frmCOM_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 172);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmCOM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Porta COM";
            this.Load += new System.EventHandler(this.frmCOM_Load);
            this.ResumeLayout(false);
        }
    }
}
