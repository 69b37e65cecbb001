/*
 * Builds a one-column display of a trailer stability unit's parameters and keeps it in step with
 * the shared model. The constructor creates the controls and fills a two-column grid of values and
 * units from the model's properties. It then lays out the model label, grid and button in three
 * rows, and finally connects, reading configs and versions once the link is up. Get_Param_Click
 * connects when needed and copies the model's current properties into the same rows by fixed
 * index. SetFonicaRadius derives a radius byte from two recipe values and passes it to the model's
 * SetRadius.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace EOL_Win
{
    /// <summary>
    /// Draws into the Panel handed to the base constructor and gets device and recipe data through
    /// ModelSingleton and RecipeSingleton.
    /// </summary>
    class panelDispTS : panelsManager
    {
        /// <summary>
        /// Root of the layout; it is added to the container in the constructor, and configurePanel
        /// gives it one column and three percentage rows.
        /// </summary>
        private TableLayoutPanel tlpRecursos;

        /// <summary>
        /// The create methods fill these lists; the layout and the handlers only ever use element 0
        /// of listBtns, listModel and listDGV.
        /// </summary>
        private List<Button> listBtns;
        private List<TextBox> listTxtBox;
        private List<Label> listLblsvalues, listModel;
        private List<DataGridView> listDGV;
        private List<ComboBox> listCbx;
        private string[] txtBtns = { "Coletar Parâmetros" };
        private string[] txtModel = { "TS" };
        /// <summary>
        /// Row headers of the grid, one row per entry. The index of each entry is the row number
        /// that listValues' switch and Get_Param_Click write to, so reordering or inserting here
        /// shifts which model property lands in which row.
        /// </summary>
        private string[] txtLblvariablesTS = { "Fabricante", "Nro Serial", "Modelo Implemento", "N° Chassis", "Diâmetro do Pneu", "CG Carregado", "CG Sem Carga", "Altura", "Largura", "Comprimento", "Tipo de Suspensão", "Tipo de Implemento + Config dos Eixos", "Revisão de Hardware", "Revisão de Software", "Nível de Sensibilidade" };
        /// <summary>
        /// Units column, read with the same index as txtLblvariablesTS, so it needs at least as
        /// many entries (15 each here) or listValues throws while filling rows.
        /// </summary>
        private string[] txtLblunTS = { " ", " ", " ", " ", "mm", "mm", "mm", "mm", "mm", "mm", " ", " ", " ", " ", " " };
        private string[] txtBox = { "Raio" };
        private string[] nameCbx = { " ", " ", " ", " ", "val 1", " "};

        private ASCIISerialMessageSenderReceiver serialPortHandler;
        private ToolTip toolTip;

        GalroLor.KLine.RaltenorTS raltenorTS;

        /// <summary>
        /// Both instances are captured once, but getModel() and getRecipe() are called anew at each
        /// use, so every read goes through whatever those accessors return at that moment.
        /// </summary>
        ModelSingleton modelSingleton = ModelSingleton.Instance;
        RecipeSingleton recipeSingleton = RecipeSingleton.Instance;

        /// <summary>
        /// Order matters here: listValues needs the grid built by createDGV. mountLayout needs
        /// listModel[0] from setLabelsValue, listDGV[0] and listBtns[0].
        /// </summary>
        public panelDispTS(Panel container) : base(container)
        {
            //init components
            tlpRecursos = new TableLayoutPanel();

            listBtns = new List<Button>();
            listTxtBox = new List<TextBox>();
            listLblsvalues = new List<Label>();
            listDGV = new List<DataGridView>();
            listCbx = new List<ComboBox>();
            listModel = new List<Label>();

            toolTip = new ToolTip();

            toolTip.AutoPopDelay = 5000;    // 5 segundos de exibição do tooltip
            toolTip.InitialDelay = 500;     // 0.5 segundo para o tooltip mostrar inicialmente
            toolTip.ReshowDelay = 100;      // 0.1 segundo para o tooltip reaparecer ao passar o mouse
            toolTip.ShowAlways = true;      // O tooltip será exibido mesmo que o controle esteja inativo

            container.Controls.Add(tlpRecursos);

            createButtons();
            configurePanel();
            createTxtBox();
            createComboBox();
            createDGV();

            // The grid is filled from the model before the connect and reads below, so values from
            // ReadConfigs and ReadVersion reach the grid only when Get_Param_Click copies them in.
            listValues();

            setLabelsValue();

            mountLayout();

            //se conexão não estiver aberta, solicita abertura
            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().connect();
            }

            //Se a comunicação estiver estabelecida, lê configurações e versão
            if (modelSingleton.getModel().GetStatusCommunication())
            {
                // Reached only when the second status check, made after any connect attempt,
                // reports the link up.
                modelSingleton.getModel().ReadConfigs();
                modelSingleton.getModel().ReadVersion();
            }
            
        }

        #region [layout] Component
        private void configurePanel()
        {
            tlpRecursos.Dock = DockStyle.Fill;

            // The rows at 10, 70 and 20 percent hold, in that order, the model label, the grid and
            // the button that mountLayout places.
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 70));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
        }
        private void mountLayout()
        {
            tlpRecursos.Controls.Add(listModel[0], 0, 0);
            tlpRecursos.Controls.Add(listDGV[0], 0, 1);
            tlpRecursos.Controls.Add(listBtns[0], 0, 2);
        }
        private void listValues()
        {
            // createDGV adds a single grid, so this loop runs once; Rows.Clear makes a repeat call
            // rebuild the rows instead of appending to them.
            for (int a = 0; a < listDGV.Count; a++)
            {
                listDGV[a].Rows.Clear();

                for (int b = 0; b < txtLblvariablesTS.Length; b++)
                {
                    // After Rows.Clear, the row just added sits at index b, which the Rows[b]
                    // lookups below depend on.
                    listDGV[a].Rows.Add();
                    listDGV[a].Rows[b].HeaderCell.Value = txtLblvariablesTS[b];
                    listDGV[a].Rows[b].Cells[1].Value = txtLblunTS[b];
                    listDGV[a].Rows[b].Cells[0].ValueType = typeof(int);
                    listDGV[a].Rows[b].Cells[0].Style.BackColor = Color.White;
                    listDGV[a].Rows[b].Cells[1].Style.BackColor = Color.White;
                    listDGV[a].Rows[b].Cells[0].ReadOnly = true;
                    listDGV[a].Rows[b].Cells[1].ReadOnly = true;
                    listDGV[a].Rows[b].Height = 50;

                    // Case numbers are row indices into txtLblvariablesTS; Get_Param_Click repeats
                    // the same mapping with hard-coded row numbers, so both must change together.
                    switch (b)
                    {
                        case 0:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Manufacturer;
                            break;
                        case 1:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().SerialNumber;
                            break;
                        case 2:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Chassi;
                            break;
                        case 3:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().N_chassi;
                            break;
                        case 4:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Diameter.ToString() ?? "";
                            break;
                        case 5:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().LoadedCGheight.ToString() ?? "";
                            break;
                        case 6:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().UnloadedCGheight.ToString() ?? "";
                            break;
                        case 7:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Height.ToString() ?? "";
                            break;
                        case 8:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Width.ToString() ?? "";
                            break;
                        case 9:
                            listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Length.ToString() ?? "";
                            break;
                        // Cases 10, 11 and 14 look up the cell text in a model collection by a
                        // code the model holds. For example, SuspType 2 shows SuspensionType[2].
                        // When the link is down the cell is set empty instead.
                        case 10:
                            if (modelSingleton.getModel().GetStatusCommunication())
                            {
                                listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().SuspensionType[modelSingleton.getModel().SuspType];
                            }
                            else
                            {
                                listDGV[a].Rows[b].Cells[0].Value = "";
                            }
                            break;
                        case 11:
                            if (modelSingleton.getModel().GetStatusCommunication())
                            {
                                listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Implement_Config[modelSingleton.getModel().ImpTypeAxleConfig];
                            }
                            else
                            {
                                listDGV[a].Rows[b].Cells[0].Value = "";
                            }
                            break;
                        // Version cells join prefixes and numbers; for example, BiosVersion 3 and
                        // HardwareVersion 1 give "B3H1". They are built even without a connection, from
                        // whatever the model holds; a version not yet read is left out.
                        case 12:
                            listDGV[a].Rows[b].Cells[0].Value = "B" + modelSingleton.getModel().BiosVersion + "H" + modelSingleton.getModel().HardwareVersion;
                            break;
                        case 13:
                            listDGV[a].Rows[b].Cells[0].Value = "B" + modelSingleton.getModel().BootloaderVersion + "A" + modelSingleton.getModel().ApplicationVersion;
                            break;
                        case 14:
                            if (modelSingleton.getModel().GetStatusCommunication())
                            {
                                listDGV[a].Rows[b].Cells[0].Value = modelSingleton.getModel().Security_Level[modelSingleton.getModel().SecurityLevel];
                            }
                            else
                            {
                                listDGV[a].Rows[b].Cells[0].Value = "";
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a cell is formatted for display and puts a tooltip on that row's header,
        /// chosen by the header's exact text, so renaming an entry in txtLblvariablesTS drops its
        /// tooltip. Rows not listed here, such as the identification and version rows, get no
        /// tooltip text, and cells whose value is null are skipped.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value != null)
            {
                // Always reads listDGV[0], the only grid created, rather than the sender.
                string rowHeader = listDGV[0].Rows[e.RowIndex].HeaderCell.Value?.ToString();

                if (rowHeader.Equals("Diâmetro do Pneu"))
                {
                    // The tire diameter row gets an explicitly empty tooltip.
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "";
                }
                else if (rowHeader.Equals("CG Carregado"))
                {
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Centro de massa quando o Reboque/Semirreboque estiver carregado";
                }
                else if (rowHeader.Equals("CG Sem Carga"))
                {
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Centro de massa quando o Reboque/Semirreboque estiver sem carga (vazio)";
                }
                else if (rowHeader.Equals("Altura"))
                {
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Extremidade máxima superior do Reboque/Semirreboque até o piso (sem carga)";
                }
                else if (rowHeader.Equals("Largura"))
                {
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Extremidade máxima lateral do Reboque/Semirreboque";
                }
                else if (rowHeader.Equals("Comprimento"))
                {
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Extremidade máxima dianteira até a extremidade máxima traseira do Reboque/Semirreboque";
                }
                else if (rowHeader.Equals("Tipo de Suspensão"))
                {
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Modelo da Suspensão do Reboque/Semirreboque";
                }
                else if (rowHeader.Equals("Tipo de Implemento + Config dos Eixos"))
                {
                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Modelo do Reboque/Semirreboque + Configuração dos eixos conforme PBT do Reboque/Semirreboque";
                }
            }
        }


        private void createDGV()
        {
            // Clearing first makes a repeat call replace the grid in the list; the loop bound of 1
            // creates exactly one grid.
            listDGV.Clear();

            for (int i = 0; i < 1; i++)
            {
                //Formatação DGV
                listDGV.Add(new DataGridView());
                listDGV[i].Enabled = true;
                listDGV[i].Visible = true;
                listDGV[i].BackgroundColor = Color.White;
                listDGV[i].Dock = DockStyle.Fill;
                listDGV[i].Name = "dgv[i]";
                // The handler is wired before any rows exist, so the tooltips apply as soon as
                // listValues fills the rows and they are formatted.
                listDGV[i].CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView1_CellFormatting);
                listDGV[i].Font = new System.Drawing.Font("Arial", 16F, FontStyle.Bold);

                //Tratamento coluna 1
                listDGV[i].Columns.Add("Values", " ");
                listDGV[i].Columns[0].HeaderCell.Value = "Valores";
                listDGV[i].Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                listDGV[i].Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                //Tratamento coluna 2
                listDGV[i].Columns.Add("Unit", " ");
                listDGV[i].Columns[1].HeaderCell.Value = "Unidades";
                listDGV[i].Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                listDGV[i].RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                listDGV[i].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                //Ajuste colunas do DGV
                listDGV[i].Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                listDGV[i].Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // With both columns in Fill mode, the 2:1 weights give the value column two thirds
                // of the width left after the row headers.
                listDGV[i].Columns[0].FillWeight = 2f;
                listDGV[i].Columns[1].FillWeight = 1f;

                foreach (DataGridViewColumn column in listDGV[i].Columns)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                // listValues fixes the rows and columns, so adding, deleting, resizing and
                // reordering by the user are all turned off, keeping the row indices the code
                // writes to valid.
                listDGV[i].AllowUserToAddRows = false;
                listDGV[i].AllowUserToResizeRows = false;
                listDGV[i].AllowUserToResizeColumns = false;
                listDGV[i].AllowUserToDeleteRows = false;
                listDGV[i].AllowUserToOrderColumns = false;
                listDGV[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                listDGV[i].MultiSelect = false;
            }
        }

        private void createButtons()
        {
            for (int i = 0; i < txtBtns.Length; i++)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].FlatStyle = FlatStyle.Popup;
                // An alpha of 180 makes the blue background partly transparent.
                listBtns[i].BackColor = Color.FromArgb(180, 000, 100, 255);
                listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[i].Font = new System.Drawing.Font("Arial", 18F, FontStyle.Bold);
                listBtns[i].Size = new System.Drawing.Size(200, 100);
                listBtns[i].Dock = DockStyle.Top;
                listBtns[i].Text = txtBtns[i];
                listBtns[i].Name = string.Format("btn{0}", i);

                // The handler is chosen by the button's position in txtBtns; index 0, the only
                // text present, gets Get_Param_Click.
                switch (i)
                {
                    case 0:
                        listBtns[i].Click += new EventHandler(this.Get_Param_Click);
                        break;
                    case 1:
                        listBtns[i].Click += new EventHandler(this.Send_Param_Click);
                        break;
                }
            }
        }

        private void setLabelsValue()
        {
            for (int j = 0; j < txtModel.Length; j++)
            {
                listModel.Add(new Label());
                listModel[j].Enabled = true;
                listModel[j].Visible = true;
                listModel[j].Dock = DockStyle.Fill;
                listModel[j].Font = new System.Drawing.Font("Arial", 20F, FontStyle.Bold);
                listModel[j].TextAlign = ContentAlignment.MiddleCenter;

                // Only the first label receives text, so any further entries in txtModel would
                // produce blank labels.
                if (j == 0)
                {
                    listModel[j].Text = txtModel[0];
                }
            }
        }

        private void createTxtBox()
        {
            for (int j = 0; j < txtBox.Length; j++)
            {
                listTxtBox.Add(new TextBox());
                listTxtBox[j].Enabled = true;
                listTxtBox[j].Visible = true;
                listTxtBox[j].Dock = DockStyle.Top;
                listTxtBox[j].Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold);
                listTxtBox[j].ForeColor = Color.FromArgb(255, 000, 000, 000);
                listTxtBox[j].Name = txtBox[j];
                listTxtBox[j].TextAlign = HorizontalAlignment.Center;
            }
        }

        private void createComboBox()
        {
            for (int j = 0; j < nameCbx.Length; j++)
            {
                listCbx.Add(new ComboBox());
                listCbx[j].Enabled = true;
                listCbx[j].Visible = true;
                listCbx[j].Dock = DockStyle.Top;
                listCbx[j].Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold);
                listCbx[j].ForeColor = Color.FromArgb(255, 000, 000, 000);
                listCbx[j].Name = nameCbx[j];
                // Every combo box shares one handler, which can tell them apart only through
                // sender; several names in nameCbx are identical.
                listCbx[j].SelectedIndexChanged += new EventHandler(CBX_SelectedIndexChanged);
            }
        }
        #endregion

        #region [EventHandler] Component
        /// <summary>
        /// Refreshes the grid from the model: it connects if the link is down, then writes each
        /// model property into its fixed row. No read is requested here; the grid shows what the
        /// model's properties return at click time. In this class, ReadConfigs and ReadVersion are
        /// called only from the constructor.
        /// </summary>
        private void Get_Param_Click(object sender, EventArgs e)
        {
            try
            {
                if (!modelSingleton.getModel().GetStatusCommunication())
                {
                    modelSingleton.getModel().connect();
                }
            }
            catch
            {
                // If the status check throws, a connect is still attempted; a throw from this call
                // leaves the handler before the grid is updated.
                modelSingleton.getModel().connect();
            }

            //Update parameter values form
            listDGV[0].Rows[0].Cells[0].Value = modelSingleton.getModel().Manufacturer;
            listDGV[0].Rows[1].Cells[0].Value = modelSingleton.getModel().SerialNumber;
            listDGV[0].Rows[2].Cells[0].Value = modelSingleton.getModel().Chassi;
            listDGV[0].Rows[3].Cells[0].Value = modelSingleton.getModel().N_chassi;
            // Unlike listValues, the numeric properties are stored as their own values here rather
            // than as strings.
            listDGV[0].Rows[4].Cells[0].Value = modelSingleton.getModel().Diameter;
            listDGV[0].Rows[5].Cells[0].Value = modelSingleton.getModel().LoadedCGheight;
            listDGV[0].Rows[6].Cells[0].Value = modelSingleton.getModel().UnloadedCGheight;
            listDGV[0].Rows[7].Cells[0].Value = modelSingleton.getModel().Height;
            listDGV[0].Rows[8].Cells[0].Value = modelSingleton.getModel().Width;
            listDGV[0].Rows[9].Cells[0].Value = modelSingleton.getModel().Length;

            // The lookup rows need a live link because they index the model's collections by the
            // model's codes; the version rows below are written either way.
            if (modelSingleton.getModel().GetStatusCommunication())
            {
                listDGV[0].Rows[10].Cells[0].Value = modelSingleton.getModel().SuspensionType[modelSingleton.getModel().SuspType];
                listDGV[0].Rows[11].Cells[0].Value = modelSingleton.getModel().Implement_Config[modelSingleton.getModel().ImpTypeAxleConfig];
                listDGV[0].Rows[14].Cells[0].Value = modelSingleton.getModel().Security_Level[modelSingleton.getModel().SecurityLevel];
            }
            else
            {
                listDGV[0].Rows[10].Cells[0].Value = "";
                listDGV[0].Rows[11].Cells[0].Value = "";
                listDGV[0].Rows[14].Cells[0].Value = "";
            }
            // Uses the same "B…H…" and "B…A…" formats as rows 12 and 13 in listValues.
            listDGV[0].Rows[12].Cells[0].Value = "B" + modelSingleton.getModel().BiosVersion + "H" + modelSingleton.getModel().HardwareVersion;
            listDGV[0].Rows[13].Cells[0].Value = "B" + modelSingleton.getModel().BootloaderVersion + "A" + modelSingleton.getModel().ApplicationVersion;
        }

        /// <summary>
        /// Reports a failed radius write in a message box; a successful write shows nothing.
        /// </summary>
        private void Send_Param_Click(object sender, EventArgs e)
        {
            if (!SetFonicaRadius())
            {
                MessageBox.Show("Error setting radius. Try restoring factory settings");
            }
        }

        private void CBX_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Derives the value from the recipe as D_Roda / 2 * 100 / R_fonica, evaluated left to
        /// right, and returns the result of SetRadius. For example, D_Roda 500 and R_fonica 200
        /// give 250 * 100 / 200 = 125.
        /// </summary>
        private bool SetFonicaRadius()
        {
            float DriveRollerHeight;

            try
            {
                DriveRollerHeight = recipeSingleton.getRecipe().D_Roda.SetValueCheck / 2 * 100 / recipeSingleton.getRecipe().R_fonica.SetValueCheck;
            }
            catch
            {
                // Any exception while reading the recipe or dividing sends nothing.
                return false;
            }

            // Write value to Fonica, when it fits in the sent byte
            if (!(DriveRollerHeight >= 0 && DriveRollerHeight <= 255)) return false;
            return modelSingleton.getModel().SetRadius((byte)DriveRollerHeight);
        }

        #endregion
    }
}
