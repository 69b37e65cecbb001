/*
 * Shows a fixed-size form where the operator types a tire's width in mm, profile in % and rim in
 * inches, then registers that model. The constructor first builds the controls into lists and only
 * then places them in the grid, so the layout step depends on every create step having run. On a
 * click of the button, the three boxes are parsed into the calcTire instance and copied into the
 * shared tire from TireSingleton. When none of the values is zero, the tire computes a diameter,
 * and its latest diameter is written with the three inputs through ModeloPneuCSV.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace EOL_Win
{
    public class panelNewTireModel : Form
    {
        /// <summary>
        /// Single grid that holds every control; it fills the form and is added to Controls before
        /// any child is placed in it.
        /// </summary>
        private TableLayoutPanel tlpRecursos = new TableLayoutPanel();
        private List<Label> listLbls = new List<Label>();
        private List<TextBox> listWheels = new List<TextBox>();
        private List<Label> listLblsUn = new List<Label>();
        private List<Button> listBtn = new List<Button>();
        /// <summary>
        /// Holds the parsed inputs between setDiamValues and the getters in createWheelModel; the
        /// form keeps one instance, so each click overwrites the previous values.
        /// </summary>
        private calcTire calcDiam = new calcTire();
        PictureBox pb = new PictureBox();

        private IContainer components = null;

        /// <summary>
        /// txtLbls, wheelValues and txtLblUni are index-aligned (0 width, 1 profile, 2 rim);
        /// wheelValues.Length decides how many text boxes createTextBox makes.
        /// </summary>
        string[] txtLbls = { "Largura", "Perfil", "Aro" };
        double[] wheelValues = new double[3];
        string[] txtLblUni = { "mm", "%", "pol" };

        string txtButton = "Criar Modelo";

        ModeloPneuCSV mpcsv = new ModeloPneuCSV();
        /// <summary>
        /// Shared tire object; the values inserted into it here can be seen by any other code that
        /// reads TireSingleton.Instance.
        /// </summary>
        TireSingleton tireSingleton = TireSingleton.Instance;

        public panelNewTireModel()
        {
            InitializeComponent();
            // The grid must be on the form before mountLayout fills it, and all four create
            // methods must run before mountLayout, which indexes their lists directly.
            this.Controls.Add(this.tlpRecursos);
            configPanel();
            createLabels();
            createTextBox();
            createPicBox();
            createButtons();
            mountLayout();

        }

        private void configPanel()
        {
            // Six rows at 5/20/20/20/20/15 percent: row 0 is a top gap, rows 1 to 3 hold the three
            // inputs, row 4 the picture and row 5 the button. Columns are label 15%, input 70% and
            // unit 15%.
            this.tlpRecursos.Dock = DockStyle.Fill;
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 5));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 15));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15));
        }

        private void createLabels()
        {
            for (int c = 0; c < txtLbls.Length; c++)
            {
                this.listLbls.Add(new Label());
                this.listLbls[c].Enabled = true;
                this.listLbls[c].Visible = true;
                this.listLbls[c].Dock = DockStyle.Fill;
                this.listLbls[c].Text = txtLbls[c];
                this.listLbls[c].ForeColor = Color.Black;
                this.listLbls[c].Font = new Font("Arial", 10, FontStyle.Bold);
                this.listLbls[c].TextAlign = ContentAlignment.TopCenter;
            }

            // Unit labels line up by index with txtLbls, so listLblsUn[c] sits to the right of
            // input c.
            for (int c = 0; c < txtLblUni.Length; c++)
            {
                this.listLblsUn.Add(new Label());
                this.listLblsUn[c].Enabled = true;
                this.listLblsUn[c].Visible = true;
                this.listLblsUn[c].Dock = DockStyle.Fill;
                this.listLblsUn[c].Text = txtLblUni[c];
                this.listLblsUn[c].ForeColor = Color.Black;
                this.listLblsUn[c].Font = new Font("Arial", 10, FontStyle.Bold);
                this.listLblsUn[c].TextAlign = ContentAlignment.TopCenter;
            }
        }

        private void createTextBox()
        {
            for (int c = 0; c < wheelValues.Length; c++)
            {
                this.listWheels.Add(new TextBox());
                this.listWheels[c].Enabled = true;
                this.listWheels[c].Visible = true;
                this.listWheels[c].Dock = DockStyle.Fill;
                this.listWheels[c].Text = "0";
                this.listWheels[c].Font = new Font("Arial", 10, FontStyle.Bold);
                this.listWheels[c].ForeColor = Color.Black;
                this.listWheels[c].BorderStyle = BorderStyle.Fixed3D;
                this.listWheels[c].TextAlign = HorizontalAlignment.Center;
                // All three boxes share one key filter, so only digits, the comma and backspace
                // reach their text.
                this.listWheels[c].KeyPress += new KeyPressEventHandler(NovoModeloPneu_KeyPress);         
            }
            
        }

        private void createButtons()
        {
            // The loop runs once, and listBtn holds only the create button, read as listBtn[0] in
            // mountLayout.
            for (int c = 0; c < 1; c++)
            {
                this.listBtn.Add(new Button());
                this.listBtn[c].Enabled = true;
                this.listBtn[c].Visible = true;
                this.listBtn[c].Dock = DockStyle.Fill;
                this.listBtn[c].Text = txtButton;
                this.listBtn[c].BackColor = Color.FromArgb(180,00,100,255) ;
                this.listBtn[c].ForeColor = Color.FromArgb(255,255,255,255);
                this.listBtn[c].Font = new Font("Arial", 10, FontStyle.Bold);
                this.listBtn[c].Cursor = Cursors.Hand;
                this.listBtn[c].FlatStyle = FlatStyle.Popup;
                this.listBtn[c].Click += new EventHandler(createWheelModel);
            }
        }

        private void createPicBox()
        {
            this.pb.Enabled = true;
            this.pb.Visible = true;
            this.pb.Dock = DockStyle.Fill;

            // A missing or unreadable embedded image only shows a message; the form still opens
            // with an empty picture box.
            try
            {
                this.pb.Image = Properties.Resources.Pneu;
            }
            catch (Exception)
            {
                MessageBox.Show("Imagem não encontrada");
            }
            this.pb.SizeMode= PictureBoxSizeMode.StretchImage;
        }

        private void mountLayout()
        {
            this.tlpRecursos.Controls.Add(this.listLbls[0], 0, 1);
            this.tlpRecursos.Controls.Add(this.listLbls[1], 0, 2);
            this.tlpRecursos.Controls.Add(this.listLbls[2], 0, 3);
            
            this.tlpRecursos.Controls.Add(this.listWheels[0], 1, 1);
            this.tlpRecursos.Controls.Add(this.listWheels[1], 1, 2);
            this.tlpRecursos.Controls.Add(this.listWheels[2], 1, 3);

            this.tlpRecursos.Controls.Add(this.listLblsUn[0], 2, 1);
            this.tlpRecursos.Controls.Add(this.listLblsUn[1], 2, 2);
            this.tlpRecursos.Controls.Add(this.listLblsUn[2], 2, 3);

            this.tlpRecursos.Controls.Add(this.pb,1,4);
            this.tlpRecursos.Controls.Add(this.listBtn[0],1,5);
        }


        /// <summary>
        /// Reads the inputs, pushes width, profile and rim into the shared tire, and saves only a
        /// complete model; the tireADD flag on the shared tire is set on every click.
        /// </summary>
        private void createWheelModel(object sender, EventArgs e)
        {
            //Pega os valores do Text Box para a os valores do pneu!
            setDiamValues();

            double w = calcDiam.getWidth();
            double p = calcDiam.getProfile();
            double r = calcDiam.getRim();

            tireSingleton.getTire().insertWidth(w);
            tireSingleton.getTire().insertProfile(p);
            tireSingleton.getTire().insertRim(r);


            //Calcula o diametro e grava o novo modelo
            if (w != 0 && p != 0 && r != 0)
            {
                int count = tireSingleton.getTire().diameter.Count;
                tireSingleton.getTire().insertDiam();

                // insertDiam adds to the diameter collection unless the model already exists, so
                // Last() takes the value just computed for these inputs, and a repeated model is
                // not written.
                int dim = tireSingleton.getTire().diameter.Last();

                if (tireSingleton.getTire().diameter.Count > count) mpcsv.WriteFullFile(w, p, r, dim);
            }
            tireSingleton.getTire().tireADD = true;
            
        }

        private void setDiamValues()
        {
            CultureInfo comma = new CultureInfo("pt-BR");
            // The switch maps each box index to its setter. TryParse reads ',' as the decimal
            // mark, the one KeyPress lets through, and leaves 0 when the text is empty or not a
            // number, so an emptied width box becomes 0 and blocks the save.
            for (int c = 0; c < listWheels.Count; c++)
            {
                switch (c)
                {
                    case 0:
                        double.TryParse(listWheels[0].Text, NumberStyles.Number, comma, out double w);
                        calcDiam.setWidth(w);
                        break;
                    case 1:
                        double.TryParse(listWheels[1].Text, NumberStyles.Number, comma, out double p);
                        calcDiam.setProfile(p);
                        break;
                    case 2:
                        double.TryParse(listWheels[2].Text, NumberStyles.Number, comma, out double r);
                        calcDiam.setRim(r);
                        break;
                    default:
                        break;
                }
            }
        }


        private void NovoModeloPneu_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A typed '.' is turned into ',' before the filter, so a point enters as a comma. Any
            // other non-digit except backspace (char 8) is discarded, and letters also pop a
            // warning.
            if (e.KeyChar == '.')
            {
                e.KeyChar = ',';
            }
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != ',' && e.KeyChar != '.' && e.KeyChar != 8)
            {
                e.Handled = true;
            }
            if (char.IsLetter(e.KeyChar))
            {
                MessageBox.Show("Digite apenas valores numéricos!!!", "Atenção!!!", MessageBoxButtons.OK);
            }
        }
        private void NovoModeloPneu_Load(object sender, EventArgs e)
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

        /// <summary>
        /// Fixes the form at 600x400 with maximize off, so the percent-based grid always lays out
        /// at the same size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(600, 400);
            this.TopLevel = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResizeRedraw = false;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(600, 400);
            this.MinimumSize = new Size(600, 400);
            this.Margin = new Padding(2, 2, 2, 2);
            this.Name = "NovoModeloPneu";
            this.Text = "Novo Modelo Pneu";
            this.Load += new EventHandler(this.NovoModeloPneu_Load);
            this.ResumeLayout(false);
        }
    }
}
