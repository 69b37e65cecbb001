/*
 * Builds a diagnostics panel with two read-only grids of fault counts, plus a small Menus holder
 * that pairs a name with its submenu strings. The first grid has one row per speed sensor name
 * from the model and four counter columns; the second has one row for valve, EEPROM and power
 * fault counts. The constructor creates every control, sets the table styles and places the
 * controls by position, so creation must come before placement. It then connects to the device if
 * needed and reads faults once. The read button reruns that read, and the clear button asks the
 * model to clear its fault counts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace EOL_Win
{
    /// <summary>
    /// Stores the two constructor arguments by reference as given; neither is checked for null and
    /// the list is not copied, so later changes to the caller's list show through Submenus.
    /// </summary>
    public class Menus
    {
        public string Nome { get; set; }
        public List<string> Submenus { get; set; }
        public Menus(string nome, List<string> submenus)
        {
            Nome = nome;
            Submenus = submenus;
        }
    }
    /// <summary>
    /// Diagnostics screen whose controls live in one TableLayoutPanel added to the container passed
    /// to the base class; all device access goes through the shared model from ModelSingleton.
    /// </summary>
    class panelDiagTS : panelsManager
    {
        TableLayoutPanel tlpRecursos, tlpButtons;
        List<Button> listBtns;
        List<Label> listLbls;
        List<DataGridView> listDGV;
        List<PictureBox> pictureBoxes;

        /// <summary>
        /// Index 0 becomes the read button and index 1 the clear button; Botao_Click tells them
        /// apart by the Name built from this index.
        /// </summary>
        string[] txtBtns = { "Ler Erros", "Limpar Erros" };
        string[] txtTitulos = { "Erros de Sensor", "Erros de Dispositivo" };
        /// <summary>
        /// Column order matches the cells checkErros writes: open circuit, short circuit, missing
        /// teeth and sensor clearance counts in cells 0 to 3.
        /// </summary>
        string[] txtErrorWheel = { "Circuito Aberto", "Circuito Fechado", "Dente Faltando", "Espaçamento" };
        /// <summary>
        /// Column order matches checkErros, which writes valve, EEPROM and power fault counts into
        /// cells 0, 1 and 2.
        /// </summary>
        string[] txtLblsvar = { "Valvula", "EEPROM", "Energia" };

        ASCIISerialMessageSenderReceiver serialPortHandler;

        private readonly ModelSingleton modelSingleton = ModelSingleton.Instance;
        public panelDiagTS(Panel container) : base(container)
        {
            //Colocando na container o tableLayout
            tlpRecursos = new TableLayoutPanel();
            tlpButtons = new TableLayoutPanel();

            listBtns = new List<Button>();
            listLbls = new List<Label>();
            listDGV = new List<DataGridView>();
            pictureBoxes = new List<PictureBox>();

            container.Controls.Add(tlpRecursos);

            //Criação das variáveis
            createBtn();
            createLabel();
            createDGVs();
            createPictureBoxes();

            //Propriedades
            configurePanel();

            // mountLayout reaches listLbls, listDGV, listBtns and pictureBoxes by index, so every
            // create method above must already have run or it throws.
            mountLayout();

            //Conectar dispositivo
            if (!modelSingleton.getModel().GetStatusCommunication())
                modelSingleton.getModel().connect();
            // Faults are read only when a connection exists after the attempt above; otherwise the
            // grids keep empty cells until the read button is pressed.
            if (modelSingleton.getModel().GetStatusCommunication())
                checkErros();

            tlpRecursos.Padding = new Padding(100, 20, 100, 10);
        }
        /// <summary>
        /// StaticDetection runs first and the fault getters are called afterward. Any exception
        /// from the model or from indexing the grids is swallowed. Rows written before the failure
        /// keep their new values, and the rest keep whatever they held.
        /// </summary>
        void checkErros()
        {
            try
            {
                modelSingleton.getModel().StaticDetection();
                // Row i of the sensor grid takes faults[i], so this array needs at least as many
                // entries as SpeedSensorName. A shorter one throws partway and is swallowed by the
                // catch.
                GalroLor.KLine.WheelStatus[] faults = modelSingleton.getModel().getFaultWheels();
                //update values in dgv1
                for (int i = 0; i < modelSingleton.getModel().SpeedSensorName.Length; i++)
                {
                    listDGV[0].Rows[i].Cells[0].Value = faults[i].OpenCircuitQuantaty;
                    listDGV[0].Rows[i].Cells[1].Value = faults[i].ShortCircuitQuantaty;
                    listDGV[0].Rows[i].Cells[2].Value = faults[i].MissingTeethQuantity;
                    listDGV[0].Rows[i].Cells[3].Value = faults[i].SensorClearenceQuantity;
                }

                //update values in dgv2
                listDGV[1].Rows[0].Cells[0].Value = modelSingleton.getModel().getValveFaults();
                listDGV[1].Rows[0].Cells[1].Value = modelSingleton.getModel().getEEpromFaults();
                listDGV[1].Rows[0].Cells[2].Value = modelSingleton.getModel().getPowerFaults();

            }
            catch { }
        }

        /// <summary>
        /// Lays out three columns: two 50-pixel margins around a middle column that takes the
        /// remaining width. Rows match mountLayout: row 1 and row 4 hold the titles, rows 2 and 5
        /// hold the grids, row 6 holds the buttons and row 7 holds a picture box. Row 3 is a
        /// 10-pixel spacer.
        /// </summary>
        void configurePanel()
        {
            //Configurar layout principal
            tlpRecursos.Dock = DockStyle.Fill;

            //TLP 
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));

            //Linhas
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 50));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            tlpRecursos.Dock = System.Windows.Forms.DockStyle.Fill;

            //Colunas
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            //Linhas
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            tlpButtons.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// Cell coordinates here must agree with the row and column styles from configurePanel. A
        /// control placed in an unstyled row gets default sizing.
        /// </summary>
        void mountLayout()
        {
            tlpRecursos.Controls.Add(listLbls[0], 1, 1);
            tlpRecursos.Controls.Add(listDGV[0], 1, 2);
            tlpRecursos.Controls.Add(listLbls[1], 1, 4);
            tlpRecursos.Controls.Add(listDGV[1], 1, 5);
            tlpRecursos.Controls.Add(tlpButtons, 1, 6);
            tlpRecursos.Controls.Add(pictureBoxes[0], 1, 7);

            tlpButtons.Controls.Add(listBtns[0], 1, 0);
            tlpButtons.Controls.Add(listBtns[1], 2, 0);
            tlpButtons.Controls.Add(pictureBoxes[1], 0, 0);
            tlpButtons.Controls.Add(pictureBoxes[2], 3, 0);
        }
        /// <summary>
        /// Creates four transparent, borderless boxes named PBX0 to PBX3, addressed by index in
        /// mountLayout.
        /// </summary>
        void createPictureBoxes()
        {
            for (int i = 0; i < 4; i++)
            {
                pictureBoxes.Add(new PictureBox());
                pictureBoxes[i].Dock = DockStyle.Fill;
                pictureBoxes[i].BackColor = System.Drawing.Color.Transparent;
                pictureBoxes[i].BorderStyle = BorderStyle.None;
                pictureBoxes[i].Name = string.Format("PBX{0}", i);
            }
        }
        /// <summary>
        /// Clearing first means indices 0 and 1 always refer to the grids built in this call, even
        /// if it runs again.
        /// </summary>
        void createDGVs()
        {
            listDGV.Clear();
            for (int i = 0; i < 2; i++)
            {
                listDGV.Add(new DataGridView());
                listDGV[i].Enabled = true;
                listDGV[i].Visible = true;
                listDGV[i].Dock = DockStyle.Top;
                listDGV[i].Name = string.Format("dgv{0}", i);
                listDGV[i].BackgroundColor = BackColor;

                listDGV[i].Font = new Font("Arial", 16, FontStyle.Bold);
                listDGV[i].ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 14, FontStyle.Bold);

                if (i == 0)
                {
                    for (int n = 0; n < txtErrorWheel.Length; n++)
                    {
                        listDGV[i].Columns.Add(txtErrorWheel[n], txtErrorWheel[n]);
                        listDGV[i].Size = new System.Drawing.Size(400, 300);

                    }
                    // One row per sensor name, in array order, with the name as row header.
                    // checkErros depends on this row order matching the fault array.
                    for (int n = 0; n < modelSingleton.getModel().SpeedSensorName.Length; n++)
                    {
                        listDGV[i].Rows.Add();
                        listDGV[i].Rows[n].HeaderCell.Value = modelSingleton.getModel().SpeedSensorName[n];
                        listDGV[i].Rows[n].Height = 50;

                    }

                }
                else if (i == 1)
                {
                    for (int n = 0; n < txtLblsvar.Length; n++)
                    {
                        listDGV[i].Columns.Add(txtLblsvar[n], txtLblsvar[n]);
                    }
                    // The device grid has exactly one row, which checkErros addresses as Rows[0].
                    listDGV[i].Rows.Add();
                    listDGV[i].Rows[0].HeaderCell.Value = "Quantidade de Erros";
                    listDGV[i].Rows[0].Height = 50;
                }

                //tamanho
                listDGV[i].RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                listDGV[i].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                // Sorting is turned off because sorting would reorder the rows, and checkErros
                // would then write a sensor's counts into another sensor's row.
                foreach (DataGridViewColumn column in listDGV[i].Columns)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                listDGV[i].AllowUserToResizeColumns = false;
                listDGV[i].AllowUserToResizeRows = false;
                //não permitir edição
                listDGV[i].AllowUserToAddRows = false;
                listDGV[i].AllowUserToDeleteRows = false;
                listDGV[i].AllowUserToAddRows = false;
                listDGV[i].AllowUserToDeleteRows = false;

                listDGV[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                //Selecionar uma linha por vez
                listDGV[i].MultiSelect = false;
            }
        }
        void createLabel()
        {
            for (int i = 0; i < txtTitulos.Length; i++)
            {
                listLbls.Add(new Label());
                listLbls[i].Enabled = true;
                listLbls[i].Visible = true;
                listLbls[i].Dock = DockStyle.Fill;
                listLbls[i].Font = new Font("Arial", 20, FontStyle.Bold);
                listLbls[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listLbls[i].Text = txtTitulos[i];
                listLbls[i].Name = string.Format("lblsvar{0}", i);
                listLbls[i].AutoSize = true;
            }
        }
        void createBtn()
        {
            //Configurar botões dos dispositivos
            for (int i = 0; i < txtBtns.Length; i++)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].FlatStyle = FlatStyle.Popup;
                listBtns[i].Dock = DockStyle.Fill;
                listBtns[i].AutoSize = true;
                listBtns[i].Font = new Font("Arial", 18, FontStyle.Bold);
                listBtns[i].BackColor = Color.FromArgb(180, 0, 100, 255);
                listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[i].Size = new Size(250, 100);
                listBtns[i].Text = txtBtns[i];
                listBtns[i].TextAlign = ContentAlignment.MiddleCenter;
                listBtns[i].Name = string.Format("btn{0}", i);
                listBtns[i].Click += Botao_Click;
            }
        }
        /// <summary>
        /// Compares the sender's Name with the first button's Name, "btn0". Any other button clears
        /// faults in the model without refreshing the grids, so old counts stay on screen until the
        /// read button is pressed.
        /// </summary>
        private void Botao_Click(object sender, System.EventArgs e)
        {
            //identificar o botao: ler dtc or clear dtc
            if (((Button)sender).Name == listBtns[0].Name)
            {
                checkErros();
            }
            else
            {
                modelSingleton.getModel().clearFaults();
            }
        }
    }
}
