namespace TerminalRenkBeden.Forms
{
    partial class FrmSatisFisi
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuKaydet = new System.Windows.Forms.MenuItem();
            this.menuSecenekler = new System.Windows.Forms.MenuItem();
            this.menuYeniStok = new System.Windows.Forms.MenuItem();
            this.menuCikis = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.tabFlexi = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmb_FisTipi = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btn_CariTemizle = new System.Windows.Forms.Button();
            this.cmbDepo = new System.Windows.Forms.ComboBox();
            this.cmbSube = new System.Windows.Forms.ComboBox();
            this.subeLabel = new System.Windows.Forms.Label();
            this.tarihPicker = new System.Windows.Forms.DateTimePicker();
            this.cariSecBtn = new System.Windows.Forms.Button();
            this.depoLabel = new System.Windows.Forms.Label();
            this.txtCari = new System.Windows.Forms.TextBox();
            this.tarihLabel = new System.Windows.Forms.Label();
            this.cariLabel = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSil = new System.Windows.Forms.Button();
            this.btnGuncelle = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.bsDokumanRow = new System.Windows.Forms.BindingSource(this.components);
            this.gridFlexi = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn16 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn11 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn12 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn13 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn14 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn15 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.cmb_Doviz = new System.Windows.Forms.ComboBox();
            this.btn_StokBul = new System.Windows.Forms.Button();
            this.cmbKalemDepo = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btnFiyatSec = new System.Windows.Forms.Button();
            this.txtIskonto = new System.Windows.Forms.TextBox();
            this.btnEkle = new System.Windows.Forms.Button();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.txtFiyat = new System.Windows.Forms.TextBox();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tab_Doviz = new System.Windows.Forms.TabPage();
            this.btn_TcmbKurGetir = new System.Windows.Forms.Button();
            this.btn_DovizKaydet = new System.Windows.Forms.Button();
            this.panel_DovizKur = new System.Windows.Forms.Panel();
            this.tab_Toplam = new System.Windows.Forms.TabPage();
            this.lbl_AraToplamDoviz = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lbl_GenelToplamDoviz = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cmb_DovizToplam = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel_Toplam = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tabFlexi.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsDokumanRow)).BeginInit();
            this.tab_Doviz.SuspendLayout();
            this.tab_Toplam.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuKaydet);
            this.mainMenu1.MenuItems.Add(this.menuSecenekler);
            // 
            // menuKaydet
            // 
            this.menuKaydet.Text = "Kaydet";
            this.menuKaydet.Click += new System.EventHandler(this.menuKaydet_Click);
            // 
            // menuSecenekler
            // 
            this.menuSecenekler.MenuItems.Add(this.menuYeniStok);
            this.menuSecenekler.MenuItems.Add(this.menuCikis);
            this.menuSecenekler.Text = "Seçenekler";
            // 
            // menuYeniStok
            // 
            this.menuYeniStok.Text = "Yeni Stok Aç";
            this.menuYeniStok.Click += new System.EventHandler(this.menuYeniStok_Click);
            // 
            // menuCikis
            // 
            this.menuCikis.Text = "Vazgeç";
            this.menuCikis.Click += new System.EventHandler(this.menuCikis_Click);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(100, 100);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 20);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            // 
            // tabFlexi
            // 
            this.tabFlexi.Controls.Add(this.tabPage1);
            this.tabFlexi.Controls.Add(this.tabPage2);
            this.tabFlexi.Controls.Add(this.tab_Doviz);
            this.tabFlexi.Controls.Add(this.tab_Toplam);
            this.tabFlexi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFlexi.Location = new System.Drawing.Point(0, 0);
            this.tabFlexi.Name = "tabFlexi";
            this.tabFlexi.SelectedIndex = 0;
            this.tabFlexi.Size = new System.Drawing.Size(238, 369);
            this.tabFlexi.TabIndex = 84;
            this.tabFlexi.SelectedIndexChanged += new System.EventHandler(this.tabFlexi_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(230, 340);
            this.tabPage1.Text = "Doküman";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.cmb_FisTipi);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.btn_CariTemizle);
            this.panel1.Controls.Add(this.cmbDepo);
            this.panel1.Controls.Add(this.cmbSube);
            this.panel1.Controls.Add(this.subeLabel);
            this.panel1.Controls.Add(this.tarihPicker);
            this.panel1.Controls.Add(this.cariSecBtn);
            this.panel1.Controls.Add(this.depoLabel);
            this.panel1.Controls.Add(this.txtCari);
            this.panel1.Controls.Add(this.tarihLabel);
            this.panel1.Controls.Add(this.cariLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(230, 340);
            // 
            // cmb_FisTipi
            // 
            this.cmb_FisTipi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_FisTipi.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmb_FisTipi.Items.Add("SATIS");
            this.cmb_FisTipi.Items.Add("IADE");
            this.cmb_FisTipi.Location = new System.Drawing.Point(40, 6);
            this.cmb_FisTipi.Name = "cmb_FisTipi";
            this.cmb_FisTipi.Size = new System.Drawing.Size(185, 19);
            this.cmb_FisTipi.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(3, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 20);
            this.label10.Text = "Tip:";
            // 
            // btn_CariTemizle
            // 
            this.btn_CariTemizle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_CariTemizle.BackColor = System.Drawing.Color.Red;
            this.btn_CariTemizle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btn_CariTemizle.Location = new System.Drawing.Point(197, 29);
            this.btn_CariTemizle.Name = "btn_CariTemizle";
            this.btn_CariTemizle.Size = new System.Drawing.Size(28, 19);
            this.btn_CariTemizle.TabIndex = 4;
            this.btn_CariTemizle.Text = "X";
            this.btn_CariTemizle.Click += new System.EventHandler(this.btn_CariTemizle_Click);
            // 
            // cmbDepo
            // 
            this.cmbDepo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDepo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbDepo.Location = new System.Drawing.Point(40, 80);
            this.cmbDepo.Name = "cmbDepo";
            this.cmbDepo.Size = new System.Drawing.Size(185, 19);
            this.cmbDepo.TabIndex = 6;
            this.cmbDepo.SelectedIndexChanged += new System.EventHandler(this.cmbDepo_SelectedIndexChanged);
            // 
            // cmbSube
            // 
            this.cmbSube.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSube.DisplayMember = "Kodu";
            this.cmbSube.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbSube.Location = new System.Drawing.Point(40, 53);
            this.cmbSube.Name = "cmbSube";
            this.cmbSube.Size = new System.Drawing.Size(185, 19);
            this.cmbSube.TabIndex = 5;
            this.cmbSube.ValueMember = "Kodu";
            this.cmbSube.SelectedIndexChanged += new System.EventHandler(this.cmbSube_SelectedIndexChanged);
            // 
            // subeLabel
            // 
            this.subeLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.subeLabel.Location = new System.Drawing.Point(3, 53);
            this.subeLabel.Name = "subeLabel";
            this.subeLabel.Size = new System.Drawing.Size(43, 20);
            this.subeLabel.Text = "Şube:";
            // 
            // tarihPicker
            // 
            this.tarihPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tarihPicker.CustomFormat = "dd/mm/yyyy";
            this.tarihPicker.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tarihPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.tarihPicker.Location = new System.Drawing.Point(41, 109);
            this.tarihPicker.Name = "tarihPicker";
            this.tarihPicker.Size = new System.Drawing.Size(184, 20);
            this.tarihPicker.TabIndex = 7;
            // 
            // cariSecBtn
            // 
            this.cariSecBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cariSecBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.cariSecBtn.Location = new System.Drawing.Point(157, 29);
            this.cariSecBtn.Name = "cariSecBtn";
            this.cariSecBtn.Size = new System.Drawing.Size(34, 19);
            this.cariSecBtn.TabIndex = 3;
            this.cariSecBtn.Text = "...";
            this.cariSecBtn.Click += new System.EventHandler(this.cariSecBtn_Click);
            // 
            // depoLabel
            // 
            this.depoLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.depoLabel.Location = new System.Drawing.Point(3, 80);
            this.depoLabel.Name = "depoLabel";
            this.depoLabel.Size = new System.Drawing.Size(49, 17);
            this.depoLabel.Text = "Depo:";
            // 
            // txtCari
            // 
            this.txtCari.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCari.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtCari.Location = new System.Drawing.Point(40, 29);
            this.txtCari.Name = "txtCari";
            this.txtCari.ReadOnly = true;
            this.txtCari.Size = new System.Drawing.Size(151, 19);
            this.txtCari.TabIndex = 2;
            this.txtCari.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCari_KeyDown);
            // 
            // tarihLabel
            // 
            this.tarihLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tarihLabel.Location = new System.Drawing.Point(3, 113);
            this.tarihLabel.Name = "tarihLabel";
            this.tarihLabel.Size = new System.Drawing.Size(33, 16);
            this.tarihLabel.Text = "Tarih:";
            // 
            // cariLabel
            // 
            this.cariLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cariLabel.Location = new System.Drawing.Point(3, 30);
            this.cariLabel.Name = "cariLabel";
            this.cariLabel.Size = new System.Drawing.Size(46, 18);
            this.cariLabel.Text = "Firma:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel3);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(230, 340);
            this.tabPage2.Text = "Kalemler";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.AutoScroll = true;
            this.panel3.AutoScrollMargin = new System.Drawing.Size(15, 15);
            this.panel3.Controls.Add(this.btnSil);
            this.panel3.Controls.Add(this.btnGuncelle);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.cmb_Doviz);
            this.panel3.Controls.Add(this.btn_StokBul);
            this.panel3.Controls.Add(this.cmbKalemDepo);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.textBox1);
            this.panel3.Controls.Add(this.btnFiyatSec);
            this.panel3.Controls.Add(this.txtIskonto);
            this.panel3.Controls.Add(this.btnEkle);
            this.panel3.Controls.Add(this.txtMiktar);
            this.panel3.Controls.Add(this.txtFiyat);
            this.panel3.Controls.Add(this.txtBarkod);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(230, 340);
            // 
            // btnSil
            // 
            this.btnSil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSil.Location = new System.Drawing.Point(188, 290);
            this.btnSil.Name = "btnSil";
            this.btnSil.Size = new System.Drawing.Size(39, 20);
            this.btnSil.TabIndex = 101;
            this.btnSil.Text = "Sil";
            this.btnSil.Click += new System.EventHandler(this.BtnSil_Click);
            // 
            // btnGuncelle
            // 
            this.btnGuncelle.Location = new System.Drawing.Point(4, 290);
            this.btnGuncelle.Name = "btnGuncelle";
            this.btnGuncelle.Size = new System.Drawing.Size(62, 20);
            this.btnGuncelle.TabIndex = 100;
            this.btnGuncelle.Text = "Güncelle";
            this.btnGuncelle.Click += new System.EventHandler(this.BtnGuncelle_Click);
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.btnGridGorunum);
            this.panel4.Controls.Add(this.gridFlexi);
            this.panel4.Location = new System.Drawing.Point(4, 133);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(223, 154);
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 18;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new System.EventHandler(this.btnGridGorunum_Click);
            // 
            // bsDokumanRow
            // 
            this.bsDokumanRow.DataSource = typeof(TerminalRenkBeden.Entities.DokumanRow);
            // 
            // gridFlexi
            // 
            this.gridFlexi.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridFlexi.DataSource = this.bsDokumanRow;
            this.gridFlexi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFlexi.Location = new System.Drawing.Point(0, 0);
            this.gridFlexi.Name = "gridFlexi";
            this.gridFlexi.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsDokumanRow.AllowNew = false;
            this.gridFlexi.Size = new System.Drawing.Size(223, 154);
            this.gridFlexi.TabIndex = 17;
            this.gridFlexi.TableStyles.Add(this.dataGridTableStyle1);
            this.gridFlexi.CurrentCellChanged += new System.EventHandler(this.gridFlexi_CurrentCellChanged);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn16);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn8);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn9);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn10);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn11);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn12);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn13);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn14);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn15);
            this.dataGridTableStyle1.MappingName = "DokumanRow";
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.HeaderText = "Barkod";
            this.dataGridTextBoxColumn4.MappingName = "Barkod";
            this.dataGridTextBoxColumn4.NullText = "";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Stok Cinsi";
            this.dataGridTextBoxColumn1.MappingName = "StokCinsi";
            this.dataGridTextBoxColumn1.NullText = "";
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.HeaderText = "Depo";
            this.dataGridTextBoxColumn5.MappingName = "DepoKodu";
            this.dataGridTextBoxColumn5.NullText = "";
            // 
            // dataGridTextBoxColumn16
            // 
            this.dataGridTextBoxColumn16.Format = "";
            this.dataGridTextBoxColumn16.HeaderText = "Fiyat";
            this.dataGridTextBoxColumn16.MappingName = "Fiyat";
            this.dataGridTextBoxColumn16.NullText = "";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.HeaderText = "Birim Fiyat";
            this.dataGridTextBoxColumn3.MappingName = "AdetFiyati";
            this.dataGridTextBoxColumn3.NullText = "";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Stok Kodu";
            this.dataGridTextBoxColumn2.MappingName = "StokKodu";
            this.dataGridTextBoxColumn2.NullText = "";
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.Format = "";
            this.dataGridTextBoxColumn6.HeaderText = "Çarpan";
            this.dataGridTextBoxColumn6.MappingName = "Carpan";
            this.dataGridTextBoxColumn6.NullText = "";
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.Format = "";
            this.dataGridTextBoxColumn7.HeaderText = "Vade";
            this.dataGridTextBoxColumn7.MappingName = "Vade";
            this.dataGridTextBoxColumn7.NullText = "";
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.Format = "";
            this.dataGridTextBoxColumn8.HeaderText = "Birim";
            this.dataGridTextBoxColumn8.MappingName = "Birim";
            this.dataGridTextBoxColumn8.NullText = "";
            // 
            // dataGridTextBoxColumn9
            // 
            this.dataGridTextBoxColumn9.Format = "";
            this.dataGridTextBoxColumn9.HeaderText = "Tutar";
            this.dataGridTextBoxColumn9.MappingName = "Tutar";
            this.dataGridTextBoxColumn9.NullText = "";
            // 
            // dataGridTextBoxColumn10
            // 
            this.dataGridTextBoxColumn10.Format = "";
            this.dataGridTextBoxColumn10.HeaderText = "İsk %";
            this.dataGridTextBoxColumn10.MappingName = "IskontoYuzde";
            this.dataGridTextBoxColumn10.NullText = "";
            // 
            // dataGridTextBoxColumn11
            // 
            this.dataGridTextBoxColumn11.Format = "";
            this.dataGridTextBoxColumn11.HeaderText = "İsk Tutar";
            this.dataGridTextBoxColumn11.MappingName = "IskontoTutar";
            this.dataGridTextBoxColumn11.NullText = "";
            // 
            // dataGridTextBoxColumn12
            // 
            this.dataGridTextBoxColumn12.Format = "";
            this.dataGridTextBoxColumn12.HeaderText = "Ara Top";
            this.dataGridTextBoxColumn12.MappingName = "AraTop";
            this.dataGridTextBoxColumn12.NullText = "";
            // 
            // dataGridTextBoxColumn13
            // 
            this.dataGridTextBoxColumn13.Format = "";
            this.dataGridTextBoxColumn13.HeaderText = "Kdv %";
            this.dataGridTextBoxColumn13.MappingName = "KdvOrani";
            this.dataGridTextBoxColumn13.NullText = "";
            // 
            // dataGridTextBoxColumn14
            // 
            this.dataGridTextBoxColumn14.Format = "";
            this.dataGridTextBoxColumn14.HeaderText = "Kdv Tutar";
            this.dataGridTextBoxColumn14.MappingName = "KdvTutar";
            this.dataGridTextBoxColumn14.NullText = "";
            // 
            // dataGridTextBoxColumn15
            // 
            this.dataGridTextBoxColumn15.Format = "";
            this.dataGridTextBoxColumn15.HeaderText = "Genel Top";
            this.dataGridTextBoxColumn15.MappingName = "GenelToplam";
            this.dataGridTextBoxColumn15.NullText = "";
            // 
            // cmb_Doviz
            // 
            this.cmb_Doviz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_Doviz.Enabled = false;
            this.cmb_Doviz.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmb_Doviz.Location = new System.Drawing.Point(133, 54);
            this.cmb_Doviz.Name = "cmb_Doviz";
            this.cmb_Doviz.Size = new System.Drawing.Size(54, 19);
            this.cmb_Doviz.TabIndex = 14;
            // 
            // btn_StokBul
            // 
            this.btn_StokBul.BackColor = System.Drawing.Color.Pink;
            this.btn_StokBul.Location = new System.Drawing.Point(89, 19);
            this.btn_StokBul.Name = "btn_StokBul";
            this.btn_StokBul.Size = new System.Drawing.Size(23, 19);
            this.btn_StokBul.TabIndex = 9;
            this.btn_StokBul.Text = "...";
            this.btn_StokBul.Click += new System.EventHandler(this.btn_StokBul_Click);
            // 
            // cmbKalemDepo
            // 
            this.cmbKalemDepo.DisplayMember = "DepoKodu";
            this.cmbKalemDepo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbKalemDepo.Location = new System.Drawing.Point(3, 54);
            this.cmbKalemDepo.Name = "cmbKalemDepo";
            this.cmbKalemDepo.Size = new System.Drawing.Size(79, 19);
            this.cmbKalemDepo.TabIndex = 12;
            this.cmbKalemDepo.ValueMember = "DepoKodu";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(3, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 19);
            this.label5.Text = "Depo";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.Info;
            this.textBox1.Location = new System.Drawing.Point(4, 79);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(223, 48);
            this.textBox1.TabIndex = 16;
            // 
            // btnFiyatSec
            // 
            this.btnFiyatSec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFiyatSec.Location = new System.Drawing.Point(208, 19);
            this.btnFiyatSec.Name = "btnFiyatSec";
            this.btnFiyatSec.Size = new System.Drawing.Size(19, 19);
            this.btnFiyatSec.TabIndex = 95;
            this.btnFiyatSec.Text = "...";
            this.btnFiyatSec.Click += new System.EventHandler(this.btnFiyatSec_Click);
            // 
            // txtIskonto
            // 
            this.txtIskonto.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtIskonto.Location = new System.Drawing.Point(89, 54);
            this.txtIskonto.Name = "txtIskonto";
            this.txtIskonto.Size = new System.Drawing.Size(36, 19);
            this.txtIskonto.TabIndex = 13;
            this.txtIskonto.GotFocus += new System.EventHandler(this.txtIskonto_GotFocus);
            this.txtIskonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIskonto_KeyDown);
            // 
            // btnEkle
            // 
            this.btnEkle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEkle.BackColor = System.Drawing.Color.LawnGreen;
            this.btnEkle.Enabled = false;
            this.btnEkle.Location = new System.Drawing.Point(193, 54);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(34, 19);
            this.btnEkle.TabIndex = 15;
            this.btnEkle.Text = "Ekle";
            this.btnEkle.Click += new System.EventHandler(this.BtnEkle_Click);
            this.btnEkle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnEkle_KeyDown);
            // 
            // txtMiktar
            // 
            this.txtMiktar.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtMiktar.Location = new System.Drawing.Point(119, 19);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(21, 19);
            this.txtMiktar.TabIndex = 10;
            this.txtMiktar.TextChanged += new System.EventHandler(this.txtMiktar_TextChanged);
            this.txtMiktar.GotFocus += new System.EventHandler(this.txtMiktar_GotFocus);
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // txtFiyat
            // 
            this.txtFiyat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFiyat.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.txtFiyat.ForeColor = System.Drawing.Color.Red;
            this.txtFiyat.Location = new System.Drawing.Point(146, 19);
            this.txtFiyat.Name = "txtFiyat";
            this.txtFiyat.Size = new System.Drawing.Size(66, 19);
            this.txtFiyat.TabIndex = 11;
            this.txtFiyat.GotFocus += new System.EventHandler(this.txtFiyat_GotFocus);
            this.txtFiyat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFiyat_KeyDown);
            // 
            // txtBarkod
            // 
            this.txtBarkod.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtBarkod.Location = new System.Drawing.Point(3, 19);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(88, 19);
            this.txtBarkod.TabIndex = 8;
            this.txtBarkod.GotFocus += new System.EventHandler(this.txtBarkod_GotFocus);
            this.txtBarkod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBarkod_KeyPress);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 18);
            this.label4.Text = "Barkod";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(146, 1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 19);
            this.label6.Text = "Fiyat";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(109, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 18);
            this.label2.Text = "Miktar";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(133, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 19);
            this.label3.Text = "Döviz";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(76, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 18);
            this.label1.Text = "İsk. (%)";
            // 
            // tab_Doviz
            // 
            this.tab_Doviz.Controls.Add(this.btn_TcmbKurGetir);
            this.tab_Doviz.Controls.Add(this.btn_DovizKaydet);
            this.tab_Doviz.Controls.Add(this.panel_DovizKur);
            this.tab_Doviz.Location = new System.Drawing.Point(4, 25);
            this.tab_Doviz.Name = "tab_Doviz";
            this.tab_Doviz.Size = new System.Drawing.Size(230, 340);
            this.tab_Doviz.Text = "Döviz";
            // 
            // btn_TcmbKurGetir
            // 
            this.btn_TcmbKurGetir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_TcmbKurGetir.Location = new System.Drawing.Point(3, 269);
            this.btn_TcmbKurGetir.Name = "btn_TcmbKurGetir";
            this.btn_TcmbKurGetir.Size = new System.Drawing.Size(134, 20);
            this.btn_TcmbKurGetir.TabIndex = 20;
            this.btn_TcmbKurGetir.Text = "TCMB'den Kur Getir";
            this.btn_TcmbKurGetir.Click += new System.EventHandler(this.btn_TcmbKurGetir_Click);
            // 
            // btn_DovizKaydet
            // 
            this.btn_DovizKaydet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_DovizKaydet.Location = new System.Drawing.Point(143, 269);
            this.btn_DovizKaydet.Name = "btn_DovizKaydet";
            this.btn_DovizKaydet.Size = new System.Drawing.Size(67, 20);
            this.btn_DovizKaydet.TabIndex = 21;
            this.btn_DovizKaydet.Text = "Kaydet";
            this.btn_DovizKaydet.Click += new System.EventHandler(this.btn_DovizKaydet_Click);
            // 
            // panel_DovizKur
            // 
            this.panel_DovizKur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_DovizKur.AutoScroll = true;
            this.panel_DovizKur.Location = new System.Drawing.Point(3, 3);
            this.panel_DovizKur.Name = "panel_DovizKur";
            this.panel_DovizKur.Size = new System.Drawing.Size(224, 260);
            // 
            // tab_Toplam
            // 
            this.tab_Toplam.Controls.Add(this.lbl_AraToplamDoviz);
            this.tab_Toplam.Controls.Add(this.label12);
            this.tab_Toplam.Controls.Add(this.lbl_GenelToplamDoviz);
            this.tab_Toplam.Controls.Add(this.label9);
            this.tab_Toplam.Controls.Add(this.cmb_DovizToplam);
            this.tab_Toplam.Controls.Add(this.label8);
            this.tab_Toplam.Controls.Add(this.panel_Toplam);
            this.tab_Toplam.Location = new System.Drawing.Point(4, 25);
            this.tab_Toplam.Name = "tab_Toplam";
            this.tab_Toplam.Size = new System.Drawing.Size(230, 340);
            this.tab_Toplam.Text = "Toplam";
            // 
            // lbl_AraToplamDoviz
            // 
            this.lbl_AraToplamDoviz.Location = new System.Drawing.Point(152, 0);
            this.lbl_AraToplamDoviz.Name = "lbl_AraToplamDoviz";
            this.lbl_AraToplamDoviz.Size = new System.Drawing.Size(65, 19);
            this.lbl_AraToplamDoviz.Text = "0.00";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Underline);
            this.label12.Location = new System.Drawing.Point(57, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 20);
            this.label12.Text = "Ara Toplam";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_GenelToplamDoviz
            // 
            this.lbl_GenelToplamDoviz.Location = new System.Drawing.Point(152, 20);
            this.lbl_GenelToplamDoviz.Name = "lbl_GenelToplamDoviz";
            this.lbl_GenelToplamDoviz.Size = new System.Drawing.Size(65, 19);
            this.lbl_GenelToplamDoviz.Text = "0.00";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Underline);
            this.label9.Location = new System.Drawing.Point(57, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 20);
            this.label9.Text = "Genel Toplam";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmb_DovizToplam
            // 
            this.cmb_DovizToplam.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmb_DovizToplam.Location = new System.Drawing.Point(3, 16);
            this.cmb_DovizToplam.Name = "cmb_DovizToplam";
            this.cmb_DovizToplam.Size = new System.Drawing.Size(48, 19);
            this.cmb_DovizToplam.TabIndex = 22;
            this.cmb_DovizToplam.SelectedIndexChanged += new System.EventHandler(this.cmb_DovizToplam_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.Text = "Döviz:";
            // 
            // panel_Toplam
            // 
            this.panel_Toplam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Toplam.AutoScroll = true;
            this.panel_Toplam.Location = new System.Drawing.Point(0, 43);
            this.panel_Toplam.Name = "panel_Toplam";
            this.panel_Toplam.Size = new System.Drawing.Size(230, 294);
            // 
            // panel5
            // 
            this.panel5.AutoScroll = true;
            this.panel5.Controls.Add(this.tabFlexi);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(238, 369);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 38);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 20);
            this.label7.Text = "Tutar:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 162);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(99, 20);
            this.label14.Text = "Genel Toplam:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(137, 38);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(76, 20);
            this.label15.Text = "label1";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(137, 162);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(76, 20);
            this.label16.Text = "label1";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(3, 69);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(99, 20);
            this.label17.Text = "İskonto:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(137, 131);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(76, 20);
            this.label18.Text = "label1";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(137, 69);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(76, 20);
            this.label19.Text = "label1";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(3, 131);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(99, 20);
            this.label20.Text = "KDV Tutarı:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(3, 99);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(99, 20);
            this.label21.Text = "Ara Toplam:";
            this.label21.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(137, 9);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(76, 20);
            this.label22.Text = "label1";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(137, 99);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(76, 20);
            this.label23.Text = "label1";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(3, 9);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(99, 20);
            this.label24.Text = "Kdv ? :";
            this.label24.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FrmSatisFisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 369);
            this.Controls.Add(this.panel5);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "FrmSatisFisi";
            this.Text = "Satış Fişi Girişi";
            this.Load += new System.EventHandler(this.FrmSatisFisi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSatisFisi_Closing);
            this.tabFlexi.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsDokumanRow)).EndInit();
            this.tab_Doviz.ResumeLayout(false);
            this.tab_Toplam.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.MenuItem menuKaydet;
        private System.Windows.Forms.MenuItem menuSecenekler;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.MenuItem menuCikis;
        private System.Windows.Forms.MenuItem menuYeniStok;
        private System.Windows.Forms.TabControl tabFlexi;
        private System.Windows.Forms.TabPage tabPage1;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.ComboBox cmbSube;
        private System.Windows.Forms.ComboBox cmbDepo;
        private System.Windows.Forms.Label subeLabel;
        private System.Windows.Forms.DateTimePicker tarihPicker;
        protected System.Windows.Forms.Button cariSecBtn;
        private System.Windows.Forms.Label depoLabel;
        protected System.Windows.Forms.TextBox txtCari;
        private System.Windows.Forms.Label tarihLabel;
        private System.Windows.Forms.Label cariLabel;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox cmb_Doviz;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_StokBul;
        private System.Windows.Forms.ComboBox cmbKalemDepo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btnFiyatSec;
        private System.Windows.Forms.TextBox txtIskonto;
        private System.Windows.Forms.Button btnEkle;
        private System.Windows.Forms.TextBox txtMiktar;
        private System.Windows.Forms.TextBox txtFiyat;
        private System.Windows.Forms.TextBox txtBarkod;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGrid gridFlexi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tab_Toplam;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel panel_Toplam;
        private System.Windows.Forms.Label lbl_GenelToplamDoviz;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmb_DovizToplam;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbl_AraToplamDoviz;
        private System.Windows.Forms.Label label12;
        protected System.Windows.Forms.Button btn_CariTemizle;
        protected System.Windows.Forms.ComboBox cmb_FisTipi;
        private System.Windows.Forms.Label label10;
        protected System.Windows.Forms.BindingSource bsDokumanRow;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn10;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn11;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn12;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn13;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn14;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn15;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn16;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnGridGorunum;
        private System.Windows.Forms.Button btnSil;
        private System.Windows.Forms.Button btnGuncelle;
        private System.Windows.Forms.TabPage tab_Doviz;
        private System.Windows.Forms.Button btn_TcmbKurGetir;
        private System.Windows.Forms.Button btn_DovizKaydet;
        private System.Windows.Forms.Panel panel_DovizKur;
        private System.Windows.Forms.Label label6;
    }
}
