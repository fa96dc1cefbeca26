namespace TerminalRenkBeden.Forms
{
	partial class FrmVeriAl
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
			this.chckMuhasebeGrubu = new System.Windows.Forms.CheckBox();
			this.chckSube = new System.Windows.Forms.CheckBox();
			this.chckStok = new System.Windows.Forms.CheckBox();
			this.chckCari = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnEsitle = new System.Windows.Forms.Button();
			this.lblStatusMessage = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblMuhGrup = new System.Windows.Forms.Label();
			this.lblSube = new System.Windows.Forms.Label();
			this.lblStok = new System.Windows.Forms.Label();
			this.lblCari = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblFiyat = new System.Windows.Forms.Label();
			this.chckFiyat = new System.Windows.Forms.CheckBox();
			this.chckOverrideFilter = new System.Windows.Forms.CheckBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuVazgec = new System.Windows.Forms.MenuItem();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// chckMuhasebeGrubu
			// 
			this.chckMuhasebeGrubu.Checked = true;
			this.chckMuhasebeGrubu.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chckMuhasebeGrubu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.chckMuhasebeGrubu.Location = new System.Drawing.Point(8, 39);
			this.chckMuhasebeGrubu.Name = "chckMuhasebeGrubu";
			this.chckMuhasebeGrubu.Size = new System.Drawing.Size(132, 20);
			this.chckMuhasebeGrubu.TabIndex = 0;
			this.chckMuhasebeGrubu.Text = "Muhasebe Grupları";
			// 
			// chckSube
			// 
			this.chckSube.Checked = true;
			this.chckSube.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chckSube.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.chckSube.Location = new System.Drawing.Point(8, 65);
			this.chckSube.Name = "chckSube";
			this.chckSube.Size = new System.Drawing.Size(132, 20);
			this.chckSube.TabIndex = 1;
			this.chckSube.Text = "Şube, Depo, Birim";
			// 
			// chckStok
			// 
			this.chckStok.Checked = true;
			this.chckStok.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chckStok.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.chckStok.Location = new System.Drawing.Point(8, 91);
			this.chckStok.Name = "chckStok";
			this.chckStok.Size = new System.Drawing.Size(76, 20);
			this.chckStok.TabIndex = 4;
			this.chckStok.Text = "Stoklar";
			// 
			// chckCari
			// 
			this.chckCari.Checked = true;
			this.chckCari.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chckCari.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.chckCari.Location = new System.Drawing.Point(8, 140);
			this.chckCari.Name = "chckCari";
			this.chckCari.Size = new System.Drawing.Size(65, 20);
			this.chckCari.TabIndex = 5;
			this.chckCari.Text = "Cariler";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(218, 29);
			this.label1.Text = "Eşitlenecek Tablolar";
			// 
			// btnEsitle
			// 
			this.btnEsitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEsitle.Location = new System.Drawing.Point(191, 183);
			this.btnEsitle.Name = "btnEsitle";
			this.btnEsitle.Size = new System.Drawing.Size(44, 23);
			this.btnEsitle.TabIndex = 7;
			this.btnEsitle.Text = "Eşitle";
			this.btnEsitle.Click += new System.EventHandler(this.btnEsitle_Click);
			// 
			// lblStatusMessage
			// 
			this.lblStatusMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblStatusMessage.Location = new System.Drawing.Point(68, 209);
			this.lblStatusMessage.Name = "lblStatusMessage";
			this.lblStatusMessage.Size = new System.Drawing.Size(156, 19);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 209);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 19);
			this.label2.Text = "Durum:";
			// 
			// lblMuhGrup
			// 
			this.lblMuhGrup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMuhGrup.Location = new System.Drawing.Point(146, 39);
			this.lblMuhGrup.Name = "lblMuhGrup";
			this.lblMuhGrup.Size = new System.Drawing.Size(89, 18);
			// 
			// lblSube
			// 
			this.lblSube.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSube.Location = new System.Drawing.Point(146, 67);
			this.lblSube.Name = "lblSube";
			this.lblSube.Size = new System.Drawing.Size(89, 18);
			// 
			// lblStok
			// 
			this.lblStok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblStok.Location = new System.Drawing.Point(146, 91);
			this.lblStok.Name = "lblStok";
			this.lblStok.Size = new System.Drawing.Size(89, 20);
			// 
			// lblCari
			// 
			this.lblCari.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblCari.Location = new System.Drawing.Point(146, 140);
			this.lblCari.Name = "lblCari";
			this.lblCari.Size = new System.Drawing.Size(89, 20);
			// 
			// panel5
			// 
			this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel5.BackColor = System.Drawing.SystemColors.Highlight;
			this.panel5.Location = new System.Drawing.Point(0, 23);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(238, 10);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.SystemColors.Highlight;
			this.panel1.Location = new System.Drawing.Point(0, 166);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(238, 10);
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.Controls.Add(this.lblFiyat);
			this.panel2.Controls.Add(this.chckFiyat);
			this.panel2.Controls.Add(this.chckOverrideFilter);
			this.panel2.Controls.Add(this.lblStatusMessage);
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.chckStok);
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Controls.Add(this.chckCari);
			this.panel2.Controls.Add(this.btnEsitle);
			this.panel2.Controls.Add(this.lblMuhGrup);
			this.panel2.Controls.Add(this.lblCari);
			this.panel2.Controls.Add(this.chckMuhasebeGrubu);
			this.panel2.Controls.Add(this.lblStok);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.lblSube);
			this.panel2.Controls.Add(this.chckSube);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(238, 240);
			// 
			// lblFiyat
			// 
			this.lblFiyat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblFiyat.Location = new System.Drawing.Point(146, 117);
			this.lblFiyat.Name = "lblFiyat";
			this.lblFiyat.Size = new System.Drawing.Size(89, 20);
			// 
			// chckFiyat
			// 
			this.chckFiyat.Checked = true;
			this.chckFiyat.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chckFiyat.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.chckFiyat.Location = new System.Drawing.Point(8, 117);
			this.chckFiyat.Name = "chckFiyat";
			this.chckFiyat.Size = new System.Drawing.Size(76, 20);
			this.chckFiyat.TabIndex = 33;
			this.chckFiyat.Text = "Fiyatlar";
			// 
			// chckOverrideFilter
			// 
			this.chckOverrideFilter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.chckOverrideFilter.Location = new System.Drawing.Point(8, 182);
			this.chckOverrideFilter.Name = "chckOverrideFilter";
			this.chckOverrideFilter.Size = new System.Drawing.Size(153, 24);
			this.chckOverrideFilter.TabIndex = 23;
			this.chckOverrideFilter.Text = "Filtreleri D. Dışı Bırak";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuVazgec);
			// 
			// menuVazgec
			// 
			this.menuVazgec.Text = "Vazgeç";
			this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
			// 
			// FrmVeriAl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(238, 240);
			this.Controls.Add(this.panel2);
			this.Menu = this.mainMenu1;
			this.Name = "FrmVeriAl";
			this.Text = "Eşitleme ( Veri Al )";
			this.Load += new System.EventHandler(this.FrmVeriAl_Load);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.CheckBox chckMuhasebeGrubu;
		private System.Windows.Forms.CheckBox chckSube;
		private System.Windows.Forms.CheckBox chckStok;
		private System.Windows.Forms.CheckBox chckCari;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnEsitle;
		private System.Windows.Forms.Label lblStatusMessage;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblMuhGrup;
		private System.Windows.Forms.Label lblSube;
		private System.Windows.Forms.Label lblStok;
		private System.Windows.Forms.Label lblCari;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuVazgec;
		private System.Windows.Forms.CheckBox chckOverrideFilter;
		private System.Windows.Forms.Label lblFiyat;
		private System.Windows.Forms.CheckBox chckFiyat;
	}
}
