/*
 * Shows ABS fault counts in two read-only tables inside a container panel that is also passed to
 * the base class. One table has a row for each wheel speed sensor and a column for each of four
 * fault types; the other has a single row of valve, EEPROM and power fault counts. All data comes
 * from the model held by ModelSingleton. The constructor builds and lays out the controls,
 * connects if the model is not yet communicating, and fills the tables only when communication is
 * up. Ler Erros repeats that read and Limpar Erros asks the model to clear its faults.
 */
using GalroLor.KLine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EOL_Win
{
    class panelDiagABS : panelsManager
    {

        private TableLayoutPanel tlpRecursos = new TableLayoutPanel();
        private TableLayoutPanel tlpButtons = new TableLayoutPanel();

        private List<Button> listBtns = new List<Button>();
        private List<Label> listLbls = new List<Label>();
        private List<DataGridView> listDGV = new List<DataGridView>();
        private List<PictureBox> pictureBoxes = new List<PictureBox>();

        private ASCIISerialMessageSenderReceiver serialPortHandler;

        //Opções para adicionar os buttons dinamicamente.
        private String[] txtBtns = { "Ler Erros", "Limpar Erros" };
        /// <summary>
        /// Titles for listLbls[0] and listLbls[1], placed above the sensor table and the device
        /// table.
        /// </summary>
        private String[] txtTitulos = { "Erros de Sensor", "Erros de Dispositivo" };

        /// <summary>
        /// Sensor-table headers in the order checkErros fills cells 0 to 3: open circuit, short
        /// circuit, missing teeth, clearance.
        /// </summary>
        private String[] txtErrorWheel = { "Circuito Aberto", "Circuito Fechado", "Dente Faltando", "Espaçamento" };
        /// <summary>
        /// Device-table headers in the order checkErros fills them: valve, EEPROM, power.
        /// </summary>
        private String[] txtLblsvar = { "Valvula", "EEPROM", "Energia" };

        private ModelSingleton modelSingleton = ModelSingleton.Instance;

        public panelDiagABS(Panel container) : base(container)
        {
            // The grid goes straight into the container passed in, so the panel's controls show
            // inside that container.
            container.Controls.Add(this.tlpRecursos);

            // The create methods run before mountLayout because it indexes each list, and
            // createDGVs must also come before checkErros, which writes into rows it expects to
            // exist.
            createBtn();
            createLabel();
            createDGVs();
            createPictureBoxes();


            this.configurePanel();
            this.mountLayout();

            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().connect();
            }

            // Status is checked again after connect, so if the connection does not come up the
            // tables keep empty cells instead of being read.
            if (modelSingleton.getModel().GetStatusCommunication())
            {
                checkErros();
            }


            tlpRecursos.Padding = new Padding(100, 20, 100, 10);
        }

        /**Lê os erros do módulo e passa os dados para as tabelas**/
        private void checkErros()
        {
            // StaticDetection runs before the fault data is fetched, so both the constructor and
            // Ler Erros go through it on every read.
            modelSingleton.getModel().StaticDetection();
            WheelStatus[] wheel = modelSingleton.getModel().getFaultWheels();

            // A null array leaves every cell unchanged, the device table included.
            if (wheel != null)
            {
                //aqui eu coloquei o tamanho da matriz de nome dos sensores
                for (int c = 0; c < modelSingleton.getModel().SpeedSensorName.Length; c++)
                {
                    this.listDGV[0].Rows[c].Cells[0].Value = wheel[c].OpenCircuitQuantaty;
                    this.listDGV[0].Rows[c].Cells[1].Value = wheel[c].ShortCircuitQuantaty;
                    this.listDGV[0].Rows[c].Cells[2].Value = wheel[c].MissingTeethQuantity;
                    this.listDGV[0].Rows[c].Cells[3].Value = wheel[c].SensorClearenceQuantity;
                }

                this.listDGV[1].Rows[0].Cells[0].Value = modelSingleton.getModel().getValveFaults();
                this.listDGV[1].Rows[0].Cells[1].Value = modelSingleton.getModel().getEEpromFaults();
                this.listDGV[1].Rows[0].Cells[2].Value = modelSingleton.getModel().getPowerFaults();
            }

        }

        private void configurePanel()
        {
            // Rows in use: 1 sensor title, 2 sensor table, 4 device title, 5 device table, 6
            // button strip, 7 picture. Rows 0 and 3 are 30 px and 10 px spacers, and the two 50 px
            // columns frame the centered 100% column.
            this.tlpRecursos.Dock = DockStyle.Fill;
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 30));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 10));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tlpRecursos.Dock = DockStyle.Fill;

            // Button strip: two 150 px button columns between two 50% columns that hold picture
            // boxes, which keeps the buttons centered at any width.
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tlpButtons.Dock = DockStyle.Fill;
        }

        private void mountLayout()
        {
            this.tlpRecursos.Controls.Add(this.listLbls[0], 1, 1);//titulo
            this.tlpRecursos.Controls.Add(this.listDGV[0], 1, 2);//dgv1
            this.tlpRecursos.Controls.Add(this.listLbls[1], 1, 4);//titulo
            this.tlpRecursos.Controls.Add(this.listDGV[1], 1, 5);//dgv2
            this.tlpRecursos.Controls.Add(this.tlpButtons, 1, 6);//button
            this.tlpRecursos.Controls.Add(this.pictureBoxes[0], 1, 7);//picbox

            this.tlpButtons.Controls.Add(this.listBtns[0], 1, 0);
            this.tlpButtons.Controls.Add(this.listBtns[1], 2, 0);

            this.tlpButtons.Controls.Add(this.pictureBoxes[1], 0, 0);
            this.tlpButtons.Controls.Add(this.pictureBoxes[2], 3, 0);
        }

        private void createPictureBoxes()
        {
            // Four boxes named PBX0 to PBX3; mountLayout puts index 0 below the strip and indexes
            // 1 and 2 on either side of the buttons.
            for (int c = 0; c < 4; c++)
            {
                this.pictureBoxes.Add(new PictureBox());
                this.pictureBoxes[c].Dock = DockStyle.Fill;
                this.pictureBoxes[c].BackColor = Color.Transparent; ;
                this.pictureBoxes[c].BorderStyle = BorderStyle.None;
                this.pictureBoxes[c].Name = $"PBX{c}";
            }
        }

        private void createDGVs()
        {
            // Clearing first makes a repeat call rebuild both tables instead of adding to them.
            this.listDGV.Clear();
            for (int c = 0; c < 2; c++)//QUANTIDADE DE TABELAS
            {
                this.listDGV.Add(new DataGridView());
                this.listDGV[c].Enabled = true;
                this.listDGV[c].Visible = true;
                this.listDGV[c].Dock = DockStyle.Top;
                this.listDGV[c].Name = $"dgv{c}";
                // The background copies the panel's BackColor at creation time, so a later change
                // of color does not reach the tables.
                this.listDGV[c].BackgroundColor = this.BackColor;
                this.listDGV[c].Font = new Font("Arial", 16, FontStyle.Bold);
                this.listDGV[c].ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 14, FontStyle.Bold);

                if (c == 0)
                {
                    for (int e = 0; e < txtErrorWheel.Length; e++)
                    {
                        this.listDGV[c].Columns.Add(txtErrorWheel[e], txtErrorWheel[e]);
                        this.listDGV[c].Size = new Size(400, 300);
                    }

                    // One row per speed sensor name, with the name shown in the row header and a
                    // fixed height of 50.
                    for (int f = 0; f < modelSingleton.getModel().SpeedSensorName.Length; f++)
                    {
                        this.listDGV[c].Rows.Add();
                        this.listDGV[c].Rows[f].HeaderCell.Value = modelSingleton.getModel().SpeedSensorName[f];
                        this.listDGV[c].Rows[f].Height = 50;
                    }
                }
                else if (c == 1)
                {
                    for (int d = 0; d < txtLblsvar.Length; d++)
                    {
                        this.listDGV[c].Columns.Add(txtLblsvar[d], txtLblsvar[d]);
                    }
                    // The device table has exactly one row, which is why checkErros writes only to
                    // Rows[0].
                    this.listDGV[c].Rows.Add();
                    this.listDGV[c].Rows[0].HeaderCell.Value = "Quantidade de Erros";
                    this.listDGV[c].Rows[0].Height = 50;
                }


                this.listDGV[c].RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                this.listDGV[c].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                // Fill makes the columns share the width equally, and NotSortable keeps row order
                // tied to sensor index, which checkErros relies on.
                foreach (DataGridViewColumn column in this.listDGV[c].Columns)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                this.listDGV[c].AllowUserToResizeColumns = false;
                this.listDGV[c].AllowUserToResizeRows = false;
                this.listDGV[c].AllowUserToAddRows = false;
                this.listDGV[c].AllowUserToDeleteRows = false;
                this.listDGV[c].AllowUserToAddRows = false;
                this.listDGV[c].AllowUserToDeleteRows = false;
                this.listDGV[c].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.listDGV[c].MultiSelect = false;
            }
        }

        private void createLabel()
        {
            for (int c = 0; c < txtTitulos.Length; c++)
            {
                this.listLbls.Add(new Label());
                this.listLbls[c].Enabled = true;
                this.listLbls[c].Visible = true;
                this.listLbls[c].Dock = DockStyle.Fill;
                this.listLbls[c].Font = new Font("Arial", 20, FontStyle.Bold);
                this.listLbls[c].ForeColor = Color.FromArgb(255, 0, 0, 0);
                this.listLbls[c].Text = txtTitulos[c];
                this.listLbls[c].Name = $"lblsvar{c}";
                this.listLbls[c].AutoSize = true;
            }
        }

        private void createBtn()
        {
            for (int c = 0; c < txtBtns.Length; c++)
            {
                this.listBtns.Add(new Button());
                this.listBtns[c].Enabled = true;
                this.listBtns[c].Visible = true;
                this.listBtns[c].FlatStyle = FlatStyle.Popup;
                this.listBtns[c].Dock = DockStyle.Fill;
                this.listBtns[c].AutoSize = true;
                this.listBtns[c].Font = new Font("Arial", 18, FontStyle.Bold);
                this.listBtns[c].BackColor = Color.FromArgb(180, 0, 100, 255);
                this.listBtns[c].ForeColor = Color.FromArgb(255, 255, 255, 255);
                this.listBtns[c].Size = new Size(250, 100);
                this.listBtns[c].Text = txtBtns[c];
                this.listBtns[c].TextAlign = ContentAlignment.MiddleCenter;
                this.listBtns[c].Name = $"btn{c}";
                // Both buttons share one handler, which tells them apart by the Name set just
                // above.
                this.listBtns[c].Click += new EventHandler(Botao_Click);
            }
        }


        /// <summary>
        /// btn0 (Ler Erros) re-reads the counts, and any other sender clears faults in the model.
        /// Clearing does not re-read, so the tables keep their last counts until Ler Erros is
        /// pressed.
        /// </summary>
        private void Botao_Click(object sender, EventArgs e)
        {
            if ((sender as Button).Name == this.listBtns[0].Name)
            {
                checkErros();
            }
            else
            {
                //faça a limpeza
                modelSingleton.getModel().clearFaults();
            }
        }
    }
}
