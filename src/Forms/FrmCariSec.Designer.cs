namespace TerminalRenkBeden.Forms
{
    partial class FrmCariSec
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
            this.txtArama = new System.Windows.Forms.TextBox();
            this.btnAra = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.bsCari = new System.Windows.Forms.BindingSource(this.components);
            this.gridArama = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.btn_Caps = new System.Windows.Forms.Button();
            this.btn_Sil = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuSec = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCari)).BeginInit();
            this.SuspendLayout();
            // 
            // txtArama
            // 
            this.txtArama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArama.Location = new System.Drawing.Point(3, 5);
            this.txtArama.Name = "txtArama";
            this.txtArama.Size = new System.Drawing.Size(160, 23);
            this.txtArama.TabIndex = 2;
            this.txtArama.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtArama_KeyDown);
            // 
            // btnAra
            // 
            this.btnAra.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAra.Location = new System.Drawing.Point(199, 5);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(36, 23);
            this.btnAra.TabIndex = 1;
            this.btnAra.Text = "Ara";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.btn_Caps);
            this.panel3.Controls.Add(this.btn_Sil);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.txtArama);
            this.panel3.Controls.Add(this.btnAra);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 269);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.btnGridGorunum);
            this.panel2.Controls.Add(this.gridArama);
            this.panel2.Location = new System.Drawing.Point(3, 139);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(232, 99);
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 7;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new System.EventHandler(this.btnGridGorunum_Click);
            // 
            // bsCari
            // 
            this.bsCari.DataSource = typeof(TerminalRenkBeden.Entities.Cari);
            // 
            // gridArama
            // 
            this.gridArama.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridArama.DataSource = this.bsCari;
            this.gridArama.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridArama.Location = new System.Drawing.Point(0, 0);
            this.gridArama.Name = "gridArama";
            this.gridArama.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsCari.AllowNew = false;
            this.gridArama.Size = new System.Drawing.Size(232, 99);
            this.gridArama.TabIndex = 0;
            this.gridArama.TableStyles.Add(this.dataGridTableStyle1);
            this.gridArama.DoubleClick += new System.EventHandler(this.gridArama_DoubleClick);
            this.gridArama.CurrentCellChanged += new System.EventHandler(this.gridArama_CurrentCellChanged);
            this.gridArama.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridArama_KeyDown);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.MappingName = "Cari";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Hesap Kodu";
            this.dataGridTextBoxColumn2.MappingName = "HesapKodu";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 90;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.HeaderText = "Unvan";
            this.dataGridTextBoxColumn3.MappingName = "Unvan";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 150;
            // 
            // btn_Caps
            // 
            this.btn_Caps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Caps.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btn_Caps.Location = new System.Drawing.Point(168, 5);
            this.btn_Caps.Name = "btn_Caps";
            this.btn_Caps.Size = new System.Drawing.Size(25, 23);
            this.btn_Caps.TabIndex = 5;
            this.btn_Caps.Text = "A";
            this.btn_Caps.Click += new System.EventHandler(this.btn_Caps_Click);
            // 
            // btn_Sil
            // 
            this.btn_Sil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Sil.Location = new System.Drawing.Point(139, 5);
            this.btn_Sil.Name = "btn_Sil";
            this.btn_Sil.Size = new System.Drawing.Size(24, 23);
            this.btn_Sil.TabIndex = 3;
            this.btn_Sil.Text = "<-";
            this.btn_Sil.Click += new System.EventHandler(this.btn_Sil_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(3, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 102);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSec);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuSec
            // 
            this.menuSec.Text = "Seç";
            this.menuSec.Click += new System.EventHandler(this.menuSec_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // FrmCariSec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 269);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmCariSec";
            this.Text = "Cari Arama";
            this.Load += new System.EventHandler(this.FrmCariSec_Load);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCari)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox txtArama;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGrid gridArama;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuSec;
        private System.Windows.Forms.MenuItem menuVazgec;
        private System.Windows.Forms.Button btn_Sil;
        private System.Windows.Forms.Button btn_Caps;
        private System.Windows.Forms.BindingSource bsCari;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.Button btnGridGorunum;
        private System.Windows.Forms.Panel panel2;
    }
}
