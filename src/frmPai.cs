/*
 * Builds the station's main window: a left column of menu buttons taken from the menus table, a
 * second column of submenu buttons rebuilt for whichever menu is clicked, and a content panel
 * whose view panelsManager swaps according to the clicked submenu caption. The model singleton
 * holds the selected device model, and its flags and device names decide which menus and submenus
 * are shown; setMenuButton registers setSubMenuButton as its callback. Recipe files go through the
 * recipe singleton, and opening one picks the model class from the recipe's model name. The last
 * recipe file and COM port are kept in application settings, so the next start lists that port and
 * reopens that file before the Shown event, which may ask for a port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using ABSK_ConfigWin;


namespace EOL_Win
{
    public partial class frmPai : Form
    {

        /// <summary>
        /// Filter for the open and save dialogs, so both list only recipe files.
        /// </summary>
        private string fileType = "Arquivo de configuração de receita (*.cfr)|*.cfr*";
        /// <summary>
        /// Appended by both save handlers when the chosen name lacks it.
        /// </summary>
        private string fileExtension = ".cfr";
        /// <summary>
        /// Path of the current recipe, shared statically; an empty string makes the plain save
        /// handler ask for a name instead of saving in place.
        /// </summary>
        public static string filename = "";
        private bool COMConnected = true;
        /// <summary>
        /// Caption of the last submenu handled, so a repeated click on the same caption returns
        /// without rebuilding the panel.
        /// </summary>
        private string lastButton = "";

        /// <summary>
        /// Menu captions and their submenu captions; setSubMenuButton finds a menu by its caption,
        /// and SubMenuBotao_Click switches on the submenu captions, so renaming an entry here
        /// breaks both unless the matching strings change too.
        /// </summary>
        List<Menus> menus = new List<Menus> {
                    new Menus("Dispositivos", new List<string>{"Modelos","ABS MODELO","TS MODELO","EBS MODELO"}),
                    new Menus("Sensores", new List<string>{"Velocidade", "Atuadores", "Sistema Eixos"}),
                    new Menus("Diagnostico", new List<string>{"ABS"}),
                    new Menus("Teste EOL", new List<string>{"Parametrização", "Teste"}),
                    new Menus("Resumo", new List<string>{"Relatório"})
                    };

        ModelSingleton modelSingleton = ModelSingleton.Instance;
        /** Instancia singleton */
        RecipeSingleton recipeSingleton = RecipeSingleton.Instance;

        public frmPai()
        {
            // Written on every start, so the stored version always matches this build.
            EOL_Win.Properties.Settings.Default.softwareVersion = "1.0.7"; // Defina a versão atual do software aqui

            // The update check runs only when a ping succeeds, so an offline station starts
            // without it.
            if(IsInternetAvailable()){
                VersionVerification.CheckForUpdates(); // Verifica se há uma nova versão do software
            }

            InitializeComponent();

            // All content views are hosted in pnlRecursos, which exists only after
            // InitializeComponent.
            paineis = new panelsManager(pnlRecursos);

            menuButtons = new List<Button>();
            submenuButtons = new List<Button>();
            menusw = new DispModels();

            // An empty recipe is set first so the singleton holds one even when no last file is
            // reopened below.
            recipeSingleton.setRecipe(new RecipeJson());

            mnsPrincipal.ForeColor = Color.Black;

            // Needs pnlMenu and the button lists created above, so it must stay after
            // InitializeComponent and the list setup.
            setMenuButton();

            // Only the saved port is listed here, and only if the system still reports it; the
            // full list comes from the Serial menu handler.
            cbxPortCom.Items.Clear();
            SerialComunication t = new SerialComunication();
            for (int i = 0; i < t.Portas.Length; i++) {
                if(t.Portas[i] == EOL_Win.Properties.Settings.Default.lastComPort)
                {
                    cbxPortCom.Items.Add(t.Portas[i]);
                    // Selecting the entry raises cbxPortCom_SelectedIndexChanged, which writes the
                    // same port back to settings.
                    cbxPortCom.SelectedIndex = 0;
                }
            }
            
            if(EOL_Win.Properties.Settings.Default.lastFileOpen != null && EOL_Win.Properties.Settings.Default.lastFileOpen != "")
            {
                // Reopens the recipe from the previous session, which also picks the device model
                // from it.
                openRecipeFile(EOL_Win.Properties.Settings.Default.lastFileOpen);
            }

            // Deferred to Shown so the port prompt appears over the visible main window rather
            // than during construction.
            this.Shown += new EventHandler(showfrmCOM);
        }

        /// <summary>
        /// A single ping with a 1000 ms timeout; any exception, such as no network stack, counts as
        /// offline.
        /// </summary>
        private static bool IsInternetAvailable()
        {
            try
            {
                System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
                var reply = ping.Send(EOL_Win.Properties.Settings.Default.pingHost, 1000); // padrão: 8.8.8.8 (Google DNS)
                return reply.Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }

        private int menuSelecionado;
        private int openConnection = 0;
        private DispModels menusw;
        private panelsManager paineis;

        private byte indicebtnMenu = 0;
        private byte indicebtnSubmenu = 0;

        private List<Button> menuButtons;
        private List<Button> submenuButtons;

        private frmSerial SerialConfig;


        /// <summary>
        /// Runs once when the window is first shown and asks for a serial port when none is
        /// selected or the selection differs from the saved port.
        /// </summary>
        private void showfrmCOM(object sender, EventArgs e){

            if(cbxPortCom.SelectedIndex.Equals(-1) || (!cbxPortCom.SelectedItem.Equals(EOL_Win.Properties.Settings.Default.lastComPort))){
                COMConnected = false;
            }else{
                COMConnected = true;
            }

            // openConnection keeps the prompt to a single appearance; an already open frmCOM is
            // brought forward instead of opening a second one.
            if(!COMConnected && openConnection ==0){
                if(Application.OpenForms.OfType<frmCOM>().Count()>0){
                    Application.OpenForms.OfType<frmCOM>().First().Activate();
                }else{
                    var configWindow = new frmCOM();
                    configWindow.ShowDialog(); // Abre a janela modal
                }
                
                openConnection++;
            }
        }
        /// <summary>
        /// Creates one button per entry of menus, all wired to MenuBotao_Click, and at first shows
        /// only the first menu unless a device model is already chosen.
        /// </summary>
        private void setMenuButton()
        {
            for (int i = 0; i < menus.Count; i++)
            {
                Button menu = new Button
                {
                    Enabled = true,
                    Visible = true,
                    FlatStyle = FlatStyle.Popup,
                    BackColor = Color.FromArgb(180, 0, 150, 255),
                    ForeColor = Color.FromArgb(255, 255, 255, 255),
                    Font = new Font("Arial", 20.0f, FontStyle.Bold),
                    Size = new Size(200, 80),
                    Dock = DockStyle.Top,
                    Text = menus[i].Nome,
                    Name = String.Format("btnMenu{0}", i)
                };
                menu.Click += MenuBotao_Click;
                menuButtons.Add(menu);
            }

            // While the model's ABSDevice reads "Modelos", every menu after the first is hidden
            // and disabled.
            if (modelSingleton.getModel().ABSDevice.ToString().Equals("Modelos")){
                for(int i =1; i < menus.Count;i++){
                    menuButtons[i].Enabled = false;
                    menuButtons[i].Visible = false;
                }
            }
            menuButtons[0].Enabled = true;
            menuButtons[0].Visible = true;

            // Docked Top controls added later stack above earlier ones, so adding in reverse
            // leaves the buttons top to bottom in table order.
            for (int i = menus.Count - 1; 0 <= i; i--)
            {
                pnlMenu.Controls.Add(menuButtons[i]);
            }

            // From here on the singleton holds setSubMenuButton as its callback, and it is handed
            // the first menu's caption.
            modelSingleton.setCallback(setSubMenuButton);
            modelSingleton.setMenu("Dispositivos"); 
        }

        /// <summary>
        /// Rebuilds the submenu column for the menu whose caption is botao, showing only the
        /// entries the current model allows.
        /// </summary>
        private void setSubMenuButton(string botao)
        {
            int cur = 0;
            // Once either the ABS or the TS device differs from "Modelos", all menus are shown and
            // re-added in display order.
            if(!modelSingleton.getModel().ABSDevice.ToString().Equals("Modelos") || !modelSingleton.getModel().TSDevice.ToString().Equals("Modelos")){
                    for (int i = 1; i < menus.Count;i++){
                        menuButtons[i].Enabled = true;
                        menuButtons[i].Visible = true;
                }
                for (int i = menus.Count - 1; 0 <= i; i--)
            {
                pnlMenu.Controls.Add(menuButtons[i]);
            }

            }

            // Old submenu buttons are taken off the panel before the new set is added.
            for (int i = 0; i < submenuButtons.Count; i++){
                pnlSubMenu.Controls.Remove(submenuButtons[i]);
            }
            submenuButtons.Clear();

            // cur becomes the index of the menu whose caption equals botao.
            for (cur = 0; cur < menus.Count; cur++)
            {
                if (menus[cur].Nome == botao)
                {
                    break;
                }
            }

            // Each entry starts hidden and disabled and is shown only by one of the rules below.
            for (int i = 0; i < menus[cur].Submenus.Count; i++)
            {
                Button sub = new Button {
                    Enabled = false,
                    Visible = false,
                    FlatStyle = FlatStyle.Popup,
                    BackColor = Color.FromArgb(180, 0, 100, 255),
                    ForeColor = Color.FromArgb(255, 255, 255, 255),
                    Font = new Font("Arial", 20.0f, FontStyle.Bold),
                    Size = new Size(200, 80),
                    Dock = DockStyle.Top,
                    Name = String.Format("btnSubMenu{0}", i)
                };
                submenuButtons.Add(sub);

                submenuButtons[i].Text = menus[cur].Submenus[i];
                submenuButtons[i].Click += SubMenuBotao_Click;

                // The model picker entry is always shown, so a device can be chosen from the first
                // menu.
                if (submenuButtons[i].Text == "Modelos")
                {
                    submenuButtons[i].Enabled = true;
                    submenuButtons[i].Visible = true;
                }

                // An entry equal to the model's NONEDevice text is hidden in every menu except the
                // first.
                if(modelSingleton.getModel().NONEDevice.ToString() == submenuButtons[i].Text) {
                    if(cur != 0){
                        submenuButtons[i].Enabled = false;
                        submenuButtons[i].Visible = false;
                    }
                }

                // "ABS MODELO" becomes "ABS" so it can be compared with ABSDevice; the "TS MODELO"
                // rename below works the same way.
                if (submenuButtons[i].Text == "ABS MODELO") {
                    submenuButtons[i].Text = "ABS";
                }
                
                if(modelSingleton.getModel().ABSDevice.ToString() == submenuButtons[i].Text)
                {
                    submenuButtons[i].Enabled = true;
                    submenuButtons[i].Visible = true;
                }

                if (submenuButtons[i].Text == "TS MODELO") {
                    submenuButtons[i].Text = "TS";
                }
                
                if(modelSingleton.getModel().TSDevice.ToString() == submenuButtons[i].Text)
                {
                    submenuButtons[i].Enabled = true;
                    submenuButtons[i].Visible = true;
                }
            }

            // Puts back the "ABS MODELO" caption in the first menu, so a click opens the ABS
            // parameter panel and not the ABS diagnostic panel that "ABS" maps to.
            if(cur == 0)
            {
                submenuButtons[1].Text = "ABS MODELO";
            }

            // In the Sensores menu, every entry follows the model's Sensor flag.
            for(int i = 0; cur == 1 && i < menus[cur].Submenus.Count; i++){
                if (modelSingleton.getModel().Sensor){
                    submenuButtons[i].Enabled = true;
                    submenuButtons[i].Visible = true;
                }
                else if(!modelSingleton.getModel().Sensor){
                    submenuButtons[i].Enabled = false;
                    submenuButtons[i].Visible = false;
                }
            }

            // In the Teste EOL menu, every entry follows the model's TesteEOL flag.
            for(int i = 0; cur == 3 && i < menus[cur].Submenus.Count; i++){
                if (modelSingleton.getModel().TesteEOL){
                    submenuButtons[i].Enabled = true;
                    submenuButtons[i].Visible = true;
                }
                else if(!modelSingleton.getModel().TesteEOL){
                    submenuButtons[i].Enabled = false;
                    submenuButtons[i].Visible = false;
                }
            }

            // In the Resumo menu, every entry follows the model's Backlog flag.
            for(int i = 0; cur == 4 && i < menus[cur].Submenus.Count; i++){
                if (modelSingleton.getModel().Backlog){
                    submenuButtons[i].Enabled = true;
                    submenuButtons[i].Visible = true;
                }
                else if(!modelSingleton.getModel().Backlog){
                    submenuButtons[i].Enabled = false;
                    submenuButtons[i].Visible = false;
                }
            }

            
            // A "TS ABS" device turns the third device entry into "TS ABS MODELO", which
            // SubMenuBotao_Click maps to the TS ABS parameter panel.
            if((cur == 0) && (modelSingleton.getModel().DeviceName == "TS ABS")){
                submenuButtons[2].Text = "TS ABS MODELO";
            }

            // An ABS model has no axle view, so the "Sistema Eixos" entry is hidden.
            if((modelSingleton.getModel().DeviceModelName != null) && (modelSingleton.getModel().DeviceModelName.Equals("ABS")) && (submenuButtons.Count > 2) && (submenuButtons[2].Text.Equals("Sistema Eixos")))
            {
                submenuButtons[2].Enabled = false;
                submenuButtons[2].Visible = false;
            }

            if((cur == 0) && (modelSingleton.getModel().DeviceName == "TS"))
            {
                submenuButtons[2].Text = "TS MODELO";
            }

            // For a TS device the second sensor entry reads "Teste de Freio"; it opens the same
            // actuator panel as "Atuadores".
            if((cur == 1) && (modelSingleton.getModel().DeviceName == "TS")){
                submenuButtons[1].Text = "Teste de Freio";
            }

            // Reverse order again, so the submenus appear top to bottom as listed in the table.
            for (int i = menus[cur].Submenus.Count - 1; 0 <= i; i--)
            {
                pnlSubMenu.Controls.Add(submenuButtons[i]);
            }
        }

        private void MenuBotao_Click(object sender, EventArgs e)
        {
            Button btn = (Button) sender;
            
            // The clicked button's caption is the menu name that setSubMenuButton looks up.
            setSubMenuButton(btn.Text);
        }

        /// <summary>
        /// Switches the content panel to the view named by the clicked submenu caption.
        /// </summary>
        private void SubMenuBotao_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            if (lastButton == btn.Text)
            {
                return;
            }

            // While an automatic test runs, the panel is not switched, and the user is told to
            // cancel the test first.
            if (panelsAutoTest.Testing()) {
                System.Windows.Forms.MessageBox.Show("Você está no meio do teste, caso deseja sair, Cancele o teste", "Atenção!!",MessageBoxButtons.OK );
                // The caption is recorded anyway, so clicking the same button again returns at the
                // check above without the warning.
                lastButton = btn.Text;
                return;
            }

            // The timers of the speed, axle and auto-test panels are stopped before another view
            // is shown.
            panelSensorsSpeed.stopTimer();
            panelSystemEixos.stopTimer();
            panelsAutoTest.stopTimer();
            GC.Collect();

            // Captions with no case leave the current view in place but are still recorded in
            // lastButton.
            switch (btn.Text)
            {
                case "Modelos":
                    paineis.showDispositivosModelos();
                    break;
                case "Velocidade":
                    paineis.showSensorsSpeed();
                    break;
                case "ABS MODELO":
                    paineis.showParametersABS();
                    break;
                case "TS MODELO":
                    paineis.showParametersTS();
                    break;
                case "TS ABS MODELO":
                    paineis.showParametersTSABS();
                    break;
                case "ABS":
                    paineis.showDiagnosticABS();
                    break;
                case "TS":
                    paineis.showDiagnosticTS();
                    break;
                case "Pressão":
                    
                    paineis.showSensorsPress();
                    break;
                case "Atuadores":
                    
                    paineis.showActuator();
                    break;
                case "Teste de Freio":
                    
                    paineis.showActuator();
                    break;
                case "Parametrização":
                    
                    paineis.showReceita();
                    break;
                case "Teste":
                    
                    paineis.showAutoTest();
                    break;
                case "Sistema Eixos":
                    
                    paineis.showSystemEixos();
                    break;

                case "Relatório":
                    
                    paineis.showLogs();
                    break;
            }
            GC.Collect();
            lastButton = btn.Text;
        }

        private void frmPai_Load(object sender, EventArgs e)
        {

        }

        private void ucAnalogDisplay1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Refills the port list with every port that SerialComunication reports, then calls
        /// Encerra on the instance used to read them.
        /// </summary>
        private void serialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SerialComunication t = new SerialComunication();
            cbxPortCom.Items.Clear();
            for (int i = 0; i < t.Portas.Length; i++)
            {
                cbxPortCom.Items.Add(t.Portas[i]);
            }
            t.Encerra();
        }

        /** Carrega as receitas de arquivos anteriormente salvos */
        public void carregarReceitaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = fileType;
            openFileDialog1.FilterIndex = 0;
            openFileDialog1.RestoreDirectory = true;

            
            // An open device connection is closed before any file is chosen, including when the
            // dialog is then cancelled.
            if(modelSingleton.getModel().GetStatusCommunication()){
                modelSingleton.getModel().disconnect();
                modelSingleton.getModel().endABSCom();
            }

            if (openFileDialog1.ShowDialog() == DialogResult.OK) {

                panelSensorsSpeed.stopTimer();
                panelSystemEixos.stopTimer();
                panelsAutoTest.stopTimer();
                GC.Collect();
                
                filename = openFileDialog1.FileName;
                openRecipeFile(filename);
            }
            else{
                // On cancel the model is reset to BasicRaltenor and every menu after the first is
                // hidden, the same state as a new recipe.
                modelSingleton.setModel(new BasicRaltenor());
                for(int i = menus.Count - 1; i >=1; i--){
                    menuButtons[i].Enabled = false;
                    menuButtons[i].Visible = false;
                }
            }

            // Both paths end on the device model view; lastButton is set so clicking "Modelos"
            // again does nothing.
            paineis.showDispositivosModelos();
            lastButton = "Modelos";
            GC.Collect();
            
        }

        /// <summary>
        /// Loads a recipe and sets the device model named in it.
        /// </summary>
        private void openRecipeFile (string name) {
            // The name is saved as the last file before the open is tried, so it is reopened at
            // the next start even if this open fails.
            EOL_Win.Properties.Settings.Default.lastFileOpen = name;
            
            if (name != null) {
                filename = name;
            }
            EOL_Win.Properties.Settings.Default.Save();

            if (recipeSingleton.getRecipe().Open(name)){
                // Model names without a case here leave the current model unchanged; for example
                // "ABS4S_3M" selects ABS4S_3M and "TS" selects TSModel.
                switch(recipeSingleton.getRecipe().ModelName){
                    case "ABS2S_2M":
                        modelSingleton.setModel(new ABS2S_2M());
                        break;
                    case "ABS4S_2M":
                        modelSingleton.setModel(new ABS4S_2M());
                        break;
                    case "ABS4S_3M":
                        modelSingleton.setModel(new ABS4S_3M());
                        break;
                    case "TS":
                        modelSingleton.setModel(new TSModel());
                        break;
                }

            }
        }

        /** Salva a receita criada em um determinado local */
        private void salvarReceitaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no current file this behaves like Save As; otherwise the recipe is saved to the
            // file it already has.
            if (filename == "") {
                /**
                 * Verifica se a receita que deseja abrir não tenha a extensão
                 * sendo mudada de forma manual ou não seja do tipo especificado.
                 */
                saveFileDialog1.Filter = fileType;
                saveFileDialog1.FilterIndex = 0;
                saveFileDialog1.RestoreDirectory = true;
                if (!filename.EndsWith(fileExtension)) { filename += fileExtension; }

                if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                    filename = saveFileDialog1.FileName;
                    // The user may type a name without the extension, so it is added before
                    // saving.
                    if (!filename.EndsWith(fileExtension)) { filename += fileExtension; }
                    if (recipeSingleton.getRecipe().SaveAs(filename))
                    {
                        // Only a save that reports success updates the file reopened at the next
                        // start.
                        EOL_Win.Properties.Settings.Default.lastFileOpen = filename;
                        EOL_Win.Properties.Settings.Default.Save();
                    }
                }
                else {
                    // A cancelled dialog leaves the recipe without a file, so the next save asks
                    // again.
                    filename = "";
                }

            }
            else
            {
                recipeSingleton.getRecipe().Save();
            }
        }

        /** Salva a receita em um novo arquivo */
        private void salvarReceitaComoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = fileType;
            saveFileDialog1.FilterIndex = 0;
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                filename = saveFileDialog1.FileName;
                if (!filename.EndsWith(fileExtension)) { filename += fileExtension; }
                if (recipeSingleton.getRecipe().SaveAs(filename))
                {
                    EOL_Win.Properties.Settings.Default.lastFileOpen = filename;
                    EOL_Win.Properties.Settings.Default.Save();
                }
            }
            else {
                // A cancelled dialog clears the current file name, so a later plain save asks for
                // a name.
                filename = "";
            }
        }

        /** inicia a criação de uma nova receita */
        private void novaReceitaToolStripMenuItem_Click(object sender, EventArgs e)
        {   
            // Closes any open device connection; the ABS communication is also ended when the
            // model is an ABS one.
            if(modelSingleton.getModel().GetStatusCommunication()){
                modelSingleton.getModel().disconnect();
                if(modelSingleton.getModel().DeviceModelName.Equals("ABS")){
                    modelSingleton.getModel().endABSCom();
                }
                
            }

            // Clearing the last file means the next start opens with an empty recipe.
            EOL_Win.Properties.Settings.Default.lastFileOpen = "";
            
            modelSingleton.setModel(new BasicRaltenor());
            for(int i = menus.Count - 1; i >=1; i--){
                menuButtons[i].Enabled = false;
                menuButtons[i].Visible = false;
            }
            recipeSingleton.setRecipe(new RecipeJson());

            EOL_Win.Properties.Settings.Default.Save();

            
            panelSensorsSpeed.stopTimer();
            panelSystemEixos.stopTimer();
            panelsAutoTest.stopTimer();
            GC.Collect();
            // Reset here so the next plain save asks for a name.
            filename = "";
            lastButton = "Modelos";
            paineis.showDispositivosModelos();
            GC.Collect();
        }

        /// <summary>
        /// The chosen port goes both to ModelSingleton.nameCOM and to the settings that the
        /// constructor and showfrmCOM compare against.
        /// </summary>
        private void cbxPortCom_SelectedIndexChanged(object sender, EventArgs e) {
            EOL_Win.Properties.Settings.Default.lastComPort = ModelSingleton.nameCOM = cbxPortCom.Text;
            EOL_Win.Properties.Settings.Default.Save();
        }

        private void toolStripStatusLabel1_Click(object sender, EventArgs e) {
         }

        private void novoModeloDePneuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Only one tire model window is kept: an open one is brought forward, otherwise a new
            // one opens without blocking this window.
            if(Application.OpenForms.OfType<panelNewTireModel>().Count()>0){
                Application.OpenForms.OfType<panelNewTireModel>().First().Activate();
            }else{
                var novoModeloWindow = new panelNewTireModel();
                novoModeloWindow.Show();
            }
        }   

        private void timer1_Tick(object sender, EventArgs e)
        {
            
        }
    }
}
