/*
 * Builds a parameter panel with two grids of value and unit columns, one for braking module data
 * and one for trailer data, each under a title label. Each row gets its header and unit from
 * parallel label and unit arrays, and listValues writes a fixed value by matching the header text.
 * The constructor creates controls, fills the grids, makes the title labels and places everything,
 * then connects to the device if needed. The parameters button reconnects and asks the model for
 * the odometer. SetFonicaRadius turns the recipe's wheel diameter and tone-wheel radius into a
 * percentage byte and sends it through the model's SetRadius.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace EOL_Win
{
    /// <summary>
    /// Parameter screen drawn into a single-column TableLayoutPanel added to the container given to
    /// the base class; it uses both the shared model and the shared recipe.
    /// </summary>
    class panelDispTSABS : panelsManager
    {
        TableLayoutPanel tlpRecursos;
        List<Button> listBtns;
        List<TextBox> listTxtBox;
        List<Label> listLblsvalues;
        List<Label> listModel;
        List<DataGridView> listDGV;
        List<ComboBox> listCbx;

        /// <summary>
        /// Holds one entry, so createButtons builds a single button, index 0, wired to
        /// Get_Param_Click.
        /// </summary>
        string[] txtBtns = { "Pegar Parametros" };
        string[] txtModel = { "ABS", "TS" };
        /// <summary>
        /// Parallel to txtLblunABS: entry j of each names row j of the first grid and its unit, so
        /// both arrays must keep the same length and order.
        /// </summary>
        string[] txtLblvariablesABS = { "Modelo", "Odômetro", "Bateria", "Raio" };
        /// <summary>
        /// Parallel to txtLblunTS for the second grid, with ten entries in matching order.
        /// </summary>
        string[] txtLblvariablesTS = { "Fabricante", "N° Chassis", "CG Carregado", "CG Sem carga", "Altura", "Largura", "Comprimento", "Tipo de Suspensão", "Tipo Implemento", "Config dos Eixos" };
        string[] txtLblunABS = { " ", "km", "V", "mm" };
        string[] txtLblunTS = { " ", " ", "mm", "mm", "mm", "mm", "mm", " ", " ", " " };
        string[] txtBox = { "Raio" };
        /// <summary>
        /// createComboBox builds one combo box per entry and uses the entry as its Name, so names
        /// can repeat.
        /// </summary>
        string[] nameCbx = { " ", " ", " ", " ", "val 1", " " };
        ASCIISerialMessageSenderReceiver serialPortHandler;
        private readonly ModelSingleton modelSingleton = ModelSingleton.Instance;
        private readonly RecipeSingleton recipeSingleton = RecipeSingleton.Instance;
        /// <summary>
        /// setLabelsValue creates the title labels in listModel, which mountLayout reads by index,
        /// so it must run before mountLayout. createDGV must likewise run before listValues. The
        /// connection attempt comes last and is not followed by any read.
        /// </summary>
        public panelDispTSABS(Panel container) : base(container)
        {
            //Colocando na container o tableLayout
            tlpRecursos = new TableLayoutPanel();
            listBtns = new List<Button>();
            listTxtBox = new List<TextBox>();
            listLblsvalues = new List<Label>();
            listDGV = new List<DataGridView>();
            listCbx = new List<ComboBox>();
            listModel = new List<Label>();

            //Definindo o container
            container.Controls.Add(tlpRecursos);

            //Criação das variáveis
            createButtons();
            configurePanel();
            createTxtBox();
            createComboBox();
            createDGV();
            listValues();
            setLabelsValue();
            mountLayout();

            if (!modelSingleton.getModel().GetStatusCommunication())
                modelSingleton.getModel().connect();

        }
        /// <summary>
        /// Sets one full-width column and five rows at 10, 30, 10, 40 and 10 percent. These hold
        /// the first title, the first grid, the second title, the second grid and the button.
        /// </summary>
        void configurePanel()
        {
            //Configurar layout principal
            tlpRecursos.Dock = DockStyle.Fill;
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
        }
        void mountLayout()
        {
            tlpRecursos.Controls.Add(listModel[0], 0, 0);
            tlpRecursos.Controls.Add(listModel[1], 0, 2);

            tlpRecursos.Controls.Add(listDGV[0], 0, 1);
            tlpRecursos.Controls.Add(listDGV[1], 0, 3);
            tlpRecursos.Controls.Add(listBtns[0], 0, 4);
        }
        /// <summary>
        /// Adds one row per label to each grid, with the label as row header and the unit in cell
        /// 1. It then puts a fixed value in cell 0 by matching the header text.
        /// </summary>
        void listValues()
        {
            for (int i = 0; i < listDGV.Count; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < txtLblvariablesABS.Length; j++)
                    {
                        //adicionar as variáveis na dgv
                        listDGV[i].Rows.Add();
                        listDGV[i].Rows[j].HeaderCell.Value = txtLblvariablesABS[j];
                        listDGV[i].Rows[j].Cells[1].Value = txtLblunABS[j];
                        listDGV[i].Rows[j].Cells[0].ValueType = typeof(int);
                        listDGV[i].Rows[j].Cells[0].Style.BackColor = Color.White;
                        listDGV[i].Rows[j].Cells[1].Style.BackColor = Color.White;


                        // Both cells are read-only, so the shown values cannot be edited on this
                        // screen.
                        listDGV[i].Rows[j].Cells[0].ReadOnly = true;
                        listDGV[i].Rows[j].Cells[1].ReadOnly = true;

                        // A header that matches no case leaves cell 0 empty, so renaming a label
                        // here also requires changing the matching case text.
                        switch (txtLblvariablesABS[j])
                        {
                            case "Modelo":
                                listDGV[i].Rows[j].Cells[0].Value = "4S_2M";
                                break;
                            case "Odômetro":
                                listDGV[i].Rows[j].Cells[0].Value = "100";
                                break;
                            case "Bateria":
                                listDGV[i].Rows[j].Cells[0].Value = "24";
                                break;
                            case "Raio":
                                listDGV[i].Rows[j].Cells[0].Value = "108";
                                break;
                        }
                    }

                }
                else if (i == 1)
                {
                    for (int j = 0; j < txtLblvariablesTS.Length; j++)
                    {
                        //adicionar as variáveis na dgv
                        listDGV[i].Rows.Add();
                        listDGV[i].Rows[j].HeaderCell.Value = txtLblvariablesTS[j];
                        listDGV[i].Rows[j].Cells[1].Value = txtLblunTS[j];
                        listDGV[i].Rows[j].Cells[0].ValueType = typeof(int);
                        listDGV[i].Rows[j].Cells[0].Style.BackColor = Color.White;
                        listDGV[i].Rows[j].Cells[1].Style.BackColor = Color.White;

                        listDGV[i].Rows[j].Cells[0].ReadOnly = true;
                        listDGV[i].Rows[j].Cells[1].ReadOnly = true;

                        switch (txtLblvariablesTS[j])
                        {
                            case "Fabricante":
                                listDGV[i].Rows[j].Cells[0].Value = "Vorle";
                                break;
                            case "N° Chassis":
                                listDGV[i].Rows[j].Cells[0].Value = "8008135";
                                break;
                            case "CG Carregado":
                                listDGV[i].Rows[j].Cells[0].Value = "3000";
                                break;
                            case "CG Sem carga":
                                listDGV[i].Rows[j].Cells[0].Value = "2500";
                                break;
                            case "Altura":
                                listDGV[i].Rows[j].Cells[0].Value = "6000";
                                break;
                            case "Largura":
                                listDGV[i].Rows[j].Cells[0].Value = "3500";
                                break;
                            case "Comprimento":
                                listDGV[i].Rows[j].Cells[0].Value = "20000";
                                break;
                            case "Tipo de Suspensão":
                                listDGV[i].Rows[j].Cells[0].Value = "Mecânica";
                                break;
                            case "Tipo Implemento":
                                listDGV[i].Rows[j].Cells[0].Value = "Semirreboque";
                                break;
                            case "Config dos Eixos":
                                listDGV[i].Rows[j].Cells[0].Value = "1+1";
                                break;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Clears the list, then builds two grids with a value column and a unit column. Row
        /// headers widen to fit their text, and columns share the width equally and cannot be
        /// sorted, resized or reordered.
        /// </summary>
        void createDGV()
        {
            listDGV.Clear();
            for (int i = 0; i < 2; i++)
            {
                listDGV.Add(new DataGridView());
                listDGV[i].Enabled = true;
                listDGV[i].Visible = true;
                listDGV[i].BackgroundColor = Color.White;

                listDGV[i].Dock = DockStyle.Fill;
                listDGV[i].Name = "dgv[i]";
                // The column is created with a blank header and then given its visible header
                // text, so "Values" and "Unit" serve only as column names.
                listDGV[i].Columns.Add("Values", " ");
                listDGV[i].Columns[0].HeaderCell.Value = "Valores";
                listDGV[i].Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                listDGV[i].Columns.Add("Unit", " ");
                listDGV[i].Columns[1].HeaderCell.Value = "Unidades";
                listDGV[i].Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                //tamanho
                listDGV[i].RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                listDGV[i].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                foreach (DataGridViewColumn column in listDGV[i].Columns)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                //não permitir edição
                listDGV[i].AllowUserToAddRows = false;
                listDGV[i].AllowUserToResizeRows = false;
                listDGV[i].AllowUserToResizeColumns = false;
                listDGV[i].AllowUserToDeleteRows = false;
                listDGV[i].AllowUserToOrderColumns = false;

                listDGV[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                //Selecionar uma linha por vez
                listDGV[i].MultiSelect = false;
            }
        }
        /// <summary>
        /// Handlers are attached by index in the switch: index 0 gets Get_Param_Click and index 1
        /// gets Send_Param_Click.
        /// </summary>
        void createButtons()
        {
            for (int i = 0; i < txtBtns.Length; i++)
            {
                listBtns.Add(new Button());
                listBtns[i].Enabled = true;
                listBtns[i].Visible = true;
                listBtns[i].FlatStyle = FlatStyle.Popup;
                listBtns[i].BackColor = Color.FromArgb(180, 0, 100, 255);
                listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[i].Font = new Font("Arial", 11, FontStyle.Bold);
                listBtns[i].Size = new Size(150, 50);
                listBtns[i].Dock = DockStyle.Top;
                listBtns[i].Text = txtBtns[i];
                listBtns[i].Name = string.Format("btn{0}", i);

                switch (i)
                {
                    // identificar o botão pelo index
                    case 0:
                        listBtns[i].Click += Get_Param_Click;
                        break;
                    case 1:
                        listBtns[i].Click += Send_Param_Click;
                        break;
                }
            }
        }
        /// <summary>
        /// The first loop writes device readings by position into listLblsvalues. Index 3 writes to
        /// the text box instead and shows twice getWheelRadius, so a radius of 54 shows as 108.
        /// </summary>
        void setLabelsValue()
        {
            //Colocar o valor para as labels novas
            for (int i = 0; i < listLblsvalues.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        listLblsvalues[i].Text = modelSingleton.getModel().getNameDevice();
                        break;
                    case 1:
                        listLblsvalues[i].Text = modelSingleton.getModel().getOdometer().ToString();
                        break;
                    case 2:
                        listLblsvalues[i].Text = modelSingleton.getModel().getVoltage().ToString();
                        break;
                    case 3:
                        listTxtBox[0].Text = (modelSingleton.getModel().getWheelRadius() * 2).ToString();
                        break;
                }
            }

            //Configurar a label Model 
            for (int i = 0; i < txtModel.Length; i++)
            {
                listModel.Add(new Label());
                listModel[i].Enabled = true;
                listModel[i].Visible = true;
                listModel[i].Dock = DockStyle.Fill;
                listModel[i].Font = new Font("Arial", 20, FontStyle.Bold);
                listModel[i].TextAlign = ContentAlignment.MiddleCenter;
                switch (i)
                {
                    case 0:
                        listModel[i].Text = txtModel[0];
                        break;
                    case 1:
                        listModel[i].Text = txtModel[1];
                        break;
                }
            }

        }
        /// <summary>
        /// Creates one text box per txtBox entry; the only box is named "Raio" and is the one
        /// setLabelsValue fills.
        /// </summary>
        private void createTxtBox()
        {
            //Criar textBox
            for (var i = 0; i < txtBox.Length; i++)
            {
                listTxtBox.Add(new TextBox());
                listTxtBox[i].Enabled = true;
                listTxtBox[i].Visible = true;
                listTxtBox[i].Dock = DockStyle.Top;
                listTxtBox[i].Font = new Font("Arial", 12, FontStyle.Bold);
                listTxtBox[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listTxtBox[i].Name = txtBox[i];
                listTxtBox[i].TextAlign = HorizontalAlignment.Center;
            }
        }
        /// <summary>
        /// Every combo box gets the same SelectedIndexChanged handler, which only casts the sender.
        /// </summary>
        private void createComboBox()
        {
            //Criar comboBox
            for (var i = 0; i < nameCbx.Length; i++)
            {
                listCbx.Add(new ComboBox());
                listCbx[i].Enabled = true;
                listCbx[i].Visible = true;
                listCbx[i].Dock = DockStyle.Top;
                listCbx[i].Font = new Font("Arial", 12, FontStyle.Bold);
                listCbx[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listCbx[i].Name = nameCbx[i];

                listCbx[i].SelectedIndexChanged += CBX_SelectedIndexChanged;
            }
        }
        /// <summary>
        /// Connects if the model reports no connection. If the check or the connect throws, connect
        /// is called once more with no handler around it, so a second failure propagates out of the
        /// click. The odometer is then read from the model, but this handler updates no control
        /// with it.
        /// </summary>
        private void Get_Param_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!modelSingleton.getModel().GetStatusCommunication())
                    modelSingleton.getModel().connect();
            }
            catch
            {
                //cant connect?? w8, retry
                modelSingleton.getModel().connect();
            }

            modelSingleton.getModel().getOdometer();
        }
        /// <summary>
        /// Shows a message box when SetFonicaRadius reports that the model's SetRadius returned
        /// false.
        /// </summary>
        private void Send_Param_Click(object sender, System.EventArgs e)
        {
            if(!SetFonicaRadius())
                MessageBox.Show("Error setting radius. Try restoring factory settings"); 
        }

        private void CBX_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Computes (D_Roda / 2 * 100) / R_fonica, which is half the recipe diameter as a
        /// percentage of the tone-wheel radius. With 216 and 108 this gives 108 * 100 / 108 = 100.
        /// Any exception while reading the recipe or computing leaves entry at 0, so SetRadius then
        /// receives 0.
        /// </summary>
        private bool SetFonicaRadius()
        {
            //calculates the % of current wheel radius 
            float entry = 0;
            try
            {
                entry = ((recipeSingleton.getRecipe().D_Roda.SetValueCheck / 2
                * 100) / recipeSingleton.getRecipe().R_fonica.SetValueCheck);
            }
            catch
            {
                entry = 0;
            }

            // The cast to byte drops any fraction, so 99.7 becomes 99. The result can only carry
            // values from 0 to 255.
            return modelSingleton.getModel().SetRadius((byte)entry);
        }
    }
}
