/*
 * Builds a Windows Forms results view inside a host panel from the current device model and recipe
 * singletons. It shows device data, a pass, fail or blank mark per test, the overall result, the
 * capture time and editable notes, and it saves a PDF report on demand. The constructor first
 * creates every control list, then sets row and column styles, then places controls into nested
 * table layouts, and only then fills in texts and images, because the filling step reaches labels
 * and picture boxes by fixed index. The model name "ABS" or "TS" selects which title array, info
 * grid and test set are used throughout. Each report value is copied into a string array at the
 * same moment it is shown, and the save button hands the array for the active model to
 * PDFGenerate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using EOL_Win.Properties;
using static EOL_Win.DispModels;

namespace EOL_Win
{
    internal class panelLog : panelsManager
    {
        /// <summary>
        /// Main label texts, used by position. Entry 3 is replaced by the pass or fail text and
        /// entry 5 by the current date, both in InfosCompleted, and mountLayout places each label
        /// by its index.
        /// </summary>
        private string[] txtLbl = new string[] { "Resultado do teste", "Informações do Dispositivo", "Resumo do teste", "Reprovado","Data","Datavalor"};
        /// <summary>
        /// Button_Click recognises the save button by comparing the clicked button's Text with
        /// entry 0, so this caption is also the key the handler matches on.
        /// </summary>
        private string[] txtBtn = new string[] { "Salvar"};
        /// <summary>
        /// ABS test row titles. createTestLabels loops over the TS array's length but reads this
        /// array with the same index, so both arrays must keep six entries. configurePanel also
        /// takes its test-row count from this length.
        /// </summary>
        private string[] txtTestLblABS = new string[] { "Configuração de Parâmetros", "Tensão", "Velocidade", "Moduladora", "Lâmpadas", "Erros"};
        /// <summary>
        /// Test label k sits in the same row as mark listSimbols[k]. Entry 5 is the row that
        /// carries the overall result mark.
        /// </summary>
        private string[] txtTestLblTS = new string[] { "Configuração de Parâmetros", "Tensão", "Posição", "Velocidade", "Válvula", "Erros"};

        /// <summary>
        /// Fourteen entries split in halves. The first seven are titles and the last seven start
        /// blank and become value labels, filled by InfosCompleted at indexes 7 to 12. Title i sits
        /// beside value i + 7, so Pneu at 3 is shown beside the wheel value at 10, and blank title
        /// 6 sits beside blank value 13.
        /// </summary>
        private string[] txtLblProdutoABS = new string[] {
            "Modelo", "Odômetro", "Roda Fônica", "Pneu", "Tensão de teste", "Velocidade de teste", "","","","","","","",""};
        /// <summary>
        /// Thirty-two entries in four quarters of eight: titles 0 to 15, which are bold, and value
        /// labels 16 to 31. Row 0 shows Modelo (0) with value 16 and CG Sem Carga (8) with value
        /// 24. Row 7 shows CG Carregado (7) with value 23 and blank title 15 with value 31.
        /// </summary>
        private string[] txtLblProdutoTS = new string[] { 
            "Modelo", "Número Serial","Modelo do Implemento:", "Roda Fônica", "Pneu", "Tensão de teste", "Velocidade de teste", "CG Carregado", "CG Sem Carga", "Largura", "Altura", "Comprimento", "Tipo de Suspensão", "Tipo de Implemento + Config dos Eixos", "Nível de sensibilidade","","","","","","","","","","","","","","","","",""};
        /// <summary>
        /// ABS report values. InfosCompleted fills slots 0 to 6. Slot 0 holds the chassis label
        /// text, which appears only in the report and not on screen.
        /// </summary>
        private string[] txtInfosRelatorio = new string[15];
        /// <summary>
        /// TS report values. Slots 0 to 14 are filled in the same order as value labels 16 to 30.
        /// </summary>
        private string[] txtInfosRelatoriosTS = new string[22];
        /// <summary>
        /// The save handler reads the backing fields, so an array assigned through these setters
        /// after construction is the one that goes into the PDF.
        /// </summary>
        public string[] TxtInfosRelatorio { get => txtInfosRelatorio; set => txtInfosRelatorio = value; }
        public string[] TxtInfosRelatorioTS { get => txtInfosRelatoriosTS; set => txtInfosRelatoriosTS = value; }
        #region Layout
        /// <summary>
        /// Outer grid with one column and eight rows that holds all the sub-grids and the summary
        /// heading.
        /// </summary>
        private TableLayoutPanel tlpRecursos;
        /// <summary>
        /// Sub-grid for the device-info heading, the "Data" caption and the timestamp.
        /// </summary>
        private TableLayoutPanel tlpDeviceHeader;
        /// <summary>
        /// Sub-grid for the test list: titles in column 0 and their marks in column 1.
        /// </summary>
        private TableLayoutPanel tlpTests;
        /// <summary>
        /// Sub-grid for the result heading and the pass or fail text.
        /// </summary>
        private TableLayoutPanel tlpResult;
        /// <summary>
        /// Sub-grid with the notes box on the left and the test list on the right.
        /// </summary>
        private TableLayoutPanel tlpNotesAndTests;
        /// <summary>
        /// Sub-grid for the save button and the logo.
        /// </summary>
        private TableLayoutPanel tlpSaveAndLogo;
        /// <summary>
        /// Device info grid: two columns for ABS, four for TS.
        /// </summary>
        private TableLayoutPanel tlpDeviceInfo;
        private List<Label> listLbls;//labels principais
        private List<Label> lbllistTest;//labels dos testes
        private List<Label> lbllistInfos;//labels das infos do produto
        private List<Button> listBtns;//botoes
        /// <summary>
        /// One picture box per test row, indexed like lbllistTest. Entry 0 is placed only for TS,
        /// and entry 5 always shows the overall result.
        /// </summary>
        private List<PictureBox> listSimbols;//checks V
        /// <summary>
        /// Operator notes box, loaded from the recipe's TestNotes.
        /// </summary>
        private RichTextBox tbxTerminal;
        private PictureBox pbxLogo;
        #endregion
        #region Classes
        /// <summary>
        /// Values from both singletons are read once, during construction. Changes made to the
        /// model or recipe later are not reflected on this panel or in the arrays that get saved.
        /// </summary>
        private ModelSingleton modelSingleton = ModelSingleton.Instance;
        private RecipeSingleton recipeSingleton = RecipeSingleton.Instance;
        private SaveFileDialog saveFileDialog1;
        #endregion
        /// <summary>
        /// Shared tooltip. Each failed mark registers its own text on it the first time the pointer
        /// hovers over that mark.
        /// </summary>
        ToolTip mouse;
        /// <summary>
        /// Call order matters. The create methods must run before configurePanel and mountLayout,
        /// which place controls by index. InfosCompleted runs last because it writes into
        /// lbllistInfos, listLbls and listSimbols by position.
        /// </summary>
        public panelLog(Panel container) : base(container) //constructor
        {
            #region layout
            tlpRecursos = new TableLayoutPanel();
            tlpDeviceHeader = new TableLayoutPanel();
            tlpTests = new TableLayoutPanel();
            tlpResult = new TableLayoutPanel();
            tlpNotesAndTests = new TableLayoutPanel();
            tlpSaveAndLogo = new TableLayoutPanel();
            tlpDeviceInfo = new TableLayoutPanel();
            listLbls = new List<Label>();
            lbllistInfos= new List<Label>();
            listBtns = new List<Button>();
            listSimbols = new List<PictureBox>();
            lbllistTest= new List<Label>();
            mouse = new ToolTip();

            pbxLogo = new PictureBox();
            tbxTerminal = new RichTextBox();
            #endregion

            // Filling the host lets the percentage rows and columns of the nested grids share the
            // host's whole size.
            container.Dock = DockStyle.Fill;
            //adicionando a camada de recursos ao painel
            container.Controls.Add(tlpRecursos);

            
            
            createBtns();
            createLabels();
            createTestLabels();
            createSimbols();
            configPbcLogo();
            configTerminal();
            // The comparison is exact and case-sensitive. A model name other than "ABS" or "TS"
            // leaves lbllistInfos empty and skips every model-specific step.
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
                createInfoLabelsABS();
            if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                createInfoLabelsTS();
            configurePanel();
            mountLayout();
            InfosCompleted();
            tlpRecursos.VisibleChanged += new EventHandler(changevisible);

        }
        private void changevisible(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Each value is written to the screen label and to the report array in one chained
        /// assignment, so the two always hold the same text.
        /// </summary>
        private void InfosCompleted()
        {
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                // The chassis label text goes only into the report array. No label on screen shows
                // it.
                txtInfosRelatorio[0] = recipeSingleton.getRecipe().Nchassis.SetLabelCheck;
                txtInfosRelatorio[1] = lbllistInfos[7].Text = modelSingleton.getModel().DeviceName;
                // For an odometer reading of 1500, both the label and the report get "1500 km".
                txtInfosRelatorio[2] = lbllistInfos[8].Text = modelSingleton.getModel().getOdometer().ToString() + " km";
                txtInfosRelatorio[3] = lbllistInfos[9].Text = recipeSingleton.getRecipe().R_fonica.SetValueCheck.ToString() ??"";
                txtInfosRelatorio[4] = lbllistInfos[10].Text = recipeSingleton.getRecipe().D_Roda.SetValueCheck.ToString() + " mm";
                // The range text is built from the recipe's minimum and maximum; for example, 20
                // and 30 give "20V ~ 30V".
                txtInfosRelatorio[5] = lbllistInfos[11].Text = recipeSingleton.getRecipe().Voltage.MinValueCheck.ToString() + "V ~ " + recipeSingleton.getRecipe().Voltage.MaxValueCheck.ToString() + "V";
                txtInfosRelatorio[6] = lbllistInfos[12].Text = recipeSingleton.getRecipe().Speed.MinValueCheck.ToString() + " km/h ~ " + recipeSingleton.getRecipe().Speed.MaxValueCheck.ToString() + " km/h";
            }
            if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                TxtInfosRelatorioTS[0] = lbllistInfos[16].Text = modelSingleton.getModel().DeviceName;
                TxtInfosRelatorioTS[1] = lbllistInfos[17].Text = modelSingleton.getModel().SerialNumber ?? "";
                TxtInfosRelatorioTS[2] = lbllistInfos[18].Text = modelSingleton.getModel().Chassi ?? "";
                TxtInfosRelatorioTS[3] = lbllistInfos[19].Text = recipeSingleton.getRecipe().R_fonica.SetValueCheck.ToString() ?? "";
                TxtInfosRelatorioTS[4] = lbllistInfos[20].Text = recipeSingleton.getRecipe().D_Roda.SetValueCheck.ToString() + " mm";
                TxtInfosRelatorioTS[5] = lbllistInfos[21].Text = recipeSingleton.getRecipe().Voltage.MinValueCheck.ToString() + "V ~ " + recipeSingleton.getRecipe().Voltage.MaxValueCheck.ToString() + "V";
                TxtInfosRelatorioTS[6] = lbllistInfos[22].Text = recipeSingleton.getRecipe().Speed.MinValueCheck.ToString() + " km/h ~ " + recipeSingleton.getRecipe().Speed.MaxValueCheck.ToString() + " km/h";
                TxtInfosRelatorioTS[7] = lbllistInfos[23].Text = modelSingleton.getModel().LoadedCGheight.ToString() + " mm";
                TxtInfosRelatorioTS[8] = lbllistInfos[24].Text = modelSingleton.getModel().UnloadedCGheight.ToString() + " mm";
                TxtInfosRelatorioTS[9] = lbllistInfos[25].Text = modelSingleton.getModel().Width.ToString() + " mm";
                TxtInfosRelatorioTS[10] = lbllistInfos[26].Text = modelSingleton.getModel().Height.ToString() + " mm";
                TxtInfosRelatorioTS[11] = lbllistInfos[27].Text = modelSingleton.getModel().Length.ToString() + " mm";
                // The stored byte must be a valid index into the model's text array, or the lookup
                // throws IndexOutOfRangeException.
                TxtInfosRelatorioTS[12] = lbllistInfos[28].Text = modelSingleton.getModel().SuspensionType[modelSingleton.getModel().SuspType] ?? "";
                TxtInfosRelatorioTS[13] = lbllistInfos[29].Text = modelSingleton.getModel().Implement_Config[modelSingleton.getModel().ImpTypeAxleConfig] ?? "";
                TxtInfosRelatorioTS[14] = lbllistInfos[30].Text = modelSingleton.getModel().Security_Level[modelSingleton.getModel().SecurityLevel] ?? "";
            }
            // The overall result sets the text and colour of listLbls[3] and the image of
            // listSimbols[5], which mountABS and mountTS always place in the last occupied test
            // row.
            if (recipeSingleton.getRecipe().TestResult == true)
            {
                listLbls[3].Text = "Aprovado";
                listLbls[3].ForeColor = Color.Green;
                listSimbols[5].Image = Resources.confirme;
            }
            else
            {
                listLbls[3].Text = "Reprovado";
                listLbls[3].ForeColor = Color.Red;
                listSimbols[5].Image = Resources.botao_x;
            }
            // Records the local time at the moment the panel is built, formatted by the current
            // culture. It is not refreshed when the report is saved.
            listLbls[5].Text = DateTime.Now.ToString();
            // configTerminal has already loaded these notes; this line assigns them again from the
            // recipe.
            tbxTerminal.Text = recipeSingleton.getRecipe().TestNotes;
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS") == true)
            {
                ABSparams();
            }
            if (modelSingleton.getModel().DeviceModelName.Equals("TS") == true)
            {
                TSparams();
            }

        }
        /// <summary>
        /// For each test the model offers, shows confirme on a pass or botao_x on a fail. Tests
        /// that are not offered keep the blank image set in createSimbols. Mark k matches test
        /// label k, so mark 0 is never set for ABS.
        /// </summary>
        private void ABSparams()
        {
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Voltage))
            {
                if (recipeSingleton.getRecipe().Voltage.Approved == true)
                {
                    listSimbols[1].Image = Resources.confirme;
                }
                else
                {
                    listSimbols[1].Image = Resources.botao_x;
                    // Only failed marks get the hover and click handlers. Because this runs once
                    // per panel, from the constructor, each handler is attached only once.
                    listSimbols[1].MouseHover += MouseHover_Error;
                    listSimbols[1].MouseClick += MouseClick_Error;
                }
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Speed))
            {
                if (recipeSingleton.getRecipe().Speed.Approved == true)
                {
                    listSimbols[2].Image = Resources.confirme;
                }
                else
                {
                    listSimbols[2].Image = Resources.botao_x;
                    listSimbols[2].MouseHover += MouseHover_Error;
                    listSimbols[2].MouseClick += MouseClick_Error;
                }
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Valves))
            {
                if (recipeSingleton.getRecipe().Valves.Approved == true)
                {
                    listSimbols[3].Image = Resources.confirme;
                }
                else
                {
                    listSimbols[3].Image = Resources.botao_x;
                    listSimbols[3].MouseHover += MouseHover_Error;
                    listSimbols[3].MouseClick += MouseClick_Error;
                }
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Lamps))
            {
                if (recipeSingleton.getRecipe().Lamps.Approved == true)
                {
                    listSimbols[4].Image = Resources.confirme;
                }
                else
                {
                    listSimbols[4].Image = Resources.botao_x;
                    listSimbols[4].MouseHover += MouseHover_Error;
                    listSimbols[4].MouseClick += MouseClick_Error;
                }
            }

        }
        private void TSparams()
        {
            // Marks 0 and 2 come from the two parameter checks no matter which tests the model
            // offers. Marks 1, 3 and 4 are set only when Voltage, Speed or Valves is offered,
            // respectively.
            if (recipeSingleton.getRecipe().ParametersTS.Approved == true)
            {
                listSimbols[0].Image = Resources.confirme;
            }
            else
            {
                listSimbols[0].Image = Resources.botao_x;
                listSimbols[0].MouseHover += MouseHover_Error;
                listSimbols[0].MouseClick += MouseClick_Error;
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Voltage))
            {
                if (recipeSingleton.getRecipe().Voltage.Approved == true)
                {
                    listSimbols[1].Image = Resources.confirme;
                }
                else
                {
                    listSimbols[1].Image = Resources.botao_x;
                    listSimbols[1].MouseHover += MouseHover_Error;
                    listSimbols[1].MouseClick += MouseClick_Error;
                }
            }
            if (recipeSingleton.getRecipe().ParametersYawAcl.Approved == true)
            {
                listSimbols[2].Image = Resources.confirme;
            }
            else
            {
                listSimbols[2].Image = Resources.botao_x;
                listSimbols[2].MouseHover += MouseHover_Error;
                listSimbols[2].MouseClick += MouseClick_Error;
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Speed))
            {
                if (recipeSingleton.getRecipe().Speed.Approved == true)
                {
                    listSimbols[3].Image = Resources.confirme;
                }
                else
                {
                    listSimbols[3].Image = Resources.botao_x;
                    listSimbols[3].MouseHover += MouseHover_Error;
                    listSimbols[3].MouseClick += MouseClick_Error;
                }
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Valves))
            {
                if (recipeSingleton.getRecipe().Valves.Approved == true)
                {
                    listSimbols[4].Image = Resources.confirme;
                }
                else
                {
                    listSimbols[4].Image = Resources.botao_x;
                    listSimbols[4].MouseHover += MouseHover_Error;
                    listSimbols[4].MouseClick += MouseClick_Error;
                }
            }
        }

        public void MouseClick_Error(object sender, EventArgs e)
        {
            PictureBox pbc1 = (PictureBox)sender;
        }
        /// <summary>
        /// SetToolTip registers the text for this box. From then on, ToolTip shows it by itself on
        /// later hovers.
        /// </summary>
        public void MouseHover_Error(object sender, EventArgs e)
        {
            PictureBox pbc1 = (PictureBox)sender;
            mouse.SetToolTip(pbc1, "Click para ver como corrigir este problema");
        }
        private void configurePanel()
        {
            //tamanho das  linhas e colunas
            tlpRecursos.CellBorderStyle = TableLayoutPanelCellBorderStyle.Outset;
            tlpRecursos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // Outer rows are a 10 px spacer, 30 px result heading, 30 px device-info heading, 40%
            // device info, 30 px summary title, 40% notes and tests, 20% button and logo, and a 10
            // px spacer. Percent rows share what is left after the 110 px of fixed rows. In a 610
            // px tall panel that leaves 500 px, split into 200, 200 and 100, leaving borders
            // aside.
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 10));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 40));

            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            tlpRecursos.RowStyles.Add(new RowStyle(SizeType.Absolute, 10));
            tlpDeviceHeader.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpDeviceHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpDeviceHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            tlpDeviceHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            // Adds one 10% row per test title plus a 30 px row below them. mountABS and mountTS
            // fill rows from the top, so rows with no test stay empty at the bottom.
            for (int i = 0; i < txtTestLblABS.Length; i++)
            {
                tlpTests.RowStyles.Add(new RowStyle(SizeType.Percent, 10));
            }
            tlpTests.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpTests.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80));
            tlpTests.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            tlpResult.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpResult.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpResult.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpNotesAndTests.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpNotesAndTests.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            tlpNotesAndTests.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            tlpSaveAndLogo.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpSaveAndLogo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            tlpSaveAndLogo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                for (int k = 0; k < 5; k++)
                {
                    // 100/5 is integer division, giving 20% to each of the five rows.
                    tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 100/5 ));
                }
                tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
                tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                // Eight rows match the eight rows of the four-column TS info grid, since 32 labels
                // divided into 4 columns give 8 rows.
                for (int k = 0; k < 8; k++)
                {
                    tlpDeviceInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 13));
                }
                
                // The columns hold titles, values, titles, values. The third column is the widest
                // because it carries the longer second set of titles.
                tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
                tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
                tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
                tlpDeviceInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            }

                tlpRecursos.Dock = DockStyle.Fill;
            tlpDeviceHeader.Dock = DockStyle.Fill;
            tlpTests.Dock = DockStyle.Fill;
            tlpResult.Dock = DockStyle.Fill;
            tlpNotesAndTests.Dock = DockStyle.Fill;
            tlpSaveAndLogo.Dock = DockStyle.Fill;
            tlpDeviceInfo.Dock = DockStyle.Fill;
        }
        private void mountLayout()
        {
            // Only outer rows 1 to 6 receive controls. Rows 0 and 7 stay empty as spacers.
            tlpRecursos.Controls.Add(tlpResult, 0, 1);
            tlpRecursos.Controls.Add(tlpDeviceHeader, 0, 2);
            tlpRecursos.Controls.Add(tlpDeviceInfo, 0, 3);
            tlpRecursos.Controls.Add(listLbls[2], 0, 4);
            tlpRecursos.Controls.Add(tlpNotesAndTests, 0, 5);
            tlpRecursos.Controls.Add(tlpSaveAndLogo, 0, 6);

            tlpDeviceHeader.Controls.Add(listLbls[1], 0, 0);
            tlpDeviceHeader.Controls.Add(listLbls[4], 1, 0);
            tlpDeviceHeader.Controls.Add(listLbls[5], 2, 0);
            // i is passed by value, so the row count reached inside mountABS or mountTS does not
            // come back here. It is reset to 0 before each later use.
            int i = 0;
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                mountABS(i);
            }
            else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                mountTS(i);
                
            }


            tlpResult.Controls.Add(listLbls[0], 0, 0);
            tlpResult.Controls.Add(listLbls[3], 1, 0);
            tlpNotesAndTests.Controls.Add(tbxTerminal, 0, 0);
            tlpNotesAndTests.Controls.Add(tlpTests, 1, 0);
            tlpSaveAndLogo.Controls.Add(listBtns[0], 0, 0);
            tlpSaveAndLogo.Controls.Add(pbxLogo, 1, 0);
            if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
            {
                i = 0;
                // ABS: 14 / 2 gives 7 rows, and row i holds title i in column 0 and value i + 7 in
                // column 1.
                for (; i < txtLblProdutoABS.Length / 2; i++)
                {
                    tlpDeviceInfo.Controls.Add(lbllistInfos[i], 0, i);
                    tlpDeviceInfo.Controls.Add(lbllistInfos[(txtLblProdutoABS.Length / 2) + i], 1, i);
                }
            }
            if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
            {
                i = 0;
                // TS: 32 / 4 gives 8 rows. Row i holds title i in column 0, value i + 16 in column
                // 1, title i + 8 in column 2 and value i + 24 in column 3.
                for (; i < txtLblProdutoTS.Length/4; i++)
                {
                    tlpDeviceInfo.Controls.Add(lbllistInfos[i], 0, i);
                    tlpDeviceInfo.Controls.Add(lbllistInfos[i + txtLblProdutoTS.Length/4], 2, i);
                    tlpDeviceInfo.Controls.Add(lbllistInfos[i + txtLblProdutoTS.Length/2], 1, i);
                    tlpDeviceInfo.Controls.Add(lbllistInfos[i + (3*txtLblProdutoTS.Length/4)], 3, i);
                }
            }
        }
        /// <summary>
        /// Rows are packed from the top. Marks 0 (parameters) and 2 (position) are always placed,
        /// as TSparams always sets them. Marks 1, 3 and 4 each take the next free row only when
        /// Voltage, Speed or Valves is offered. The overall result row follows the last row
        /// placed. With only Speed offered, mark 3 lands in row 2 and the result in row 3.
        /// </summary>
        private void mountTS(int i)
        {
            tlpTests.Controls.Add(listSimbols[0], 1, i);
            tlpTests.Controls.Add(lbllistTest[0], 0, i);
            i++;
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Voltage))
            {
                tlpTests.Controls.Add(listSimbols[1], 1, i);
                tlpTests.Controls.Add(lbllistTest[1], 0, i);
                i++;
            }
            tlpTests.Controls.Add(listSimbols[2], 1, i);
            tlpTests.Controls.Add(lbllistTest[2], 0, i);
            i++;
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Speed))
            {
                tlpTests.Controls.Add(listSimbols[3], 1, i);
                tlpTests.Controls.Add(lbllistTest[3], 0, i);
                i++;
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Valves))
            {
                tlpTests.Controls.Add(listSimbols[4], 1, i);
                tlpTests.Controls.Add(lbllistTest[4], 0, i);
                i++;
            }
            tlpTests.Controls.Add(listSimbols[5], 1, i);
            tlpTests.Controls.Add(lbllistTest[5], 0, i);
        }
        /// <summary>
        /// Same top-down packing for ABS. With only Voltage and Lamps offered, Voltage takes row 0,
        /// Lamps row 1 and the overall result row 2. Mark 0 and label 0 are never placed.
        /// </summary>
        private void mountABS(int i)
        {
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Voltage))
            {
                tlpTests.Controls.Add(listSimbols[1], 1, i);
                tlpTests.Controls.Add(lbllistTest[1], 0, i);
                i++;
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Speed))
            {
                tlpTests.Controls.Add(listSimbols[2], 1, i);
                tlpTests.Controls.Add(lbllistTest[2], 0, i);
                i++;
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Valves))
            {
                tlpTests.Controls.Add(listSimbols[3], 1, i);
                tlpTests.Controls.Add(lbllistTest[3], 0, i);
                i++;
            }
            if (modelSingleton.getModel().isTestAvaliable(TestTypes.Lamps))
            {

                tlpTests.Controls.Add(listSimbols[4], 1, i);
                tlpTests.Controls.Add(lbllistTest[4], 0, i);
                i++;
            }
            tlpTests.Controls.Add(listSimbols[5], 1, i);
            tlpTests.Controls.Add(lbllistTest[5], 0, i);
        }
        /// <summary>
        /// The box stays enabled and editable so the operator can type notes, in blue Arial 12 with
        /// no border, filling its cell.
        /// </summary>
        public void configTerminal()
        {
            //configuração do terminal
            tbxTerminal.Enabled = true;
            tbxTerminal.Visible = true;
            tbxTerminal.BackColor = Color.White;
            tbxTerminal.ForeColor = Color.Blue;
            tbxTerminal.Font = new Font("Arial", 12, FontStyle.Regular);
            tbxTerminal.Dock = DockStyle.Fill;
            tbxTerminal.BorderStyle = BorderStyle.None;
            tbxTerminal.Text = recipeSingleton.getRecipe().TestNotes;
        }
        public void configPbcLogo()
        {
            //configuração da imagem do logo
            pbxLogo.Enabled = true;
            pbxLogo.Visible = true;
            pbxLogo.BackColor = Color.White;
            pbxLogo.ForeColor = Color.Blue;
            pbxLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            // AutoSize is replaced by Zoom two lines later. Zoom is therefore the mode in effect:
            // it scales the image to fit the box while keeping its aspect ratio.
            pbxLogo.SizeMode = PictureBoxSizeMode.AutoSize;
            pbxLogo.Image = Resources.WelteraLogo;
            pbxLogo.SizeMode = PictureBoxSizeMode.Zoom;
        }
        /// <summary>
        /// Rebuilds the logo at the box's current pixel size. ImageResize takes height before
        /// width. A zero height or width, as in a minimized window, makes the Bitmap constructor
        /// throw ArgumentException.
        /// </summary>
        internal void pbxLogo_Resize(object sender, EventArgs e)
        {
            //funão para redimencionar a imagem
            pbxLogo.Image = ImageResize(Resources.WelteraLogo, pbxLogo.Height, pbxLogo.Width);
        }
        /// <summary>
        /// Stretches the source to exactly the requested size without keeping its aspect ratio. A
        /// 400×100 source with width 200 and height 80 becomes a 200×80 bitmap. The bitmap is new,
        /// and the caller owns it.
        /// </summary>
        public static Image ImageResize(Image SourceImage, int NewHeight, int NewWidth)
        {
            //função para redimencionar a imagem
            Bitmap NewImage = new Bitmap(NewWidth, NewHeight, SourceImage.PixelFormat);

            // Graphics.FromImage cannot draw on indexed pixel formats. The new bitmap copies the
            // source's format, so these formats are rejected with NotSupportedException before any
            // drawing starts.
            if (
                  NewImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed ||
                  NewImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed ||
                  NewImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed ||
                  NewImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined ||
                  NewImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined ||
                  NewImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppArgb1555 ||
                  NewImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale
                )
            { throw new NotSupportedException("Pixel format of the image is not supported."); }
            Graphics Graphic = Graphics.FromImage(NewImage);
            Graphic.SmoothingMode = SmoothingMode.HighQuality; /*highlights */
            Graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;/* fine graduations of colour  */
            // Drawing into the whole target rectangle is what performs the scaling.
            Graphic.DrawImage(SourceImage, 0, 0, NewImage.Width, NewImage.Height);
            Graphic.Dispose(); /* free up memory used for design tools, particularly colour pattern brushes  */
            return NewImage;
        }

        //função para criar pictureboxes de simbolos correcao
        public void createSimbols()
        {
            // Creates six boxes, one per test row, for both models. Each starts with the blank
            // nulo image, which remains for any test that is never evaluated.
            listSimbols.Clear();
            for (int j = 0; j < txtTestLblTS.Length; j++)
            {
                listSimbols.Add(new PictureBox());
                listSimbols[j].Enabled = true;
                listSimbols[j].Visible = true;
                listSimbols[j].Dock = DockStyle.Fill;
                listSimbols[j].AutoSize = true;
                listSimbols[j].Image = Resources.nulo;
                listSimbols[j].SizeMode = PictureBoxSizeMode.Zoom;
                listSimbols[j].BackColor = System.Drawing.Color.Transparent;
                listSimbols[j].Name = String.Format("pbxSignal{0}", j);
            }
        }
        //função para criar labels de teste
        public void createTestLabels()
        {
            lbllistTest.Clear();
            // The loop count comes from the TS title array, but the ABS array is read with the
            // same index.
            for (int j = 0; j < txtTestLblTS.Length; j++)
            {
                lbllistTest.Add(new Label());
                lbllistTest[j].Enabled = true;
                lbllistTest[j].Visible = true;
                lbllistTest[j].Dock = DockStyle.Fill;
                lbllistTest[j].TextAlign = ContentAlignment.MiddleCenter;
                lbllistTest[j].Font = new Font("Arial", 18, FontStyle.Bold);
                lbllistTest[j].ForeColor = Color.FromArgb(255, 0, 0, 0);
                // If the model is neither ABS nor TS, the label text stays empty.
                if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
                    lbllistTest[j].Text = txtTestLblABS[j];
                else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                    lbllistTest[j].Text = txtTestLblTS[j];
                lbllistTest[j].Name = String.Format("lblTest{0}", j);
                lbllistTest[j].AutoSize = true;
            }
        }
        public void createInfoLabelsABS()
        {
            lbllistInfos.Clear();
            // Title entries get their text now. The blank entries become value labels, and
            // InfosCompleted fills them later.
            for (int j = 0; j < txtLblProdutoABS.Length; j++)
            {
                lbllistInfos.Add(new Label());
                lbllistInfos[j].Enabled = true;
                lbllistInfos[j].Visible = true;
                lbllistInfos[j].Dock = DockStyle.Fill;
                lbllistInfos[j].TextAlign = ContentAlignment.MiddleCenter;
                lbllistInfos[j].Font = new Font("Arial", 14, FontStyle.Regular);
                lbllistInfos[j].ForeColor = Color.FromArgb(255, 0, 0, 0);
                lbllistInfos[j].Text = txtLblProdutoABS[j];
                lbllistInfos[j].Name = String.Format("lblInfo{0}", j);
            }

        }
        public void createInfoLabelsTS()
        {
            lbllistInfos.Clear();
            for (int j = 0; j < txtLblProdutoTS.Length; j++)
            {
                lbllistInfos.Add(new Label());
                lbllistInfos[j].Enabled = true;
                lbllistInfos[j].Visible = true;
                lbllistInfos[j].Dock = DockStyle.Fill;
                lbllistInfos[j].TextAlign = ContentAlignment.MiddleCenter;
                // Indexes below 16 are the title half of the 32 labels and are bold. Value labels
                // 16 to 31 use regular weight.
                if(j<16)
                    lbllistInfos[j].Font = new Font("Arial", 14, FontStyle.Bold);
                else
                    lbllistInfos[j].Font = new Font("Arial", 14, FontStyle.Regular);
                lbllistInfos[j].ForeColor = Color.FromArgb(255, 0, 0, 0);
                lbllistInfos[j].Text = txtLblProdutoTS[j];
                lbllistInfos[j].Name = String.Format("lblInfo{0}", j);
            }
        }

        //função para criar botões
        public void createBtns()
        {
            // Every button's Click goes to Button_Click, which tells buttons apart by their
            // caption.
            for (int j = 0; j < txtBtn.Length; j++)
            {
                listBtns.Add(new Button());
                listBtns[j].Enabled = true;
                listBtns[j].Visible = true;
                listBtns[j].Dock = DockStyle.Top;
                listBtns[j].BackColor = Color.FromArgb(180, 0, 100, 255);
                listBtns[j].ForeColor = Color.FromArgb(255, 255, 255, 255);
                listBtns[j].Size = new Size(100, 50);
                listBtns[j].Font = new Font("Arial", 14, FontStyle.Bold);
                listBtns[j].Text = txtBtn[j];
                listBtns[j].Name = String.Format("Btn{0}", j);
                listBtns[j].Click += Button_Click;
            }
        }
        private void createLabels()
        {
            listLbls.Clear();
            // By position, these are 0 result heading, 1 device-info heading, 2 summary heading, 3
            // result text, 4 date caption and 5 date value. mountLayout and InfosCompleted depend
            // on this order.
            for (int j = 0; j < txtLbl.Length; j++)
            {
                listLbls.Add(new Label());
                listLbls[j].Enabled = true;
                listLbls[j].Visible = true;
                listLbls[j].Dock = DockStyle.Top;
                listLbls[j].TextAlign = ContentAlignment.MiddleCenter;
                listLbls[j].Font = new Font("Arial", 16, FontStyle.Bold);
                listLbls[j].ForeColor = Color.FromArgb(255, 0, 0, 0);
                listLbls[j].Text = txtLbl[j];
                listLbls[j].Name = String.Format("lbl{0}", j);
            }
        }

        /// <summary>
        /// Builds a suggested file name, asks for a path, makes sure it ends in .pdf and passes the
        /// active model's report array to PDFGenerate.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            string inputFileName;
            if (((Button)sender).Text == txtBtn[0])
            {
                saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Filter = "(*.pdf) | *.pdf * ";
                saveFileDialog1.FilterIndex = 0;
                saveFileDialog1.RestoreDirectory = true;
                // Suggested name: model ABS, ChassisInfo "A1" and chassis label "77" give
                // "Relatorio-ABS-A1-77". When ChassisInfo is null, the suggestion is just
                // "Relatorio".
                if (recipeSingleton.getRecipe().ChassisInfo != null)
                { 
                    inputFileName = "Relatorio-" + modelSingleton.getModel().DeviceModelName + "-" +
                    recipeSingleton.getRecipe().ChassisInfo + "-" + recipeSingleton.getRecipe().Nchassis.SetLabelCheck;
                }
                else
                {
                    inputFileName = "Relatorio";
                }
                saveFileDialog1.FileName = inputFileName;
                if (!inputFileName.EndsWith(".pdf"))
                    inputFileName += ".pdf";
                // If the dialog is cancelled, nothing is written.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    inputFileName = saveFileDialog1.FileName;
                    // EndsWith is case-sensitive here, so "report.PDF" becomes "report.PDF.pdf".
                    if (!inputFileName.EndsWith(".pdf"))
                        inputFileName += ".pdf";
                    // The array passed is the one InfosCompleted filled at construction, chosen by
                    // the same model name.
                    if (modelSingleton.getModel().DeviceModelName.Equals("ABS"))
                    {
                        PDFGenerate pdfGenerate = new PDFGenerate(txtInfosRelatorio);
                        pdfGenerate.PdfGeneration(inputFileName);
                    }
                    else if (modelSingleton.getModel().DeviceModelName.Equals("TS"))
                    {
                        PDFGenerate pdfGenerate = new PDFGenerate(txtInfosRelatoriosTS);
                        pdfGenerate.PdfGeneration(inputFileName);
                    }
                }    
            }
        }
    }
}
