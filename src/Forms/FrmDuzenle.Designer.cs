namespace TerminalRenkBeden.Forms
{
    partial class FrmDuzenle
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
            this.bsDokuman = new System.Windows.Forms.BindingSource(this.components);
            this.gridDuzenle = new System.Windows.Forms.DataGrid();
            this.tsDokuman = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.tsEksik = new System.Windows.Forms.DataGridTableStyle();
            this.tsSatisFisi = new System.Windows.Forms.DataGridTableStyle();
            this.tsDepoFisi = new System.Windows.Forms.DataGridTableStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuDuzenle = new System.Windows.Forms.MenuItem();
            this.menuSil = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsDokuman)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridDuzenle
            // 
            this.gridDuzenle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDuzenle.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.gridDuzenle.DataSource = this.bsDokuman;
            this.gridDuzenle.Location = new System.Drawing.Point(0, 0);
            this.gridDuzenle.Name = "gridDuzenle";
            this.gridDuzenle.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsDokuman.AllowNew = false;
            this.gridDuzenle.Size = new System.Drawing.Size(238, 237);
            this.gridDuzenle.TabIndex = 0;
            this.gridDuzenle.TableStyles.Add(this.tsDokuman);
            this.gridDuzenle.DoubleClick += new System.EventHandler(this.gridDuzenle_DoubleClick);
            this.gridDuzenle.CurrentCellChanged += new System.EventHandler(this.gridDuzenle_CurrentCellChanged);
            // 
            // tsDokuman
            // 
            this.tsDokuman.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.tsDokuman.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.tsDokuman.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.tsDokuman.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.tsDokuman.MappingName = "Dokuman";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "ID";
            this.dataGridTextBoxColumn1.MappingName = "dokumanId";
            this.dataGridTextBoxColumn1.NullText = "(Boş)";
            this.dataGridTextBoxColumn1.Width = 100;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Döküman Tipi";
            this.dataGridTextBoxColumn2.MappingName = "dokumanTipi";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "d";
            this.dataGridTextBoxColumn3.HeaderText = "Döküman Tarihi";
            this.dataGridTextBoxColumn3.MappingName = "dokumanTarih";
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.HeaderText = "Evrak No";
            this.dataGridTextBoxColumn4.MappingName = "dokumanEvrakNo";
            // 
            // tsEksik
            // 
            this.tsEksik.MappingName = "Eksik";
            // 
            // tsDepoFisi
            // 
            this.tsDepoFisi.MappingName = "DepoTransferFisi";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridDuzenle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 240);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuDuzenle);
            this.menuItem1.MenuItems.Add(this.menuSil);
            this.menuItem1.Text = "Seçenekler";
            // 
            // menuDuzenle
            // 
            this.menuDuzenle.Text = "Düzenle";
            this.menuDuzenle.Click += new System.EventHandler(this.menuDuzenle_Click);
            // 
            // menuSil
            // 
            this.menuSil.Text = "Sil";
            this.menuSil.Click += new System.EventHandler(this.menuSil_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            // 
            // FrmDuzenle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmDuzenle";
            this.Text = "Dökümanları Düzenle";
            ((System.ComponentModel.ISupportInitialize)(this.bsDokuman)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGrid gridDuzenle;
        private System.Windows.Forms.DataGridTableStyle tsDokuman;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuDuzenle;
        private System.Windows.Forms.MenuItem menuSil;
        private System.Windows.Forms.MenuItem menuVazgec;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTableStyle tsEksik;
        private System.Windows.Forms.DataGridTableStyle tsSatisFisi;
        private System.Windows.Forms.DataGridTableStyle tsDepoFisi;
        private System.Windows.Forms.BindingSource bsDokuman;
        private System.Windows.Forms.BindingSource bindingSource1;
    }
}
