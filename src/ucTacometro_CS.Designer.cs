namespace EOL_Win
{
    partial class ucAnalogDisplay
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
            this.pbxDiv = new System.Windows.Forms.PictureBox();
            this.pbxArco = new System.Windows.Forms.PictureBox();
            this.pbValores = new System.Windows.Forms.PictureBox();
            this.pbxPonteiro = new System.Windows.Forms.PictureBox();
            this.lblFundo = new System.Windows.Forms.Label();
            this.lblNumero = new System.Windows.Forms.Label();
            this.lblUnidade = new System.Windows.Forms.Label();
            this.lblNome = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxArco)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbValores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPonteiro)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxDiv
            // 
            this.pbxDiv.Location = new System.Drawing.Point(0, 0);
            this.pbxDiv.Margin = new System.Windows.Forms.Padding(0);
            this.pbxDiv.Name = "pbxDiv";
            this.pbxDiv.Size = new System.Drawing.Size(1067, 985);
            this.pbxDiv.TabIndex = 1;
            this.pbxDiv.TabStop = false;
            // 
            // pbxArco
            // 
            this.pbxArco.Location = new System.Drawing.Point(0, 0);
            this.pbxArco.Margin = new System.Windows.Forms.Padding(0);
            this.pbxArco.Name = "pbxArco";
            this.pbxArco.Size = new System.Drawing.Size(1067, 985);
            this.pbxArco.TabIndex = 2;
            this.pbxArco.TabStop = false;
            // 
            // pbValores
            // 
            this.pbValores.Location = new System.Drawing.Point(0, 0);
            this.pbValores.Margin = new System.Windows.Forms.Padding(0);
            this.pbValores.Name = "pbValores";
            this.pbValores.Size = new System.Drawing.Size(1067, 985);
            this.pbValores.TabIndex = 3;
            this.pbValores.TabStop = false;
            // 
            // pbxPonteiro
            // 
            this.pbxPonteiro.Location = new System.Drawing.Point(0, 0);
            this.pbxPonteiro.Margin = new System.Windows.Forms.Padding(0);
            this.pbxPonteiro.Name = "pbxPonteiro";
            this.pbxPonteiro.Size = new System.Drawing.Size(1067, 985);
            this.pbxPonteiro.TabIndex = 4;
            this.pbxPonteiro.TabStop = false;
            this.pbxPonteiro.Click += new System.EventHandler(this.pbxPonteiro_Click);
            this.pbxPonteiro.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbxPonteiro_MouseClick);
            // 
            // lblFundo
            // 
            this.lblFundo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFundo.AutoSize = true;
            this.lblFundo.Font = new System.Drawing.Font("DS-Digital", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFundo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblFundo.Location = new System.Drawing.Point(331, 688);
            this.lblFundo.Margin = new System.Windows.Forms.Padding(0);
            this.lblFundo.Name = "lblFundo";
            this.lblFundo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblFundo.Size = new System.Drawing.Size(239, 79);
            this.lblFundo.TabIndex = 5;
            this.lblFundo.Text = "88888";
            this.lblFundo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNumero
            // 
            this.lblNumero.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNumero.AutoSize = true;
            this.lblNumero.Font = new System.Drawing.Font("DS-Digital", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumero.ForeColor = System.Drawing.Color.Aqua;
            this.lblNumero.Location = new System.Drawing.Point(608, 688);
            this.lblNumero.Margin = new System.Windows.Forms.Padding(0);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblNumero.Size = new System.Drawing.Size(75, 79);
            this.lblNumero.TabIndex = 6;
            this.lblNumero.Text = "0";
            this.lblNumero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUnidade
            // 
            this.lblUnidade.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUnidade.AutoSize = true;
            this.lblUnidade.Font = new System.Drawing.Font("DS-Digital", 28.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnidade.ForeColor = System.Drawing.Color.Aqua;
            this.lblUnidade.Location = new System.Drawing.Point(715, 688);
            this.lblUnidade.Margin = new System.Windows.Forms.Padding(0);
            this.lblUnidade.Name = "lblUnidade";
            this.lblUnidade.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblUnidade.Size = new System.Drawing.Size(44, 46);
            this.lblUnidade.TabIndex = 7;
            this.lblUnidade.Text = "0";
            this.lblUnidade.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNome
            // 
            this.lblNome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNome.AutoSize = true;
            this.lblNome.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNome.ForeColor = System.Drawing.Color.Aqua;
            this.lblNome.Location = new System.Drawing.Point(471, 794);
            this.lblNome.Margin = new System.Windows.Forms.Padding(0);
            this.lblNome.Name = "lblNome";
            this.lblNome.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblNome.Size = new System.Drawing.Size(129, 41);
            this.lblNome.TabIndex = 8;
            this.lblNome.Text = "Nome";
            this.lblNome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucAnalogDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::EOL_Win.Properties.Resources.Fundo800x800;
            this.Controls.Add(this.lblNome);
            this.Controls.Add(this.lblUnidade);
            this.Controls.Add(this.lblNumero);
            this.Controls.Add(this.lblFundo);
            this.Controls.Add(this.pbxPonteiro);
            this.Controls.Add(this.pbValores);
            this.Controls.Add(this.pbxArco);
            this.Controls.Add(this.pbxDiv);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximumSize = new System.Drawing.Size(1067, 985);
            this.MinimumSize = new System.Drawing.Size(53, 49);
            this.Name = "ucAnalogDisplay";
            this.Size = new System.Drawing.Size(1067, 985);
            this.Load += new System.EventHandler(this.Tacometro_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Tacometro_Paint);
            this.Resize += new System.EventHandler(this.Tacometro_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pbxDiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxArco)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbValores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPonteiro)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pbxDiv;
        private System.Windows.Forms.PictureBox pbxArco;
        private System.Windows.Forms.PictureBox pbValores;
        private System.Windows.Forms.PictureBox pbxPonteiro;
        private System.Windows.Forms.Label lblFundo;
        private System.Windows.Forms.Label lblNumero;
        private System.Windows.Forms.Label lblUnidade;
        private System.Windows.Forms.Label lblNome;
    }
}
