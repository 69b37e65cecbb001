/*
 * Two Windows Forms screens share device state through ModelSingleton and RecipeSingleton.
 * panelDispModels lets the operator choose a device type and then a variant. Each change swaps the
 * model object held by ModelSingleton and copies its DeviceName into the current recipe. Clicking
 * any of its combo boxes disconnects the device and resets both singletons. panelDispABS works on
 * whatever model that selection left behind: it connects if needed, reads name, odometer, voltage
 * and wheel radius into a grid, and can send a tone-wheel radius computed from the recipe as a
 * single byte.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalroLor.KLine;


namespace EOL_Win
{
    /// <summary>
    /// Device selection screen: a type combo box, per-type variant combo boxes that start hidden,
    /// and a connect button. Every selection replaces the model stored in ModelSingleton, which
    /// later screens read.
    /// </summary>
    class panelDispModels : panelsManager
    {
        private TableLayoutPanel tlpRecursos;
        private List<Button> listBtns = new List<Button>();
        /// <summary>
        /// These lists are indexed in parallel with txtBtns, nameCbxs and txtLbl, so the same index
        /// always refers to the matching label and combo box.
        /// </summary>
        private List<ComboBox> listCbxs = new List<ComboBox>();
        private List<Label> listLbls = new List<Label>();

        Models listModels = new Models();
        /// <summary>
        /// Only receives DeviceType flags from CBX_SelectedIndexChanged. It is a separate object
        /// from the model held by ModelSingleton, and the connect and read calls never use it.
        /// </summary>
        DispModels menusw = new DispModels();

        //variaveis de recebimento
        private const int _rows = 3; //LINHAS
        private const int _columns = 4; //COLUNAS
        private bool teste = false;

        //Labels e Unidades
        private string[] txtBtns = { "Iniciar Comunicação" };
        /// <summary>
        /// This order fixes the listCbxs indices used everywhere below: 0 is the type selector, 1
        /// the ABS variant, 2 the TS variant and 3 the EBS variant. txtLbl gives the labels in the
        /// same order.
        /// </summary>
        private string[] nameCbxs = { "cbxModels", "cbxABS", "cbxTS", "cbxEBS" };
        private string[] txtLbl = { "Modelo", "Modelo ABS", "Modelo TS", "Modelo EBS" };

        //singleton
        private ModelSingleton modelSingleton = ModelSingleton.Instance;
        private RecipeSingleton recipeSingleton = RecipeSingleton.Instance;
        private List<Label> listVar = new List<Label>();
        private ASCIISerialMessageSenderReceiver serialPortHandler;
        private GalroLor.KLine.RaltenorABS raltenorABS;

        /// <summary>
        /// The controls must exist before configurePanel and mountLayout index them.
        /// selectExistingModel runs last because it sets SelectedIndex on combo boxes that
        /// createComboBox has already filled.
        /// </summary>
        public panelDispModels(Panel container) : base(container)
        {
            this.tlpRecursos = new TableLayoutPanel();
            raltenorABS = new RaltenorABS(serialPortHandler);
            listVar = new List<Label>();

            container.Controls.Add( this.tlpRecursos);
            createButtons();
            createComboBox();
            createLabels();

            configurePanel();
            mountLayout();
            selectExistingModel();
        }

        /// <summary>
        /// Restores the combo selections from the model that ModelSingleton already holds. For
        /// example, DeviceName "ABS4S_2M" selects type index 1 and ABS variant index 2. Every
        /// assignment raises CBX_SelectedIndexChanged: while connected, that handler only copies
        /// DeviceName into the recipe; while disconnected, it rebuilds the model from the new
        /// selection. A type other than "ABS" or "TS", or an unlisted ABS name, leaves the combo
        /// boxes as createComboBox set them.
        /// </summary>
        private void selectExistingModel()
        {
                string model = modelSingleton.getModel().DeviceModelName;
            switch (model){
                case "ABS":
                    string deviceName = modelSingleton.getModel().DeviceName;
                    switch (deviceName){
                        case "ABS2S_2M":
                            // The type is set before the variant. The type change first shows the
                            // ABS combo box, and the variant change then fires the handler again
                            // with the right variant.
                            listCbxs[0].SelectedIndex = 1;
                            listCbxs[1].SelectedIndex = 1;
                            break;
                        case "ABS4S_2M":
                            listCbxs[0].SelectedIndex = 1;
                            listCbxs[1].SelectedIndex = 2;
                            break;
                        case "ABS4S_3M":
                            listCbxs[0].SelectedIndex = 1;
                            listCbxs[1].SelectedIndex = 3;
                            break;
                    }
                    break;
                // The TS variant is selected by DeviceName, read before the type change replaces
                // the model.
                case "TS":
                    string tsName = modelSingleton.getModel().DeviceName;
                    listCbxs[0].SelectedIndex = 2;
                    listCbxs[2].SelectedItem = tsName;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Configura o Layout da Tela de Recursos
        /// </summary>
        private void configurePanel(){
            this.tlpRecursos.Dock = DockStyle.Fill;
            //Set de colunas

            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));

            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 100));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.AutoSize));

        }

        /// <summary>
        /// Monta o Layout da Tela de recursos
        /// </summary>
        private void mountLayout(){
           // The connect button sits in the auto-sized last row (5). The empty listVar label sits
           // next to it in column 3.
           this.tlpRecursos.Controls.Add( this.listBtns[0],2, 5 );
           
           this.tlpRecursos.Controls.Add( this.listLbls[0], 1, 2 );
           this.tlpRecursos.Controls.Add( this.listCbxs[0], 2, 2);
           this.tlpRecursos.Controls.Add(listVar[0], 3, 5);

            // All variant labels and combo boxes go into the same cells of row 4. Which one the
            // operator sees depends only on the Visible flags toggled by CBX_SelectedIndexChanged.
            for (int i = 1; i < txtLbl.Length; i++)
            {
                this.tlpRecursos.Controls.Add(this.listLbls[i], 1, 4);
                this.tlpRecursos.Controls.Add(this.listCbxs[i], 2, 4);             
            }
        }

        /// <summary>
        /// Cria botões.
        /// </summary>
        private void createButtons(){
            // One button is made per txtBtns entry, and all of them use Start_Click. Start_Click
            // acts only when the sender is listBtns[0].
            for( int i = 0 ; i < txtBtns.Length; i++){
                listBtns.Add(new Button());

                this.listBtns[i].Enabled = true;
                this.listBtns[i].Visible = true;
                this.listBtns[i].FlatStyle = FlatStyle.Popup;
                this.listBtns[i].BackColor = Color.FromArgb(180, 0 , 100, 255);
                this.listBtns[i].ForeColor = Color.FromArgb( 255, 255 , 255, 255);
                this.listBtns[i].Font = new Font("Arial",20, FontStyle.Bold);
                this.listBtns[i].Size = new Size(200,80);
                this.listBtns[i].Dock = DockStyle.Top;
                this.listBtns[i].Text = txtBtns[i];
                this.listBtns[i].Name  = string.Format("btn{0}",i);
                this.listBtns[i].Click += new EventHandler(this.Start_Click);
            }
        }

        /// <summary>
        /// Cria CBX's
        /// </summary>
        private void createComboBox()
        {
            // The handlers are attached before any items are added. Because of that, the
            // SelectedItem assignments further down already raise CBX_SelectedIndexChanged while
            // the panel is being constructed.
            for (int i = 0; i < nameCbxs.Length; i++)
            {
                listCbxs.Add(new ComboBox());

                this.listCbxs[i].Enabled = true;
                this.listCbxs[i].Visible = true;
                this.listCbxs[i].Dock = DockStyle.Fill;
                this.listCbxs[i].Font = new Font("Arial", 20, FontStyle.Bold);
                this.listCbxs[i].ForeColor = Color.FromArgb(255,0, 0, 255);
                this.listCbxs[i].Name = nameCbxs[i];
                this.listCbxs[i].SelectedIndexChanged += new EventHandler(this.CBX_SelectedIndexChanged);
                this.listCbxs[i].Click += new EventHandler(this.CBX_Click);

                // Only the type selector starts enabled and visible. The variant boxes are
                // revealed by the selection handler.
                if (i != 0)
                {
                    this.listCbxs[i].Enabled = false;
                    this.listCbxs[i].Visible = false;
                }

                // Deixa o combobox apenas leitura.
                this.listCbxs[i].DropDownStyle = ComboBoxStyle.DropDownList;
            }

            //Adiciona modelos codigos ao primeiro ComboBox
            foreach (string test in this.listModels.codeModels)
            {
                listCbxs[0].Items.Add(test);
            }

            // In this chained assignment, Text is set to "Nenhum" and the same string is then
            // assigned to SelectedItem. It is selected only if "Nenhum" is one of the codeModels
            // entries.
            this.listCbxs[0].SelectedItem = this.listCbxs[0].Text = "Nenhum";

            // Adiciona modelos ABS ao segundo ComboBox
            foreach (string test in this.listModels.ABSModels)
            {
                this.listCbxs[1].Items.Add(test);
            }
            // Items[0] requires ABSModels to be non-empty, or this line throws. Entry 0 acts as
            // the placeholder that Start_Click refuses to connect with; the TS and EBS lists below
            // follow the same rule.
            this.listCbxs[1].SelectedItem = this.listCbxs[1].Items[0];


            //Adiciona modelos TS ao terceiro ComboBox
            foreach (string test in this.listModels.TSModels)
            {
                this.listCbxs[2].Items.Add(test);
            }

            this.listCbxs[2].SelectedItem = this.listCbxs[2].Items[0];


            // Adiciona modelos EBS ao quarto ComboBox
            foreach (string test in this.listModels.EBSModels)
            {
                this.listCbxs[3].Items.Add(test);
            }
            this.listCbxs[3].SelectedItem = this.listCbxs[3].Items[0];

            // When no device is connected, the type selector is pushed back to "Nenhum" after the
            // lists are filled. The selection handler then hides the variant controls.
            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                this.listCbxs[0].SelectedItem = "Nenhum";
            }

        }

        /// <summary>
        /// Disconecta dispositivo quando usuario entra na tela de seleção de dispositivos.
        /// Qualquer alteração não salva é descartada.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CBX_Click(object sender,EventArgs e){

            // Any click on any combo box first disconnects a connected device; an ABS model also
            // gets endABSCom. This check has to run on the current model before it is replaced
            // below, because the fresh DispModels would not reflect the open connection.
            if (modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().disconnect(); 
                if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
                {
                    modelSingleton.getModel().endABSCom();
                }
            }

            // These resets run on every click, even when nothing was connected. The last-opened
            // file is cleared, a blank model and an empty recipe replace the loaded ones, and the
            // cleared setting is saved to disk.
            frmPai.filename = "";
            Properties.Settings.Default.lastFileOpen = "";
            modelSingleton.setModel(new DispModels());
            recipeSingleton.setRecipe(new RecipeJson());
            Properties.Settings.Default.Save();
            // The model of the selection still shown is built again, for a click that keeps the
            // same item raises no selection event.
            CBX_SelectedIndexChanged(sender, e);

        }

        /// <summary>
        /// Cria Labels
        /// </summary>
        private void createLabels()
        {

            // One label is made per txtLbl entry, and only label 0 starts visible, matching the
            // combo boxes. listVar receives a single empty label, which mountLayout places beside
            // the button.
            for( int i = 0; i < txtLbl.Length ; i++){
                listLbls.Add(new Label());

                this.listLbls[i].Enabled = true;
                this.listLbls[i].Visible = true;
                this.listLbls[i].Dock = DockStyle.Top;
                this.listLbls[i].Font = new Font("Arial", 30, FontStyle.Bold);
                this.listLbls[i].ForeColor = Color.FromArgb(255,0,0,0);
                this.listLbls[i].Text = txtLbl[i];
                this.listLbls[i].Name = string.Format("lbl{0}", i);
                this.listLbls[i].AutoSize = true;
                this.listLbls[i].TextAlign = ContentAlignment.MiddleLeft;
                
                if( i != 0){
                    this.listLbls[i].Enabled = false;
                    this.listLbls[i].Visible = false;
                }
            }
            listVar.Add(new Label());
        }


        /// <summary>
        /// Verifica se dispositivo está conectado; caso contrário inicia a conexão
        /// com o dispositivo escolhido.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Start_Click(object sender , EventArgs e){
            // The handler casts the sender unchecked, so it must only be attached to Button
            // controls, as createButtons does.
            Button btnsender = (Button)sender;
            if (btnsender == this.listBtns[0])
            {
                // A connection is attempted only when type index 1 has a non-placeholder ABS
                // variant, or type index 2 has a non-placeholder TS variant. For example, choosing
                // ABS but leaving its variant at index 0 shows the warning, and any other type
                // index also shows it.
                if ((this.listCbxs[0].SelectedIndex == 1 && this.listCbxs[1].SelectedIndex != 0)
                    || (listCbxs[0].SelectedIndex == 2 && listCbxs[2].SelectedIndex != 0))
                {
                    if (!modelSingleton.getModel().GetStatusCommunication())
                    {
                        // connect acts on whatever model the last selection stored in
                        // ModelSingleton. The variant choice has therefore already decided which
                        // device class is contacted.
                        modelSingleton.getModel().connect();
                    }
                    else
                        MessageBox.Show("O implemento já está conectado!", "ATENÇÃO!!!", MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("Selecione o tipo e modelo de Dispositivo", "Atenção", MessageBoxButtons.OK);
                }
            }
        }


        /// <summary>
        /// Sempre que o dispositivo é alterado no CBX o a variavel com o valor de modelo
        /// de dispositivo nomes e etc é atualizada.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CBX_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedModel = this.listCbxs[0].GetItemText(this.listCbxs[0].SelectedItem);

            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                for (int i = 0; i < txtLbl.Length; i++)
                {
                    // With "Nenhum" as the type, every variant label and combo box is hidden,
                    // whatever its index.
                    if ((selectedModel == "Nenhum") && (i != 0))
                    {
                        if (this.listCbxs.Count >= i && this.listLbls.Count >= i)
                        {
                            this.listCbxs[i].Enabled = false;
                            this.listCbxs[i].Visible = false;
                            this.listLbls[i].Enabled = false;
                            this.listLbls[i].Visible = false;
                        }
                        // A blank BasicRaltenor is installed only when ModelSingleton holds no
                        // model.
                        if (modelSingleton.getModel() == null)
                        {
                            menusw.NONEDevice = DispModels.DeviceType.Modelos;
                            modelSingleton.setModel(new BasicRaltenor());
                        }
                    }
                    else if (selectedModel == "ABS" && (i != 0) && (i != 1)) //Enredo do modelo ABS
                    {
                        menusw.ABSDevice = DispModels.DeviceType.ABS;
                        //mostrar labels
                        this.listLbls[1].Enabled = true;
                        this.listLbls[1].Visible = true;

                        //mostrar combobox
                        this.listCbxs[1].Enabled = true;
                        this.listCbxs[1].Visible = true;


                        this.listLbls[i].Enabled = false;
                        this.listLbls[i].Visible = false;
                        this.listCbxs[i].Enabled = false;
                        this.listCbxs[i].Visible = false;

                        string selectedVariant = this.listCbxs[1].GetItemText(this.listCbxs[1].SelectedItem);
                        // The variant text chooses the model class. "Modelo" is the placeholder
                        // and yields a BasicRaltenor without touching the recipe. A real variant
                        // also stamps its DeviceName into the recipe's ModelName.
                        if (selectedVariant == "Modelo")
                            modelSingleton.setModel(new BasicRaltenor());
                        else if (selectedVariant == "2S/2M")
                        {
                            modelSingleton.setModel(new ABS2S_2M());
                            recipeSingleton.getRecipe().ModelName = modelSingleton.getModel().DeviceName;
                        }
                        else if (selectedVariant == "4S/2M")
                        {
                            modelSingleton.setModel(new ABS4S_2M());
                            recipeSingleton.getRecipe().ModelName = modelSingleton.getModel().DeviceName;
                        }
                        else if (selectedVariant == "4S/3M")
                        {
                            modelSingleton.setModel(new ABS4S_3M());
                            recipeSingleton.getRecipe().ModelName = modelSingleton.getModel().DeviceName;
                        }
                            // This stores the type text, "ABS" here. selectExistingModel and
                            // CBX_Click branch on this value.
                            modelSingleton.getModel().DeviceModelName = selectedModel;
                    }
                    else if (selectedModel == "TS" && (i != 0) && (i != 2))//Enredo do modelo TS
                    {
                        menusw.TSDevice = DispModels.DeviceType.TS;
                        //mostrar labels
                        this.listLbls[2].Enabled = true;
                        this.listLbls[2].Visible = true;

                        //mostrar combobox
                        this.listCbxs[2].Enabled = true;
                        this.listCbxs[2].Visible = true;

                        this.listLbls[i].Enabled = false;
                        this.listLbls[i].Visible = false;
                        this.listCbxs[i].Enabled = false;
                        this.listCbxs[i].Visible = false;

                        // "TS" and "TS ABS" map to different model classes, and each copies its
                        // DeviceName into the recipe.
                        string selectedVariant = this.listCbxs[2].GetItemText(this.listCbxs[2].SelectedItem);

                            if (selectedVariant == "Modelo")
                                modelSingleton.setModel(new BasicRaltenor());
                            else if (selectedVariant == "TS")
                            {
                                modelSingleton.setModel(new TSModel());
                                recipeSingleton.getRecipe().ModelName = modelSingleton.getModel().DeviceName;
                            }
                            else if (selectedVariant == "TS ABS")
                            {
                                modelSingleton.setModel(new TSABSModel());
                                recipeSingleton.getRecipe().ModelName = modelSingleton.getModel().DeviceName;
                            }

                        // The type name is written as the literal "TS", whichever TS variant was
                        // chosen.
                        modelSingleton.getModel().DeviceModelName = "TS";
                        }
                }
            }
            else
            {
                // While connected, the selection does not change the model. Only the recipe's
                // ModelName is resynchronised with the connected device's DeviceName.
                recipeSingleton.getRecipe().ModelName = modelSingleton.getModel().DeviceName;
            }

        }
    }









    /// <summary>
    /// Parameter screen: a title, a two-column grid of device values with units, and a button that
    /// refreshes the values from the model held by ModelSingleton.
    /// </summary>
    class panelDispABS : panelsManager
    {
        private TableLayoutPanel tlpRecursos;
        private List<Button> listBtns = new List<Button>();
        private List<TextBox> listTxtBox = new List<TextBox>();
        private List<Label> listModel = new List<Label>();
        private List<Label> listLblsvalues = new List<Label>();
        private List<DataGridView> listDGV = new List<DataGridView>();
        private List<ComboBox> listCbx = new List<ComboBox>();

        //Labels e Unidades
        private string[] txtBtns = { "Coletar Parametros"};
        /// <summary>
        /// The grid rows follow this order, and Get_Param_Click writes rows 0 to 3 by position.
        /// This array, txtLblun and that method must therefore stay aligned.
        /// </summary>
        private string[] txtLblvariables = { "Modelo", "Odômetro", "Bateria", "Diâmetro" };
        private string[] txtModel = { "ABS" };
        private string[] txtLblun = { " ", "km", "V", "mm"};
        private string[] txtBox = { "Diâmetro" };
        private string[] nameCbx = { " ", " ", " ", " ", "val 1", " " };

        //singleton
        private ModelSingleton modelSingleton = ModelSingleton.Instance;
        private RecipeSingleton recipeSingleton = RecipeSingleton.Instance;
        private ASCIISerialMessageSenderReceiver serialPortHandler;

        /// <summary>
        /// listValues indexes the grid, so it must follow createDGV. mountLayout reads listModel[0]
        /// and listDGV[0], so it must follow setLabelsValue and createDGV. A connection is opened
        /// at the end only if the model reports none.
        /// </summary>
        public panelDispABS(Panel container): base(container){
            this.tlpRecursos = new TableLayoutPanel();
            container.Controls.Add( this.tlpRecursos);
            createButtons();
            configurePanel();
            createTxtBox();
            createComboBox();
            createDGV();
            listValues();
            setLabelsValue();
            mountLayout();
            if (!modelSingleton.getModel().GetStatusCommunication())
            {
                modelSingleton.getModel().connect();
            }
        }

        /// <summary>
        /// Configuração da tela de ajsutes de menus.
        /// </summary>
        private void configurePanel()
        {
            // One full-width column, with rows of 10/70/20 percent for the title, the grid and the
            // button.
            this.tlpRecursos.Dock = DockStyle.Fill;           

            this.tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 70));
            this.tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));

        }

        private void mountLayout()
        {
            this.tlpRecursos.Controls.Add(this.listModel[0], 0, 0);
            this.tlpRecursos.Controls.Add(this.listDGV[0], 0, 1);
            this.tlpRecursos.Controls.Add(this.listBtns[0], 0, 2);
        }

        /// <summary>
        /// Builds one grid row per txtLblvariables entry. The row header holds the name, column 1
        /// holds the unit, and column 0 holds the value read from the current model. The switch
        /// matches the names, so a name with no case gets an empty value cell.
        /// </summary>
        private void listValues()
        {
            for (int o = 0; o < listDGV.Count; o++)
            {
                for (int n = 0; n < txtLblvariables.Length; n++)
                {
                    // The grid starts empty and gains one row per pass. The new row's index is
                    // therefore n, which is what the Rows[n] lookups rely on.
                    this.listDGV[o].Rows.Add();
                    this.listDGV[o].Rows[n].HeaderCell.Value = txtLblvariables[n];
                    this.listDGV[o].Rows[n].Cells[1].Value = txtLblun[n];
                    this.listDGV[o].Rows[n].Cells[0].ValueType = typeof(int);
                    this.listDGV[o].Rows[n].Cells[0].Style.BackColor = Color.White;
                    this.listDGV[o].Rows[n].Cells[1].Style.BackColor = Color.White;
                    this.listDGV[o].Rows[n].Cells[0].ReadOnly = true;
                    this.listDGV[o].Rows[n].Cells[1].ReadOnly = true;
                    this.listDGV[o].Rows[n].Height = 100;


                    switch (txtLblvariables[n])
                    {
                        case "Modelo":
                            {
                                this.listDGV[o].Rows[n].Cells[0].Value = modelSingleton.getModel().getNameDevice();
                            }
                            break;

                        case "Odômetro":
                            {
                                this.listDGV[o].Rows[n].Cells[0].Value = (modelSingleton.getModel().getOdometer().ToString()) ?? "";
                            }
                            break;

                        case "Bateria":
                            {
                                this.listDGV[o].Rows[n].Cells[0].Value = (modelSingleton.getModel().getVoltage().ToString()) ?? "";
                            }
                            break;

                        case "Diâmetro":
                            {
                                // The model reports a radius and the grid shows the diameter. For
                                // example, a radius of 250 appears as "500" with the unit mm.
                                this.listDGV[o].Rows[n].Cells[0].Value = (2 * modelSingleton.getModel().getWheelRadius()).ToString() ?? "";
                            }
                            break;
                    }
                }
                
            }

        }

        /// <summary>
        /// Cria DataGridView
        /// </summary>
        private void createDGV()
        {
            // After Clear, the list holds exactly the one grid built here, which is listDGV[0]
            // everywhere else.
            listDGV.Clear();
            for (int i = 0; i < 1; i++)
            {
                listDGV.Add(new DataGridView());

                this.listDGV[i].Enabled = true;
                this.listDGV[i].Visible = true;
                this.listDGV[i].BackgroundColor = Color.White;
                this.listDGV[i].Dock = DockStyle.Fill;
                this.listDGV[i].Name = "dgv[i]";
                this.listDGV[i].Font = new Font("Arial", 16, FontStyle.Bold);

                this.listDGV[i].Columns.Add("Values", " ");
                this.listDGV[i].Columns[0].HeaderCell.Value = "Valores";
                this.listDGV[i].Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.listDGV[i].Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                this.listDGV[i].Columns.Add("Unit", " ");
                this.listDGV[i].Columns[1].HeaderCell.Value = "Unidades";
                this.listDGV[i].Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                this.listDGV[i].RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                this.listDGV[i].ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                this.listDGV[i].Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.listDGV[i].Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // With fill weights 2 and 1, the values column takes about two thirds of the width
                // and the units column one third.
                this.listDGV[i].Columns[0].FillWeight = 2;
                this.listDGV[i].Columns[1].FillWeight = 1;
                // Sorting is disabled on every column, so row positions keep matching
                // txtLblvariables. Get_Param_Click depends on that.
                foreach (DataGridViewColumn col in listDGV[i].Columns)
                {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                this.listDGV[i].AllowUserToAddRows = false;
                this.listDGV[i].AllowUserToResizeRows = false;
                this.listDGV[i].AllowUserToResizeColumns = false;
                this.listDGV[i].AllowUserToDeleteRows = false;
                this.listDGV[i].AllowUserToOrderColumns = false;

                this.listDGV[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.listDGV[i].MultiSelect = false;
            }

        }

        /// <summary>
        /// Cria botões.
        /// </summary>
        private void createButtons()
        {
            for (int i = 0; i < txtBtns.Length; i++){
                listBtns.Add(new Button());

                this.listBtns[i].Enabled = true;
                this.listBtns[i].Visible = true;
                this.listBtns[i].FlatStyle = FlatStyle.Popup;
                this.listBtns[i].BackColor = Color.FromArgb(180, 0, 100, 255);
                this.listBtns[i].ForeColor = Color.FromArgb(255, 255, 255, 255);
                this.listBtns[i].Font = new Font("Arial", 18, FontStyle.Bold);
                this.listBtns[i].Size = new Size(200, 100);
                this.listBtns[i].Dock = DockStyle.Top;
                this.listBtns[i].Text = txtBtns[i];

                this.listBtns[i].Name = string.Format("btn{0}", i);
                // The handler is chosen by the button's position in txtBtns: index 0 collects
                // parameters and index 1 sends the radius.
                switch (i){
                    case 0:
                        this.listBtns[i].Click += new EventHandler(this.Get_Param_Click);
                        break;

                    case 1:
                        this.listBtns[i].Click += new EventHandler(this.Send_Param_Click);
                        break;
                }
            }
        }

        /// <summary>
        /// Cria as Labels
        /// </summary>
        private void setLabelsValue(){

            // Builds the title label from txtModel; it shows "ABS" above the grid.
            for (int i = 0; i < txtModel.Length; i++)
            {
                listModel.Add(new Label());

                this.listModel[i].Enabled = true;
                this.listModel[i].Visible = true;
                this.listModel[i].Dock = DockStyle.Fill;
                this.listModel[i].Font = new Font("Arial", 28, FontStyle.Bold);
                this.listModel[i].TextAlign = ContentAlignment.MiddleCenter;
                if (i == 0)
                {
                    this.listModel[i].Text = txtModel[0];

                }
            }
        }

        /// <summary>
        /// Cria as textBox
        /// </summary>
        private void createTxtBox(){
            // One text box is made per txtBox entry, named after that entry.
            for( int i = 0 ; i < txtBox.Length ; i++){
                listTxtBox.Add(new TextBox());
                this.listTxtBox[i].Enabled = true;
                this.listTxtBox[i].Visible = true;
                this.listTxtBox[i].Dock = DockStyle.Top;
                this.listTxtBox[i].Font = new Font("Arial",12, FontStyle.Bold);
                this.listTxtBox[i].ForeColor= Color.FromArgb( 255,0 , 0, 0);
                this.listTxtBox[i].Name = txtBox[i];
                this.listTxtBox[i].TextAlign = HorizontalAlignment.Center;
            }
        }

        /// <summary>
        /// Cria as Combobox
        /// </summary>
        private void createComboBox()
        {
            // One combo box is made per nameCbx entry. All of them share the no-op handler
            // CBX_SelectedIndexChanged.
            for (int i = 0; i < nameCbx.Length; i++)
            {
                listCbx.Add(new ComboBox());
                this.listCbx[i].Enabled = true;
                this.listCbx[i].Visible = true;
                this.listCbx[i].Dock = DockStyle.Top;
                this.listCbx[i].Font = new Font("Arial", 12, FontStyle.Bold);
                this.listCbx[i].ForeColor = Color.FromArgb(255, 0, 0, 0);
                this.listCbx[i].Name = nameCbx[i];
                this.listCbx[i].SelectedIndexChanged += new EventHandler(this.CBX_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Evento de resposta de nosso botão de recerber parametros
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Get_Param_Click(object sender, EventArgs e)
        {
            // A connection is made only if the model reports none. If the status check itself
            // throws, connect is attempted anyway.
            try
            {             
                if (!modelSingleton.getModel().GetStatusCommunication())
                {
                    modelSingleton.getModel().connect();
                }
            }
            catch
            {
                modelSingleton.getModel().connect();                
            }

            // The rows are written by position in txtLblvariables order: name, odometer, voltage,
            // then twice the wheel radius as the diameter. This mirrors listValues.
            listDGV[0].Rows[0].Cells[0].Value = modelSingleton.getModel().getNameDevice();
            listDGV[0].Rows[1].Cells[0].Value = (modelSingleton.getModel().getOdometer().ToString()) ?? "";
            listDGV[0].Rows[2].Cells[0].Value = (modelSingleton.getModel().getVoltage().ToString()) ?? "";
            listDGV[0].Rows[3].Cells[0].Value = (2 * modelSingleton.getModel().getWheelRadius()).ToString() ?? "";

        }

        /// <summary>
        /// Evento do botão de enviar parâmetro
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Send_Param_Click(object sender, EventArgs e){

            // A false result from SetFonicaRadius, meaning the device did not accept the value,
            // shows the error dialog. Otherwise nothing is shown.
            if (!SetFonicaRadius())
            {
                MessageBox.Show("Error setting radius. Try restoring factory settings");
            }
        }



        /// <summary>
        /// The handler changes no state.
        /// </summary>
        private void CBX_SelectedIndexChanged(object sender, EventArgs e){            
        }

        /// <summary>
        /// Envia ao implemento o raio da fônica calculado a partir
        /// dos valores da receita atual.
        /// </summary>
        /// <returns></returns>
        private bool SetFonicaRadius()
        {
            float radius = 0;


            try
            {
                radius = (float) ((recipeSingleton.getRecipe().D_Roda.SetValueCheck / 2 * 100) / recipeSingleton.getRecipe().R_fonica.SetValueCheck);
            }
            catch (Exception err)
            {
                // If reading the recipe or computing the value throws, nothing is sent.
                return false;
            }

            // A radius that does not fit in the sent byte is not sent either; otherwise the
            // method's result is whatever SetRadius reports for the sent byte.
            if (!(radius >= 0 && radius <= 255)) return false;
            return modelSingleton.getModel().SetRadius((byte)radius);
        }
    }
}
