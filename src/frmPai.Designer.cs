namespace EOL_Win
{
    partial class frmPai
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPai));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblConect = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatusConect = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tlpPai = new System.Windows.Forms.TableLayoutPanel();
            this.pnlRecursos = new System.Windows.Forms.Panel();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.pnlSubMenu = new System.Windows.Forms.Panel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.mnsPrincipal = new System.Windows.Forms.MenuStrip();
            this.arquivoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.novaReceitaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.carregarReceitaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvarReceitaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvarReceitaComoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.sairToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configuraçõesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cbxPortCom = new System.Windows.Forms.ToolStripComboBox();
            this.relatoriosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ferramentasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.novoModeloDePneuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.welteraPBX = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tlpPai.SuspendLayout();
            this.mnsPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblConect,
            this.lblStatusConect});
            this.statusStrip1.Location = new System.Drawing.Point(0, 679);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1233, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblConect
            // 
            this.lblConect.Name = "lblConect";
            this.lblConect.Size = new System.Drawing.Size(0, 16);
            // 
            // lblStatusConect
            // 
            this.lblStatusConect.Name = "lblStatusConect";
            this.lblStatusConect.Size = new System.Drawing.Size(0, 16);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(0, 48);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(100, 27);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(29, 24);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(29, 24);
            this.toolStripButton2.Text = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(29, 24);
            this.toolStripButton3.Text = "toolStripButton3";
            // 
            // welteraPBX
            // 
            this.welteraPBX.Image = EOL_Win.Properties.Resources.weltera_logo;
            this.welteraPBX.Enabled = true;
            this.welteraPBX.Visible = true;
            this.welteraPBX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.welteraPBX.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // tlpPai
            // 
            this.tlpPai.ColumnCount = 3;
            this.tlpPai.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tlpPai.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tlpPai.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68F));
            this.tlpPai.Controls.Add(this.pnlRecursos, 2, 0);
            this.tlpPai.Controls.Add(this.pnlMenu, 0, 0);
            this.tlpPai.Controls.Add(this.pnlSubMenu, 1, 0);
            this.tlpPai.Controls.Add(this.welteraPBX, 0, 1);
            this.tlpPai.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPai.Location = new System.Drawing.Point(0, 28);
            this.tlpPai.Name = "tlpPai";
            this.tlpPai.RowCount = 1;
            this.tlpPai.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.tlpPai.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlpPai.Size = new System.Drawing.Size(1233, 651);
            this.tlpPai.TabIndex = 3;
            // 
            // pnlRecursos
            // 
            this.pnlRecursos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRecursos.Location = new System.Drawing.Point(397, 3);
            this.pnlRecursos.Name = "pnlRecursos";
            this.pnlRecursos.Size = new System.Drawing.Size(833, 645);
            this.pnlRecursos.TabIndex = 2;
            // 
            // pnlMenu
            // 
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMenu.Location = new System.Drawing.Point(5, 5);
            this.pnlMenu.Margin = new System.Windows.Forms.Padding(5);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(187, 641);
            this.pnlMenu.TabIndex = 3;
            // 
            // pnlSubMenu
            // 
            this.pnlSubMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubMenu.Location = new System.Drawing.Point(200, 3);
            this.pnlSubMenu.Name = "pnlSubMenu";
            this.pnlSubMenu.Size = new System.Drawing.Size(191, 645);
            this.pnlSubMenu.TabIndex = 4;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // mnsPrincipal
            // 
            this.mnsPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.mnsPrincipal.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnsPrincipal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.arquivoToolStripMenuItem,
            this.configuraçõesToolStripMenuItem,
            this.ferramentasToolStripMenuItem});
            this.mnsPrincipal.Location = new System.Drawing.Point(0, 0);
            this.mnsPrincipal.Name = "mnsPrincipal";
            this.mnsPrincipal.Size = new System.Drawing.Size(1233, 28);
            this.mnsPrincipal.TabIndex = 1;
            this.mnsPrincipal.Text = "menuStrip1";
            // 
            // arquivoToolStripMenuItem
            // 
            this.arquivoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.novaReceitaToolStripMenuItem,
            this.carregarReceitaToolStripMenuItem,
            this.salvarReceitaToolStripMenuItem,
            this.salvarReceitaComoToolStripMenuItem,
            this.toolStripSeparator1,
            this.sairToolStripMenuItem});
            this.arquivoToolStripMenuItem.Name = "arquivoToolStripMenuItem";
            this.arquivoToolStripMenuItem.Size = new System.Drawing.Size(75, 24);
            this.arquivoToolStripMenuItem.Text = "Arquivo";
            // 
            // novaReceitaToolStripMenuItem
            // 
            this.novaReceitaToolStripMenuItem.Name = "novaReceitaToolStripMenuItem";
            this.novaReceitaToolStripMenuItem.Size = new System.Drawing.Size(291, 26);
            this.novaReceitaToolStripMenuItem.Text = "Nova Parametrização";
            this.novaReceitaToolStripMenuItem.Click += new System.EventHandler(this.novaReceitaToolStripMenuItem_Click);
            // 
            // carregarReceitaToolStripMenuItem
            // 
            this.carregarReceitaToolStripMenuItem.Name = "carregarReceitaToolStripMenuItem";
            this.carregarReceitaToolStripMenuItem.Size = new System.Drawing.Size(291, 26);
            this.carregarReceitaToolStripMenuItem.Text = "Carregar Parametrização";
            this.carregarReceitaToolStripMenuItem.Click += new System.EventHandler(this.carregarReceitaToolStripMenuItem_Click);
            // 
            // salvarReceitaToolStripMenuItem
            // 
            this.salvarReceitaToolStripMenuItem.Name = "salvarReceitaToolStripMenuItem";
            this.salvarReceitaToolStripMenuItem.Size = new System.Drawing.Size(291, 26);
            this.salvarReceitaToolStripMenuItem.Text = "Salvar Parametrização";
            this.salvarReceitaToolStripMenuItem.Click += new System.EventHandler(this.salvarReceitaToolStripMenuItem_Click);
            // 
            // salvarReceitaComoToolStripMenuItem
            // 
            this.salvarReceitaComoToolStripMenuItem.Name = "salvarReceitaComoToolStripMenuItem";
            this.salvarReceitaComoToolStripMenuItem.Size = new System.Drawing.Size(291, 26);
            this.salvarReceitaComoToolStripMenuItem.Text = "Salvar Parametrização Como...";
            this.salvarReceitaComoToolStripMenuItem.Click += new System.EventHandler(this.salvarReceitaComoToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(288, 6);
            // 
            // sairToolStripMenuItem
            // 
            this.sairToolStripMenuItem.Name = "sairToolStripMenuItem";
            this.sairToolStripMenuItem.Size = new System.Drawing.Size(291, 26);
            this.sairToolStripMenuItem.Text = "Sair";
            // 
            // configuraçõesToolStripMenuItem
            // 
            this.configuraçõesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serialToolStripMenuItem,
            this.relatoriosToolStripMenuItem});
            this.configuraçõesToolStripMenuItem.Name = "configuraçõesToolStripMenuItem";
            this.configuraçõesToolStripMenuItem.Size = new System.Drawing.Size(118, 24);
            this.configuraçõesToolStripMenuItem.Text = "Configurações";
            // 
            // serialToolStripMenuItem
            // 
            this.serialToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cbxPortCom});
            this.serialToolStripMenuItem.Name = "serialToolStripMenuItem";
            this.serialToolStripMenuItem.Size = new System.Drawing.Size(159, 26);
            this.serialToolStripMenuItem.Text = "Serial";
            this.serialToolStripMenuItem.Click += new System.EventHandler(this.serialToolStripMenuItem_Click);
            // 
            // cbxPortCom
            // 
            this.cbxPortCom.Name = "cbxPortCom";
            this.cbxPortCom.Size = new System.Drawing.Size(121, 28);
            this.cbxPortCom.SelectedIndexChanged += new System.EventHandler(this.cbxPortCom_SelectedIndexChanged);
            // 
            // relatoriosToolStripMenuItem
            // 
            this.relatoriosToolStripMenuItem.Name = "relatoriosToolStripMenuItem";
            this.relatoriosToolStripMenuItem.Size = new System.Drawing.Size(159, 26);
            this.relatoriosToolStripMenuItem.Text = "Relatorios";
            // 
            // ferramentasToolStripMenuItem
            // 
            this.ferramentasToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.novoModeloDePneuToolStripMenuItem});
            this.ferramentasToolStripMenuItem.Name = "ferramentasToolStripMenuItem";
            this.ferramentasToolStripMenuItem.Size = new System.Drawing.Size(104, 24);
            this.ferramentasToolStripMenuItem.Text = "Ferramentas";
            // 
            // novoModeloDePneuToolStripMenuItem
            // 
            this.novoModeloDePneuToolStripMenuItem.Name = "novoModeloDePneuToolStripMenuItem";
            this.novoModeloDePneuToolStripMenuItem.Size = new System.Drawing.Size(241, 26);
            this.novoModeloDePneuToolStripMenuItem.Text = "Novo Modelo de Pneu";
            this.novoModeloDePneuToolStripMenuItem.Click += new System.EventHandler(this.novoModeloDePneuToolStripMenuItem_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmPai
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1233, 701);
            this.Controls.Add(this.tlpPai);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mnsPrincipal);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.mnsPrincipal;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "frmPai";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EOL Win v1.0.7";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmPai_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tlpPai.ResumeLayout(false);
            this.mnsPrincipal.ResumeLayout(false);
            this.mnsPrincipal.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.MenuStrip mnsPrincipal;
        private System.Windows.Forms.ToolStripMenuItem arquivoToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.TableLayoutPanel tlpPai;
        private System.Windows.Forms.Panel pnlRecursos;
        private System.Windows.Forms.ToolStripMenuItem configuraçõesToolStripMenuItem;
        private System.Windows.Forms.Panel pnlMenu;
        private System.Windows.Forms.Panel pnlSubMenu;
        private System.Windows.Forms.ToolStripMenuItem serialToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox cbxPortCom;
        private System.Windows.Forms.ToolStripMenuItem carregarReceitaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvarReceitaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvarReceitaComoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem relatoriosToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem novaReceitaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sairToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblConect;
        private System.Windows.Forms.ToolStripStatusLabel lblStatusConect;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem ferramentasToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem novoModeloDePneuToolStripMenuItem;
        private System.Windows.Forms.PictureBox welteraPBX;
    }
}
