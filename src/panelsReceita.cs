/*
 * Builds the recipe settings screen: a table layout holding a chassis text box, a section label
 * and one three-column grid (minimum, value, maximum) whose rows come from the device model and
 * are filled from the shared recipe. The constructor runs the build steps in a fixed order. After
 * that, handlers keep the recipe in step with the screen: CellEndEdit finds the edited row by its
 * header text and writes the matching recipe field, the chassis box writes on every change, and
 * key presses are filtered by cell type. Tire models come from a CSV-backed list held in one
 * shared combo cell, and the index of the chosen model, kept in ID, selects the wheel diameter.
 * The TS device also gets trailer rows, header tooltips and a button that sends the data to the
 * device.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EOL_Win
{
    /// <summary>
    /// Screen panel built inside the container passed to the constructor; everything it creates
    /// lives in tlpRecursos, which is added to that container.
    /// </summary>
    class panelsReceita : panelsManager
    {
        //Define o texto dos labels e Button

        private int ID;
        /// <summary>
        /// Label texts by position: 0 is shown for ABS, 1 for TS and 2 above the chassis box.
        /// mountLayout picks labels by these indices, so the order must stay.
        /// </summary>
        private string[] txtLbl = { "Parâmetros ABS", "Parâmetros TS", "Chassis" },
                         txtBtn = { "Gravar Parâmetros" };


        private TableLayoutPanel tlpRecursos;
        private List<Label> listLbls;
        /// <summary>
        /// Holds exactly one grid, because createDGVs loops once. Every handler addresses
        /// listDGV[0] directly, so the loops over this list effectively run once.
        /// </summary>
        private List<DataGridView> listDGV;
        private List<Button> listBtns;

        /// <summary>
        /// These cell objects are the same instances placed into the grid by the create methods
        /// below, so later changes to their Items or Value act on the live cells. They are created
        /// once and reused whenever the lists are refilled.
        /// </summary>
        private DataGridViewComboBoxCell DGVCbxs;
        private DataGridViewComboBoxCell DGVCbxsSus;
        private DataGridViewComboBoxCell DGVCbxsImp;
        private DataGridViewComboBoxCell DGVCbxsSec;
        private TextBox tbxInfosModelo;
        private ModeloPneuCSV mpcsv;
        /// <summary>
        /// Shared instances: the model decides which rows, labels and button appear, and recipe
        /// fields edited here are written through getRecipe().
        /// </summary>
        private ModelSingleton modelSingleton = ModelSingleton.Instance;
        private RecipeSingleton recipeSingleton = RecipeSingleton.Instance;
        private TireSingleton tireSingleton = TireSingleton.Instance;
        private ABSRaltenor absModels;
        private ASCIISerialMessageSenderReceiver serialPortHandler;

        /// <summary>
        /// Creates all controls, adds the layout to the container, then builds, styles, places and
        /// fills them from the recipe.
        /// </summary>
        public panelsReceita(Panel container) : base(container)
        {
             
            tlpRecursos = new TableLayoutPanel();
            listLbls = new List<Label>();
            listDGV = new List<DataGridView>();
            listBtns = new List<Button>();
            DGVCbxs = new DataGridViewComboBoxCell();
            DGVCbxsSus = new DataGridViewComboBoxCell();
            DGVCbxsImp = new DataGridViewComboBoxCell();
            DGVCbxsSec = new DataGridViewComboBoxCell();
            tbxInfosModelo = new TextBox();
            mpcsv = new ModeloPneuCSV();

            container.Controls.Add(tlpRecursos);

            // Order matters here: the grid and labels must exist before mountLayout places them,
            // the text box handler is wired before listingVariables fills the box, and the TS
            // button must exist before mountLayout reads listBtns[0].
            createDGVs();
            createLabels();
            configTextBox();
            configurePanel();

            // Only the TS device gets the write button; for other models listBtns stays empty, and
            // mountLayout reads it only in its TS branch.
            if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                createButtons();
            mountLayout();
            listingVariables();

            tbxInfosModelo.Focus();
            // Padding is applied after the controls are placed: 100 px left and right, 20 px top
            // and 10 px bottom around the whole table.
            tlpRecursos.Padding = new Padding(100, 20, 100, 10);

        }
        /// <summary>
        /// Six rows: three 10% rows, then a 60% row at index 3 for the grid, another 10% row and an
        /// auto-sized last row. The columns are 10 px margins around a full-width middle column 1,
        /// where all content goes.
        /// </summary>
        private void configurePanel()
        {
            tlpRecursos.Dock = DockStyle.Fill;
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10));
        }

        /// <summary>
        /// Places the chassis label in row 0 and the chassis box in row 1, then the model's section
        /// label. For TS it also places the button in row 4, below the grid in row 3.
        /// </summary>
        private void mountLayout()
        {

            tlpRecursos.Controls.Add(listLbls[2], 1, 0);
            tlpRecursos.Controls.Add(tbxInfosModelo, 1, 1);
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                tlpRecursos.Controls.Add(listLbls[0], 1, 2);

            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                tlpRecursos.Controls.Add(listLbls[1], 1, 2);
                tlpRecursos.Controls.Add(listBtns[0], 1, 4);
            }
            // The grid goes into the 60% row for every model.
            tlpRecursos.Controls.Add(listDGV[0], 1, 3);
        }

        /// <summary>
        /// Fills the grid in a fixed order: row 0 tone-ring teeth, row 1 tire model, then one row
        /// per available test, then the trailer rows for TS. Each row edits only the columns it
        /// uses and greys the rest. The row indices built here are the ones CellClick and
        /// validateKeyPress test against.
        /// </summary>
        private void listingVariables()
        {
            // Row height in pixels, used for every row.
            byte height = 100;
            for (int i = 0; i < listDGV.Count; ++i)
            {
                // Rows are appended, so Rows[0] here and Rows[1] below are the rows just added.
                listDGV[i].Rows.Add();
                listDGV[i].Rows[0].Height = height;
                listDGV[i].Rows[0].HeaderCell.Value = "Dentes R. Fônica";
                // With ValueType int, the grid parses typed text into an int, which CellEndEdit
                // later casts directly.
                listDGV[i].Rows[0].Cells[1].ValueType = typeof(int);
                listDGV[i].Rows[0].Cells[1].Value = recipeSingleton.getRecipe().R_fonica.SetValueCheck;
                listDGV[i].Rows[0].Cells[0].ReadOnly = true;
                listDGV[i].Rows[0].Cells[0].Style.BackColor = Color.LightGray;
                listDGV[i].Rows[0].Cells[2].ReadOnly = true;
                listDGV[i].Rows[0].Cells[2].Style.BackColor = Color.LightGray;

                listDGV[i].Rows.Add();
                listDGV[i].Rows[1].Height = height;
                listDGV[i].Rows[1].HeaderCell.Value = "Modelo de Pneu";
                listDGV[i].Rows[1].Cells[1].ValueType = typeof(string);
                // Replaces the text cell with the shared tire combo cell. The ValueType set just
                // above belonged to the replaced cell; the combo cell sets its own string type.
                listDGV[i].Rows[1].Cells[1] = createTireModelComboBoxCell();
                listDGV[i].Rows[1].Cells[1].Value = recipeSingleton.getRecipe().Model_Roda;
                // IndexOf gives -1 when the recipe's model is not among the CSV models. For
                // example, with items A, B and C and Model_Roda B, ID is 1.
                ID = DGVCbxs.Items.IndexOf(recipeSingleton.getRecipe().Model_Roda);
                listDGV[i].Rows[1].Cells[1].ReadOnly = false;
                listDGV[i].Rows[1].Cells[0].ReadOnly = true;
                listDGV[i].Rows[1].Cells[0].Style.BackColor = Color.LightGray;
                listDGV[i].Rows[1].Cells[2].ReadOnly = true;
                listDGV[i].Rows[1].Cells[2].Style.BackColor = Color.LightGray;
                // With no models loaded, a placeholder item is shown, and the recipe takes it as
                // its model with diameter 0. DGV_MouseHover removes the placeholder once a real
                // model is added.
                if (DGVCbxs.Items.Count == 0)
                {
                    DGVCbxs.Items.Add("Adicione");
                    DGVCbxs.Value = "Adicione";
                    recipeSingleton.getRecipe().Model_Roda = "Adicione";
                    recipeSingleton.getRecipe().D_Roda.SetValueCheck = 0;

                }

                // Indices 0 to 4 map to DispModels.TestTypes, and a row is appended only for a
                // test the model offers and that has a name. Rows[j + 2] is the row just appended
                // only while every lower j also appended one.
                for (int j = 0; j < 5; j++)
                {
                    if (modelSingleton.getModel().isTestAvaliable((DispModels.TestTypes)j))
                    {
                        string testName = DispModels.TestTypeStr[j];
                        if (testName != "")
                        {
                            listDGV[i].Rows.Add();
                            listDGV[i].Rows[j + 2].HeaderCell.Value = testName;
                            listDGV[i].Rows[j + 2].Cells[0].ValueType = typeof(int);
                            listDGV[i].Rows[j + 2].Cells[2].ValueType = typeof(int);
                            // Test rows use the min and max columns; the value column is greyed
                            // and read-only.
                            listDGV[i].Rows[j + 2].Cells[1].ReadOnly = true;
                            listDGV[i].Rows[j + 2].Cells[1].Style.BackColor = Color.LightGray;
                            listDGV[i].Rows[j + 2].Height = height;

                            // Only voltage and speed limits are loaded here, so any other test row
                            // starts empty, although CellEndEdit also stores pressure limits.
                            switch (j)
                            {
                                case 0://VOLTAGEM
                                    listDGV[i].Rows[j + 2].Cells[0].Value = recipeSingleton.getRecipe().Voltage.MinValueCheck;
                                    listDGV[i].Rows[j + 2].Cells[2].Value = recipeSingleton.getRecipe().Voltage.MaxValueCheck;
                                    break;
                                case 1://VELOCIDADE
                                    listDGV[i].Rows[j + 2].Cells[0].Value = recipeSingleton.getRecipe().Speed.MinValueCheck;
                                    listDGV[i].Rows[j + 2].Cells[2].Value = recipeSingleton.getRecipe().Speed.MaxValueCheck;
                                    break;
                            }
                        }

                    }


                }
                // TS rows start at index 4, which is the next free row only when exactly two test
                // rows (2 and 3) precede them. The indices 6 to 10, 10 and 11 to 13 used below and
                // in the handlers depend on this.
                if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                {
                    for (int j = 0; j < DispModels.TSTestTypeStr.Length; j++)
                    {
                        string testName = DispModels.TSTestTypeStr[j];
                        if (testName != "")
                        {
                            listDGV[i].Rows.Add();
                            listDGV[i].Rows[j + 4].HeaderCell.Value = testName;
                            listDGV[i].Rows[j + 4].Cells[1].ValueType = typeof(int);
                            // Rows 6 to 10 (j 2 to 6: both CG values, width, height and length)
                            // stay int. Rows 4, 5 and 11 to 13 become string, and 11 to 13 are
                            // swapped for the shared suspension, implement and security combo
                            // cells.
                            if (!(j + 4 >= 6 && j + 4 < 11))
                            {
                                listDGV[i].Rows[j + 4].Cells[1].ValueType = typeof(string);
                                switch (j + 4)
                                {
                                    case 11:
                                        listDGV[i].Rows[j + 4].Cells[1] = createSuspensionTypeCBX();
                                        break;
                                    case 12:
                                        listDGV[i].Rows[j + 4].Cells[1] = createImplementTypeCBX();
                                        break;
                                    case 13:
                                        listDGV[i].Rows[j + 4].Cells[1] = createLevelSecurityCBX();
                                        break;
                                }



                            }

                            // Trailer rows use only the value column.
                            listDGV[i].Rows[j + 4].Cells[0].ReadOnly = true;
                            listDGV[i].Rows[j + 4].Cells[2].ReadOnly = true;
                            listDGV[i].Rows[j + 4].Cells[0].Style.BackColor = Color.LightGray;
                            listDGV[i].Rows[j + 4].Cells[2].Style.BackColor = Color.LightGray;
                            listDGV[i].Rows[j + 4].Height = height;
                            switch (j)
                            {
                                case 0://Fabricante
                                    listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().Manufacturer.SetLabelCheck;
                                    break;
                                case 1://N° Chassis
                                    listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().ChassisInfo;
                                    break;
                                case 2://CG Carregado Minimo
                                    listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().LoadedCG.SetValueCheck;
                                    break;
                                case 3://CG Sem Carga Minimo
                                    listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().UnloadedCG.SetValueCheck;
                                    break;
                                case 4://Largura
                                    listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().Width.SetValueCheck;
                                    break;
                                case 5://Altura
                                    listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().Height.SetValueCheck;
                                    break;
                                case 6://Comprimento
                                    listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().Length.SetValueCheck;
                                    break;
                                // An empty stored label falls back to a fixed default text and
                                // leaves GetIndex as it was. Otherwise the stored label is shown,
                                // and GetIndex is read from the shared combo cell. That cell's
                                // Value is the one just assigned, because the field is the grid's
                                // own cell. A label not in the item list gives -1.
                                case 7://Tipo suspensão
                                    if (recipeSingleton.getRecipe().SuspensionType.SetLabelCheck == "")
                                    {
                                        listDGV[i].Rows[j + 4].Cells[1].Value = "Mecânica";
                                    }
                                    else
                                    {
                                        listDGV[0].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().SuspensionType.SetLabelCheck;
                                        recipeSingleton.getRecipe().SuspensionType.GetIndex = DGVCbxsSus.Items.IndexOf(DGVCbxsSus.Value);
                                    }
                                    break;
                                // Same pattern as the suspension row, using the implement combo
                                // and its own default text; the security row below does the same
                                // with DGVCbxsSec.
                                case 8://Tipo Implemento
                                    if (recipeSingleton.getRecipe().ImplementType.SetLabelCheck == "")
                                    {
                                        listDGV[i].Rows[j + 4].Cells[1].Value = "Reboque 1 + 1";
                                    }
                                    else
                                    {
                                        listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().ImplementType.SetLabelCheck;
                                        recipeSingleton.getRecipe().ImplementType.GetIndex = DGVCbxsImp.Items.IndexOf(DGVCbxsImp.Value);
                                    }
                                    break;
                                case 9://Nivel Seguranca
                                    if (recipeSingleton.getRecipe().SecurityType.SetLabelCheck == "")
                                    {
                                        listDGV[i].Rows[j + 4].Cells[1].Value = "Baixo";
                                    }
                                    else
                                    {
                                        listDGV[i].Rows[j + 4].Cells[1].Value = recipeSingleton.getRecipe().SecurityType.SetLabelCheck;
                                        recipeSingleton.getRecipe().SecurityType.GetIndex = DGVCbxsSec.Items.IndexOf(DGVCbxsSec.Value);
                                    }
                                    break;
                            }
                        }

                    }
                }
                // Header tooltips are attached only for TS, whose trailer rows they describe.
                if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                    listDGV[i].CellFormatting += dataGridView1_CellFormatting;
                // Every grid gets the click handler that opens combo lists with a single click.
                listDGV[i].CellClick += dataGridView1_CellClick;


            }
            // Restores the stored chassis text. Assigning Text fires tbxTextBox_TextChanged, which
            // writes the same text back to the recipe.
            if (recipeSingleton.getRecipe().Nchassis != null && recipeSingleton.getRecipe().Nchassis.SetLabelCheck != "")
                tbxInfosModelo.Text = recipeSingleton.getRecipe().Nchassis.SetLabelCheck;

        }

        /// <summary>
        /// Builds one bold 18 pt label per txtLbl entry in the same order, so listLbls indices
        /// match txtLbl. Clear keeps a repeated call from appending duplicates.
        /// </summary>
        private void createLabels()
        {
            listLbls.Clear();
            for (int i = 0; i < txtLbl.Length; ++i)
            {
                listLbls.Add(new Label());
                listLbls[i].Enabled = true;
                listLbls[i].Visible = true;
                listLbls[i].Dock = DockStyle.Top;
                listLbls[i].TextAlign = ContentAlignment.MiddleCenter;
                listLbls[i].Font = new Font("Arial", 18, FontStyle.Bold);
                listLbls[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listLbls[i].Text = txtLbl[i];
                listLbls[i].Name = string.Format("lbl{0}", i);
            }
        }

        /// <summary>
        /// Styles the chassis box and subscribes its change handler. Each call adds another
        /// subscription, so this runs once, from the constructor.
        /// </summary>
        private void configTextBox()
        {
            tbxInfosModelo.Enabled = true;
            tbxInfosModelo.Visible = true;
            tbxInfosModelo.Dock = DockStyle.Fill;
            tbxInfosModelo.Text = "";
            tbxInfosModelo.Font = new Font("Arial", 18, FontStyle.Regular);
            tbxInfosModelo.BackColor = Color.White;
            tbxInfosModelo.ForeColor = Color.Black;
            tbxInfosModelo.TextChanged += new EventHandler(tbxTextBox_TextChanged);
        }

        /// <summary>
        /// Creates the single write button placed in layout row 4; its click hands the recipe data
        /// to the device through the model.
        /// </summary>
        private void createButtons()
        {
            for (int i = 0; i < 1; ++i)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].Dock = DockStyle.Fill;
                listBtns[i].Text = txtBtn[i];
                listBtns[i].ForeColor = Color.White;
                listBtns[i].Font = new Font("Arial", 18, FontStyle.Bold);
                listBtns[i].BackColor = Color.FromArgb(180, 0, 100, 255);
                listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[i].Size = new Size(150, 50);
                listBtns[i].Name = string.Format("Btn{0}", i);
                listBtns[i].Click += new EventHandler(Button_Click);
            }
        }


        /// <summary>
        /// Connects first when the model reports no active communication, then calls Update_Data_TS
        /// on the model.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().connect();
            }
            modelSingleton.getModel().Update_Data_TS();
        }
        /// <summary>
        /// Refills the shared tire cell from the CSV model list. A null or empty list leaves the
        /// cell without items, which listingVariables then covers with a placeholder. The method
        /// returns the field itself, so later changes to DGVCbxs act on the cell in the grid.
        /// </summary>
        private DataGridViewComboBoxCell createTireModelComboBoxCell()
        {

            DGVCbxs.ValueType = typeof(string);
            DGVCbxs.Items.Clear();
            DGVCbxs.Style.Font = new Font("Arial", 18, FontStyle.Bold);
            DGVCbxs.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            if (mpcsv.ReadModels() != null && mpcsv.ReadModels().Count > 0)
            {

                foreach (var item in mpcsv.ReadModels())
                {
                    DGVCbxs.Items.Add(item);
                }

            }
            return DGVCbxs;
        }
        /// <summary>
        /// Refills the shared suspension cell from the model's SuspensionType list; Clear keeps
        /// repeated calls from duplicating items. The implement and security builders below follow
        /// the same pattern with their own model lists.
        /// </summary>
        private DataGridViewComboBoxCell createSuspensionTypeCBX()
        {
            DGVCbxsSus.Items.Clear();
            DGVCbxsSus.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            foreach (var a in modelSingleton.getModel().SuspensionType)
            {
                DGVCbxsSus.Items.Add(a);
            }
            return DGVCbxsSus;
        }
        private DataGridViewComboBoxCell createImplementTypeCBX()
        {
            DGVCbxsImp.Items.Clear();
            DGVCbxsImp.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            foreach (var a in modelSingleton.getModel().Implement_Config)
            {
                DGVCbxsImp.Items.Add(a);
            }
            return DGVCbxsImp;
        }
        private DataGridViewComboBoxCell createLevelSecurityCBX()
        {
            DGVCbxsSec.Items.Clear();
            DGVCbxsSec.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            foreach (var a in modelSingleton.getModel().Security_Level)
            {
                DGVCbxsSec.Items.Add(a);
            }
            return DGVCbxsSec;
        }
        /// <summary>
        /// Clicking the value cell of a combo row (1 tire, 11 suspension, 12 implement, 13
        /// security) makes it current, starts editing and opens the list at once, so no second
        /// click is needed. Rows 11 to 13 exist only for TS.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == 1 && e.ColumnIndex == 1)
            {
                listDGV[0].CurrentCell = listDGV[0].Rows[e.RowIndex].Cells[e.ColumnIndex];
                listDGV[0].BeginEdit(true);

                ((ComboBox)listDGV[0].EditingControl).DroppedDown = true;
            }
            if (e.RowIndex == 11 && e.ColumnIndex == 1)
            {

                listDGV[0].CurrentCell = listDGV[0].Rows[e.RowIndex].Cells[e.ColumnIndex];
                listDGV[0].BeginEdit(true);

                ((ComboBox)listDGV[0].EditingControl).DroppedDown = true;
            }
            if (e.RowIndex == 12 && e.ColumnIndex == 1)
            {

                listDGV[0].CurrentCell = listDGV[0].Rows[e.RowIndex].Cells[e.ColumnIndex];
                listDGV[0].BeginEdit(true);
                ComboBox comboBox = (ComboBox)listDGV[0].EditingControl;
                comboBox.Width = 300;
                comboBox.DroppedDown = true;
            }
            if (e.RowIndex == 13 && e.ColumnIndex == 1)
            {

                listDGV[0].CurrentCell = listDGV[0].Rows[e.RowIndex].Cells[e.ColumnIndex];
                listDGV[0].BeginEdit(true);
                ComboBox comboBox = (ComboBox)listDGV[0].EditingControl;
                comboBox.Width = 300;
                comboBox.DroppedDown = true;
            }
            else
            {
                // This else pairs only with the row 13 test. Every other click, including clicks
                // on the rows handled above, reaches here, which begins editing the current cell
                // without selecting its text.
                listDGV[0].BeginEdit(false);
            }
        }

        /// <summary>
        /// Writes the chassis text to the recipe on every change, so it needs no separate save
        /// step.
        /// </summary>
        private void tbxTextBox_TextChanged(object sender, EventArgs e)
        {
            recipeSingleton.getRecipe().Nchassis.SetLabelCheck = tbxInfosModelo.Text;
        }
        /// <summary>
        /// Builds the single grid with three fill columns, Min Value, Value and Max Value, at
        /// indices 0, 1 and 2 of every row. Sorting, resizing and adding or deleting rows by the
        /// user are all off, so row indices stay as listingVariables created them.
        /// </summary>
        private void createDGVs()
        {
            listDGV.Clear();
            for (int i = 0; i < 1; ++i)
            {
                listDGV.Add(new DataGridView());
                listDGV[i].Enabled = true;
                listDGV[i].Visible = true;
                listDGV[i].Dock = DockStyle.Fill;
                listDGV[i].Name = string.Format("dgv{0}", i);
                listDGV[i].Font = new Font("Arial", 18, FontStyle.Bold);
                listDGV[i].BackgroundColor = this.BackColor;
                // Two EditingControlShowing handlers run: this one wires the tire combo, and the
                // lambda below prepares text boxes.
                listDGV[i].EditingControlShowing += Dgv_EditingControlShowing;
                // Rechecks for newly added tire models each time the mouse enters the grid.
                listDGV[i].MouseEnter += DGV_MouseHover;

                listDGV[i].Columns.Add("Min Value", "Minimo");
                listDGV[i].Columns.Add("Value", "Valor");
                listDGV[i].Columns.Add("Max Value", "Maximo");
                listDGV[i].RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                listDGV[i].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                foreach (DataGridViewColumn i2 in listDGV[i].Columns)
                {

                    i2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    i2.SortMode = DataGridViewColumnSortMode.NotSortable;

                }
                listDGV[i].AllowUserToResizeColumns = false;
                listDGV[i].AllowUserToResizeRows = false;
                listDGV[i].AllowUserToAddRows = false;
                listDGV[i].AllowUserToDeleteRows = false;

                listDGV[i].AllowUserToAddRows = false;
                listDGV[i].AllowUserToDeleteRows = false;
                listDGV[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                listDGV[i].MultiSelect = false;
                // Writes the edited row back to the recipe. Int cells already hold parsed ints and
                // are cast directly. A value whose text is empty is not stored; instead, a message
                // gives the 1-based row and column. For example, a cleared max in row index 2
                // reports Linha 3, Coluna 3.
                listDGV[i].CellEndEdit += (sender, e) =>
                {
                    // Rows are matched by header text, not index, so a header renamed in
                    // DispModels or in listingVariables must still match the comparisons here and
                    // the tooltip texts.
                    string type = listDGV[0].Rows[e.RowIndex].HeaderCell.Value.ToString();

                    if (type == DispModels.TestTypeStr[0]) //VOLTAGE
                    {
                        // Both limits are rewritten from the row, whichever of the two was edited.
                        if ((listDGV[0].Rows[e.RowIndex].Cells[0].Value.ToString()) != "")
                            recipeSingleton.getRecipe().Voltage.MinValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[0].Value;
                        else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 1), "ERRO!!");

                        if ((listDGV[0].Rows[e.RowIndex].Cells[2].Value.ToString()) != "")
                            recipeSingleton.getRecipe().Voltage.MaxValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[2].Value;
                        else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 3), "ERRO!!");
                    }

                    else if (type == DispModels.TestTypeStr[1]) //SPEED
                    {
                        if ((listDGV[0].Rows[e.RowIndex].Cells[0].Value.ToString()) != "")
                            recipeSingleton.getRecipe().Speed.MinValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[0].Value;
                        else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 1), "ERRO!!");

                        if ((listDGV[0].Rows[e.RowIndex].Cells[2].Value.ToString()) != "")
                            recipeSingleton.getRecipe().Speed.MaxValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[2].Value;
                        else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 3), "ERRO!!");
                    }

                    else if (type == DispModels.TestTypeStr[2]) //PRESSURE
                    {
                        // This row starts empty, so a cell never filled holds null.
                        if (Convert.ToString(listDGV[0].Rows[e.RowIndex].Cells[0].Value) != "")
                            recipeSingleton.getRecipe().Pressure.MinValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[0].Value;
                        else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 1), "ERRO!!");

                        if (Convert.ToString(listDGV[0].Rows[e.RowIndex].Cells[2].Value) != "")
                            recipeSingleton.getRecipe().Pressure.MaxValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[2].Value;
                        else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 3), "ERRO!!");
                    }

                    else if (type == "Dentes R. Fônica") //DENTES
                    {
                        if ((listDGV[0].Rows[e.RowIndex].Cells[1].Value.ToString()) != "")
                            recipeSingleton.getRecipe().R_fonica.SetValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[1].Value;
                        else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 2), "ERRO!!");
                    }
                    else if (type == "Modelo de Pneu") //Modelo Roda
                    {
                        // Stores the chosen model name and its CSV diameter through ID, taken
                        // from the name in the cell as when the screen is built.
                        recipeSingleton.getRecipe().Model_Roda = (string)(listDGV[0].Rows[e.RowIndex].Cells[1].Value);
                        ID = DGVCbxs.Items.IndexOf(recipeSingleton.getRecipe().Model_Roda);
                        recipeSingleton.getRecipe().D_Roda.SetValueCheck = mpcsv.ReadDiameter(ID);

                    }
                    else if (modelSingleton.getModel().DeviceName.Equals("TS"))
                    {

                        // Trailer rows are matched only for the TS device. Text rows such as
                        // manufacturer and chassis store the cell text as typed.
                        if (type == DispModels.TSTestTypeStr[0]) //FABRICANTE
                        {
                            recipeSingleton.getRecipe().Manufacturer.SetLabelCheck = (string)(listDGV[0].Rows[e.RowIndex].Cells[1].Value);
                        }

                        else if (type == DispModels.TSTestTypeStr[1]) //N° CHASSIS
                        {
                            recipeSingleton.getRecipe().ChassisInfo = (string)(listDGV[0].Rows[e.RowIndex].Cells[1].Value);
                        }

                        else if (type == DispModels.TSTestTypeStr[2]) //CG CAR MIN
                        {
                            if ((listDGV[0].Rows[e.RowIndex].Cells[1].Value.ToString()) != "")
                                recipeSingleton.getRecipe().LoadedCG.SetValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[1].Value;
                            else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 2), "ERRO!!");
                        }

                        else if (type == DispModels.TSTestTypeStr[3]) //CG SEM CAR MIN
                        {
                            if ((listDGV[0].Rows[e.RowIndex].Cells[1].Value.ToString()) != "")
                                recipeSingleton.getRecipe().UnloadedCG.SetValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[1].Value;
                            else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 2), "ERRO!!");
                        }
                        else if (type == DispModels.TSTestTypeStr[4]) //LARGURA
                        {
                            if ((listDGV[0].Rows[e.RowIndex].Cells[1].Value.ToString()) != "")
                                recipeSingleton.getRecipe().Width.SetValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[1].Value;
                            else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 2), "ERRO!!");
                        }
                        else if (type == DispModels.TSTestTypeStr[5]) //ALTURA
                        {
                            if ((listDGV[0].Rows[e.RowIndex].Cells[1].Value.ToString()) != "")
                                recipeSingleton.getRecipe().Height.SetValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[1].Value;
                            else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 2), "ERRO!!");
                        }
                        else if (type == DispModels.TSTestTypeStr[6]) //COMPRIMENTO
                        {
                            if ((listDGV[0].Rows[e.RowIndex].Cells[1].Value.ToString()) != "")
                            {
                                recipeSingleton.getRecipe().Length.SetValueCheck = (int)listDGV[0].Rows[e.RowIndex].Cells[1].Value;
                            }
                            else MessageBox.Show(string.Format("Valor nulo ou inválido, Linha: {0}, Coluna: {1} ", e.RowIndex + 1, 2), "ERRO!!");
                        }
                        else if (type == DispModels.TSTestTypeStr[7]) //TIPO SUSPENSAO
                        {
                            // GetIndex is the position of the chosen label among the shared
                            // combo's items: for example, 0 for the first suspension type, or -1
                            // if the label is not listed.
                            recipeSingleton.getRecipe().SuspensionType.SetLabelCheck = (string)(listDGV[0].Rows[e.RowIndex].Cells[1].Value);
                            recipeSingleton.getRecipe().SuspensionType.GetIndex = DGVCbxsSus.Items.IndexOf(DGVCbxsSus.Value);
                        }

                        else if (type == DispModels.TSTestTypeStr[8]) //IMPLEMENTO
                        {
                            recipeSingleton.getRecipe().ImplementType.SetLabelCheck = (string)(listDGV[0].Rows[e.RowIndex].Cells[1].Value);
                            recipeSingleton.getRecipe().ImplementType.GetIndex = DGVCbxsImp.Items.IndexOf(DGVCbxsImp.Value);
                        }

                        else if (type == DispModels.TSTestTypeStr[9]) //NIVEL SEGURANCA
                        {
                            recipeSingleton.getRecipe().SecurityType.SetLabelCheck = (string)(listDGV[0].Rows[e.RowIndex].Cells[1].Value);
                            recipeSingleton.getRecipe().SecurityType.GetIndex = DGVCbxsSec.Items.IndexOf(DGVCbxsSec.Value);
                        }
                    }



                };
                // The grid reuses its editing text box across cells, so the key handler is removed
                // before it is added, keeping exactly one subscription. A shown 0 is cleared so
                // the operator types a fresh value instead of appending to it.
                listDGV[i].EditingControlShowing += (sender, e) =>
                {

                    TextBox textBox = e.Control as TextBox;
                    if (textBox != null)
                    {
                        if (textBox.Text == "0")
                            textBox.Text = "";

                        textBox.KeyPress -= validateKeyPress;
                        textBox.KeyPress += validateKeyPress;

                    }

                };




            }

        }

        /// <summary>
        /// Sets the header tooltip of a row with a value by matching its header text. This runs on
        /// every cell format, so the same text is assigned again and again without visible effect.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells raise this too, with row index -1, and have no row to look up.
            if (e.Value != null && e.RowIndex >= 0)
            {
                string txtValue = listDGV[0].Rows[e.RowIndex].HeaderCell.Value?.ToString();// Convert the value to a string
                // These texts must equal the DispModels.TSTestTypeStr headers exactly; a row whose
                // header matches none of them keeps no tooltip.
                if (txtValue.Equals("Fabricante"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Nome do fabricante";
                }
                else if (txtValue.Equals("N° Chassis"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Número do chassi";
                }
                else if (txtValue.Equals("CG Carregado(mm)"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Centro de massa quando o Reboque/Semirreboque estiver carregado";
                }
                else if (txtValue.Equals("CG Sem Carga(mm)"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Centro de massa quando o Reboque/Semirreboque estiver sem carga (vazio)";
                }
                else if (txtValue.Equals("Altura(mm)"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Extremidade máxima superior do Reboque/Semirreboque até o piso (sem carga)";
                }
                else if (txtValue.Equals("Largura(mm)"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Extremidade máxima lateral do Reboque/Semirreboque";
                }
                else if (txtValue.Equals("Comprimento(mm)"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Extremidade máxima dianteira até a extremidade máxima traseira do Reboque/Semirreboque";
                }
                else if (txtValue.Equals("Tipo de Suspensão"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Modelo da Suspensão do Reboque/Semirreboque";
                }

                else if (txtValue.Equals("Tipo de Implemento + Config dos Eixos"))
                {

                    listDGV[0].Rows[e.RowIndex].HeaderCell.ToolTipText = "Modelo do Reboque/Semirreboque + Configuração dos eixos conforme PBT do Reboque/Semirreboque";
                }

            }
        }

        /// <summary>
        /// When tireADD is set on the shared tire, adds each CSV model not yet in the combo and
        /// clears the flag. If the placeholder was showing, the newly added model replaces it and
        /// becomes the recipe's model, with the diameter of CSV index 0.
        /// </summary>
        private void DGV_MouseHover(object sender, EventArgs e)
        {
            if (tireSingleton.getTire().tireADD)
            {
                foreach (string item in mpcsv.ReadModels())
                {
                    if (!DGVCbxs.Items.Contains(item))
                    {
                        DGVCbxs.Items.Add(item);
                        tireSingleton.getTire().tireADD = false;
                        listDGV[0].Rows[0].Cells[0].Selected = true;
                        if (DGVCbxs.Items.Contains("Adicione"))
                        {
                            DGVCbxs.Items.Remove("Adicione");
                            DGVCbxs.Value = item;
                            recipeSingleton.getRecipe().Model_Roda = item;
                            recipeSingleton.getRecipe().D_Roda.SetValueCheck = mpcsv.ReadDiameter(0);

                        }

                    }

                }
            }

            // Repaints so the changed combo items show at once.
            this.Refresh();
        }
        /// <summary>
        /// Only the tire cell (row 1, column 1) gets the selection handler; the other combos take
        /// their value only at CellEndEdit. Removing and then adding keeps one subscription on the
        /// reused editor.
        /// </summary>
        private void Dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox != null && listDGV[0].CurrentCell.ColumnIndex == 1 && listDGV[0].CurrentCell.RowIndex == 1)
            {
                comboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged; // Remova o manipulador de evento existente
                comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged; // Adicione o novo manipulador de evento

            }
        }
        /// <summary>
        /// Focused skips selection changes made while the editor has no focus, such as during its
        /// setup. Picking the third item sets ID to 2; CellEndEdit takes ID again from the cell.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null && comboBox.Focused && comboBox.SelectedItem != null)
            {
                string selectedItem = (string)(comboBox.SelectedItem);
                DGVCbxs.Value = selectedItem;

                ID = DGVCbxs.Items.IndexOf(selectedItem);
                DGVCbxs.ReadOnly = false;
            }

        }
        #region Verificação primeira linha
        /// <summary>
        /// Filters keys typed into grid text boxes; combo cells use a ComboBox editor, so they
        /// never reach this. Control keys such as Backspace always pass, so an overlong value can
        /// still be shortened.
        /// </summary>
        private void validateKeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            int maxLength32 = 32;
            int maxLength4 = 4;
            int maxLength5 = 5;

            // CurrentCell is the cell being edited, and its ValueType was set in listingVariables:
            // string cells accept up to 32 characters.
            if (listDGV[0].CurrentCell.ValueType == typeof(string))
            {
                if (textBox.Text.Length >= maxLength32 && !char.IsControl(e.KeyChar))
                {
                    e.Handled = true; // Ignorar a entrada da tecla
                    return;
                }

            }
            else if (listDGV[0].CurrentCell.ValueType == typeof(int))
            {
                // Int cells accept up to 4 characters, except row 10 (length), which accepts 5,
                // and only digits. For example, with 1234 in the width row another digit is
                // refused, while the length row accepts 12345 and refuses a sixth.
                if (listDGV[0].CurrentCell.RowIndex != 10)
                {
                    if (textBox.Text.Length >= maxLength4 && !char.IsControl(e.KeyChar))
                    {
                        e.Handled = true; // Ignorar a entrada da tecla
                    }

                }
                else if (textBox.Text.Length >= maxLength5 && !char.IsControl(e.KeyChar)) //Validacao entrada de dados de comprimento
                {
                    e.Handled = true; // Ignorar a entrada da tecla
                }

                // Permitir apenas números inteiros ou teclas de controle
                if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                {
                    e.Handled = true; // Ignorar a entrada da tecla
                }

            }
        }
        #endregion
    }
}
