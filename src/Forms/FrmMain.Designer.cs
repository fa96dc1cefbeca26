namespace TerminalRenkBeden.Forms
{
    partial class FrmMain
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuIslemler = new System.Windows.Forms.MenuItem();
            this.menuEsitleme = new System.Windows.Forms.MenuItem();
            this.menuVeriAl = new System.Windows.Forms.MenuItem();
            this.menuVeriGonder = new System.Windows.Forms.MenuItem();
            this.menuStokBakiye = new System.Windows.Forms.MenuItem();
            this.menuEtiketGonder = new System.Windows.Forms.MenuItem();
            this.menuUrunler = new System.Windows.Forms.MenuItem();
            this.menuFiyatiDegisenler = new System.Windows.Forms.MenuItem();
            this.menuDuzenle = new System.Windows.Forms.MenuItem();
            this.menuFaturaDuzenle = new System.Windows.Forms.MenuItem();
            this.menuEksikDuzenle = new System.Windows.Forms.MenuItem();
            this.menuDepoFisiDuzenle = new System.Windows.Forms.MenuItem();
            this.menuSatisFisiDuzenle = new System.Windows.Forms.MenuItem();
            this.menuParametreler = new System.Windows.Forms.MenuItem();
            this.menu_YaziciAyarlari = new System.Windows.Forms.MenuItem();
            this.menuCikis = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabFatura = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAlisIadeFatura = new System.Windows.Forms.Button();
            this.btnAlisFatura = new System.Windows.Forms.Button();
            this.btnSatisFatura = new System.Windows.Forms.Button();
            this.btnSatisIadeFatura = new System.Windows.Forms.Button();
            this.tabIrsaliye = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAlisIrsaliye = new System.Windows.Forms.Button();
            this.btnAlisIadeIrsaliye = new System.Windows.Forms.Button();
            this.btnSatisIrsaliye = new System.Windows.Forms.Button();
            this.btnSatisIadeIrsaliye = new System.Windows.Forms.Button();
            this.tabDepoSayim = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnEksikBildirme = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnEtiketYazdir = new System.Windows.Forms.Button();
            this.btnDepoTransfer = new System.Windows.Forms.Button();
            this.btnSayim = new System.Windows.Forms.Button();
            this.tabMagazaYonetimi = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnFiyatGor = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnUrunTeslimati = new System.Windows.Forms.Button();
            this.btn_SatisFisi = new System.Windows.Forms.Button();
            this.tabSiparis = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnSatisKapatma = new System.Windows.Forms.Button();
            this.btnFaturaKontrol = new System.Windows.Forms.Button();
            this.btnAlisKapama = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabFatura.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabIrsaliye.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabDepoSayim.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabMagazaYonetimi.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tabSiparis.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuIslemler);
            this.mainMenu1.MenuItems.Add(this.menuCikis);
            // 
            // menuIslemler
            // 
            this.menuIslemler.MenuItems.Add(this.menuEsitleme);
            this.menuIslemler.MenuItems.Add(this.menuStokBakiye);
            this.menuIslemler.MenuItems.Add(this.menuEtiketGonder);
            this.menuIslemler.MenuItems.Add(this.menuDuzenle);
            this.menuIslemler.MenuItems.Add(this.menuParametreler);
            this.menuIslemler.MenuItems.Add(this.menu_YaziciAyarlari);
            this.menuIslemler.Text = "İşlemler";
            // 
            // menuEsitleme
            // 
            this.menuEsitleme.MenuItems.Add(this.menuVeriAl);
            this.menuEsitleme.MenuItems.Add(this.menuVeriGonder);
            this.menuEsitleme.Text = "Eşitleme";
            // 
            // menuVeriAl
            // 
            this.menuVeriAl.Text = "Veri Al";
            this.menuVeriAl.Click += new System.EventHandler(this.menuVeriAl_Click);
            // 
            // menuVeriGonder
            // 
            this.menuVeriGonder.Text = "Veri Gönder";
            this.menuVeriGonder.Click += new System.EventHandler(this.menuVeriGonder_Click);
            // 
            // menuStokBakiye
            // 
            this.menuStokBakiye.Text = "Stok Bakiye/Fiyat";
            this.menuStokBakiye.Click += new System.EventHandler(this.menuStokBakiye_Click);
            // 
            // menuEtiketGonder
            // 
            this.menuEtiketGonder.MenuItems.Add(this.menuUrunler);
            this.menuEtiketGonder.MenuItems.Add(this.menuFiyatiDegisenler);
            this.menuEtiketGonder.Text = "Etiket Gönder";
            // 
            // menuUrunler
            // 
            this.menuUrunler.Text = "Ürünler";
            // 
            // menuFiyatiDegisenler
            // 
            this.menuFiyatiDegisenler.Text = "Fiyatı Değişenler";
            // 
            // menuDuzenle
            // 
            this.menuDuzenle.MenuItems.Add(this.menuFaturaDuzenle);
            this.menuDuzenle.MenuItems.Add(this.menuEksikDuzenle);
            this.menuDuzenle.MenuItems.Add(this.menuDepoFisiDuzenle);
            this.menuDuzenle.MenuItems.Add(this.menuSatisFisiDuzenle);
            this.menuDuzenle.Text = "Düzenle";
            // 
            // menuFaturaDuzenle
            // 
            this.menuFaturaDuzenle.Text = "Fatura / İrsaliye";
            this.menuFaturaDuzenle.Click += new System.EventHandler(this.menuFaturaDuzenle_Click);
            // 
            // menuEksikDuzenle
            // 
            this.menuEksikDuzenle.Text = "Eksikler";
            this.menuEksikDuzenle.Click += new System.EventHandler(this.menuEksikDuzenle_Click);
            // 
            // menuDepoFisiDuzenle
            // 
            this.menuDepoFisiDuzenle.Text = "Depo Fişleri";
            this.menuDepoFisiDuzenle.Click += new System.EventHandler(this.menuDepoFisiDuzenle_Click);
            // 
            // menuSatisFisiDuzenle
            // 
            this.menuSatisFisiDuzenle.Text = "Satış Fişleri";
            this.menuSatisFisiDuzenle.Click += new System.EventHandler(this.menuSatisFisiDuzenle_Click);
            // 
            // menuParametreler
            // 
            this.menuParametreler.Text = "Parametreler";
            this.menuParametreler.Click += new System.EventHandler(this.menuParametreler_Click);
            // 
            // menu_YaziciAyarlari
            // 
            this.menu_YaziciAyarlari.Text = "Yazıcı Ayarları";
            this.menu_YaziciAyarlari.Click += new System.EventHandler(this.menu_YaziciAyarlari_Click);
            // 
            // menuCikis
            // 
            this.menuCikis.Text = "Çıkış";
            this.menuCikis.Click += new System.EventHandler(this.menuCikis_Click);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(234, 511);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabFatura);
            this.tabControl1.Controls.Add(this.tabIrsaliye);
            this.tabControl1.Controls.Add(this.tabDepoSayim);
            this.tabControl1.Controls.Add(this.tabMagazaYonetimi);
            this.tabControl1.Controls.Add(this.tabSiparis);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(234, 511);
            this.tabControl1.TabIndex = 4;
            // 
            // tabFatura
            // 
            this.tabFatura.AutoScroll = true;
            this.tabFatura.BackColor = System.Drawing.Color.PapayaWhip;
            this.tabFatura.Controls.Add(this.panel3);
            this.tabFatura.Location = new System.Drawing.Point(4, 25);
            this.tabFatura.Name = "tabFatura";
            this.tabFatura.Size = new System.Drawing.Size(226, 482);
            this.tabFatura.Text = "Fatura";
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.BackColor = System.Drawing.Color.PapayaWhip;
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.btnAlisIadeFatura);
            this.panel3.Controls.Add(this.btnAlisFatura);
            this.panel3.Controls.Add(this.btnSatisFatura);
            this.panel3.Controls.Add(this.btnSatisIadeFatura);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(226, 482);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(25, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 28);
            this.label1.Text = "Fatura";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAlisIadeFatura
            // 
            this.btnAlisIadeFatura.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlisIadeFatura.Location = new System.Drawing.Point(25, 75);
            this.btnAlisIadeFatura.Name = "btnAlisIadeFatura";
            this.btnAlisIadeFatura.Size = new System.Drawing.Size(176, 29);
            this.btnAlisIadeFatura.TabIndex = 0;
            this.btnAlisIadeFatura.Text = "Alış İade";
            this.btnAlisIadeFatura.Click += new System.EventHandler(this.btnAlisIadeFatura_Click);
            // 
            // btnAlisFatura
            // 
            this.btnAlisFatura.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlisFatura.Location = new System.Drawing.Point(25, 40);
            this.btnAlisFatura.Name = "btnAlisFatura";
            this.btnAlisFatura.Size = new System.Drawing.Size(176, 29);
            this.btnAlisFatura.TabIndex = 0;
            this.btnAlisFatura.Text = "Alış";
            this.btnAlisFatura.Click += new System.EventHandler(this.btnAlisFatura_Click);
            // 
            // btnSatisFatura
            // 
            this.btnSatisFatura.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSatisFatura.Location = new System.Drawing.Point(25, 110);
            this.btnSatisFatura.Name = "btnSatisFatura";
            this.btnSatisFatura.Size = new System.Drawing.Size(176, 29);
            this.btnSatisFatura.TabIndex = 0;
            this.btnSatisFatura.Text = "Satış";
            this.btnSatisFatura.Click += new System.EventHandler(this.btnSatisFatura_Click);
            // 
            // btnSatisIadeFatura
            // 
            this.btnSatisIadeFatura.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSatisIadeFatura.Location = new System.Drawing.Point(25, 145);
            this.btnSatisIadeFatura.Name = "btnSatisIadeFatura";
            this.btnSatisIadeFatura.Size = new System.Drawing.Size(176, 29);
            this.btnSatisIadeFatura.TabIndex = 0;
            this.btnSatisIadeFatura.Text = "Satış İade";
            this.btnSatisIadeFatura.Click += new System.EventHandler(this.btnSatisIadeFatura_Click);
            // 
            // tabIrsaliye
            // 
            this.tabIrsaliye.AutoScroll = true;
            this.tabIrsaliye.BackColor = System.Drawing.Color.DarkKhaki;
            this.tabIrsaliye.Controls.Add(this.panel4);
            this.tabIrsaliye.Location = new System.Drawing.Point(4, 25);
            this.tabIrsaliye.Name = "tabIrsaliye";
            this.tabIrsaliye.Size = new System.Drawing.Size(226, 482);
            this.tabIrsaliye.Text = "İrsaliye";
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.BackColor = System.Drawing.Color.DarkKhaki;
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.btnAlisIrsaliye);
            this.panel4.Controls.Add(this.btnAlisIadeIrsaliye);
            this.panel4.Controls.Add(this.btnSatisIrsaliye);
            this.panel4.Controls.Add(this.btnSatisIadeIrsaliye);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(226, 482);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(25, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(178, 28);
            this.label2.Text = "İrsaliye";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAlisIrsaliye
            // 
            this.btnAlisIrsaliye.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlisIrsaliye.Location = new System.Drawing.Point(25, 40);
            this.btnAlisIrsaliye.Name = "btnAlisIrsaliye";
            this.btnAlisIrsaliye.Size = new System.Drawing.Size(178, 29);
            this.btnAlisIrsaliye.TabIndex = 0;
            this.btnAlisIrsaliye.Text = "Alış";
            this.btnAlisIrsaliye.Click += new System.EventHandler(this.btnAlisIrsaliye_Click);
            // 
            // btnAlisIadeIrsaliye
            // 
            this.btnAlisIadeIrsaliye.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlisIadeIrsaliye.Location = new System.Drawing.Point(25, 75);
            this.btnAlisIadeIrsaliye.Name = "btnAlisIadeIrsaliye";
            this.btnAlisIadeIrsaliye.Size = new System.Drawing.Size(178, 29);
            this.btnAlisIadeIrsaliye.TabIndex = 0;
            this.btnAlisIadeIrsaliye.Text = "Alış İade";
            this.btnAlisIadeIrsaliye.Click += new System.EventHandler(this.btnAlisIadeIrsaliye_Click);
            // 
            // btnSatisIrsaliye
            // 
            this.btnSatisIrsaliye.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSatisIrsaliye.Location = new System.Drawing.Point(25, 110);
            this.btnSatisIrsaliye.Name = "btnSatisIrsaliye";
            this.btnSatisIrsaliye.Size = new System.Drawing.Size(178, 29);
            this.btnSatisIrsaliye.TabIndex = 0;
            this.btnSatisIrsaliye.Text = "Satış";
            this.btnSatisIrsaliye.Click += new System.EventHandler(this.btnSatisIrsaliye_Click);
            // 
            // btnSatisIadeIrsaliye
            // 
            this.btnSatisIadeIrsaliye.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSatisIadeIrsaliye.Location = new System.Drawing.Point(25, 145);
            this.btnSatisIadeIrsaliye.Name = "btnSatisIadeIrsaliye";
            this.btnSatisIadeIrsaliye.Size = new System.Drawing.Size(178, 29);
            this.btnSatisIadeIrsaliye.TabIndex = 0;
            this.btnSatisIadeIrsaliye.Text = "Satış İade";
            this.btnSatisIadeIrsaliye.Click += new System.EventHandler(this.btnSatisIadeIrsaliye_Click);
            // 
            // tabDepoSayim
            // 
            this.tabDepoSayim.AutoScroll = true;
            this.tabDepoSayim.BackColor = System.Drawing.Color.Thistle;
            this.tabDepoSayim.Controls.Add(this.panel1);
            this.tabDepoSayim.Location = new System.Drawing.Point(4, 25);
            this.tabDepoSayim.Name = "tabDepoSayim";
            this.tabDepoSayim.Size = new System.Drawing.Size(226, 482);
            this.tabDepoSayim.Text = "Depo / Sayım";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Thistle;
            this.panel1.Controls.Add(this.btnEksikBildirme);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.btnEtiketYazdir);
            this.panel1.Controls.Add(this.btnDepoTransfer);
            this.panel1.Controls.Add(this.btnSayim);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 482);
            // 
            // btnEksikBildirme
            // 
            this.btnEksikBildirme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEksikBildirme.Location = new System.Drawing.Point(25, 111);
            this.btnEksikBildirme.Name = "btnEksikBildirme";
            this.btnEksikBildirme.Size = new System.Drawing.Size(171, 29);
            this.btnEksikBildirme.TabIndex = 1;
            this.btnEksikBildirme.Text = "Eksik Bildirme";
            this.btnEksikBildirme.Click += new System.EventHandler(this.btnEksikBildirme_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(25, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 28);
            this.label3.Text = "Depo / Sayım";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnEtiketYazdir
            // 
            this.btnEtiketYazdir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEtiketYazdir.Location = new System.Drawing.Point(25, 146);
            this.btnEtiketYazdir.Name = "btnEtiketYazdir";
            this.btnEtiketYazdir.Size = new System.Drawing.Size(171, 29);
            this.btnEtiketYazdir.TabIndex = 13;
            this.btnEtiketYazdir.Text = "Etiket Yazdır";
            this.btnEtiketYazdir.Click += new System.EventHandler(this.btnEtiketYazdir_Click);
            // 
            // btnDepoTransfer
            // 
            this.btnDepoTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDepoTransfer.Location = new System.Drawing.Point(25, 40);
            this.btnDepoTransfer.Name = "btnDepoTransfer";
            this.btnDepoTransfer.Size = new System.Drawing.Size(171, 29);
            this.btnDepoTransfer.TabIndex = 9;
            this.btnDepoTransfer.Text = "Depo Transferi";
            this.btnDepoTransfer.Click += new System.EventHandler(this.btnDepoTransfer_Click);
            // 
            // btnSayim
            // 
            this.btnSayim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSayim.Location = new System.Drawing.Point(25, 76);
            this.btnSayim.Name = "btnSayim";
            this.btnSayim.Size = new System.Drawing.Size(171, 29);
            this.btnSayim.TabIndex = 10;
            this.btnSayim.Text = "Sayım";
            this.btnSayim.Click += new System.EventHandler(this.btnSayim_Click);
            // 
            // tabMagazaYonetimi
            // 
            this.tabMagazaYonetimi.Controls.Add(this.panel5);
            this.tabMagazaYonetimi.Location = new System.Drawing.Point(4, 25);
            this.tabMagazaYonetimi.Name = "tabMagazaYonetimi";
            this.tabMagazaYonetimi.Size = new System.Drawing.Size(226, 482);
            this.tabMagazaYonetimi.Text = "Mağaza Yönetimi";
            // 
            // panel5
            // 
            this.panel5.AutoScroll = true;
            this.panel5.BackColor = System.Drawing.Color.SeaGreen;
            this.panel5.Controls.Add(this.btnFiyatGor);
            this.panel5.Controls.Add(this.label4);
            this.panel5.Controls.Add(this.btnUrunTeslimati);
            this.panel5.Controls.Add(this.btn_SatisFisi);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(226, 482);
            // 
            // btnFiyatGor
            // 
            this.btnFiyatGor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFiyatGor.Location = new System.Drawing.Point(25, 110);
            this.btnFiyatGor.Name = "btnFiyatGor";
            this.btnFiyatGor.Size = new System.Drawing.Size(171, 29);
            this.btnFiyatGor.TabIndex = 18;
            this.btnFiyatGor.Text = "Fiyat Gör (Offline)";
            this.btnFiyatGor.Click += new System.EventHandler(this.btnFiyatGor_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(25, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(171, 28);
            this.label4.Text = "Mağaza Yönetimi";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnUrunTeslimati
            // 
            this.btnUrunTeslimati.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUrunTeslimati.Location = new System.Drawing.Point(25, 40);
            this.btnUrunTeslimati.Name = "btnUrunTeslimati";
            this.btnUrunTeslimati.Size = new System.Drawing.Size(171, 29);
            this.btnUrunTeslimati.TabIndex = 17;
            this.btnUrunTeslimati.Text = "Ürün Teslimatı";
            this.btnUrunTeslimati.Click += new System.EventHandler(this.btnUrunTeslimati_Click);
            // 
            // btn_SatisFisi
            // 
            this.btn_SatisFisi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SatisFisi.Location = new System.Drawing.Point(25, 75);
            this.btn_SatisFisi.Name = "btn_SatisFisi";
            this.btn_SatisFisi.Size = new System.Drawing.Size(171, 29);
            this.btn_SatisFisi.TabIndex = 15;
            this.btn_SatisFisi.Text = "Satış Fişi";
            this.btn_SatisFisi.Click += new System.EventHandler(this.btn_SatisFisi_Click);
            // 
            // tabSiparis
            // 
            this.tabSiparis.AutoScroll = true;
            this.tabSiparis.BackColor = System.Drawing.Color.Thistle;
            this.tabSiparis.Controls.Add(this.panel6);
            this.tabSiparis.Location = new System.Drawing.Point(4, 25);
            this.tabSiparis.Name = "tabSiparis";
            this.tabSiparis.Size = new System.Drawing.Size(226, 482);
            this.tabSiparis.Text = "Sipariş";
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.AutoScroll = true;
            this.panel6.BackColor = System.Drawing.Color.Thistle;
            this.panel6.Controls.Add(this.btnSatisKapatma);
            this.panel6.Controls.Add(this.btnFaturaKontrol);
            this.panel6.Controls.Add(this.btnAlisKapama);
            this.panel6.Controls.Add(this.label5);
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(226, 482);
            // 
            // btnSatisKapatma
            // 
            this.btnSatisKapatma.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSatisKapatma.Location = new System.Drawing.Point(25, 110);
            this.btnSatisKapatma.Name = "btnSatisKapatma";
            this.btnSatisKapatma.Size = new System.Drawing.Size(171, 29);
            this.btnSatisKapatma.TabIndex = 19;
            this.btnSatisKapatma.Text = "Satış Kapama";
            this.btnSatisKapatma.Click += new System.EventHandler(this.btnAlisSatisKapatma_Click);
            // 
            // btnFaturaKontrol
            // 
            this.btnFaturaKontrol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFaturaKontrol.Location = new System.Drawing.Point(25, 40);
            this.btnFaturaKontrol.Name = "btnFaturaKontrol";
            this.btnFaturaKontrol.Size = new System.Drawing.Size(171, 29);
            this.btnFaturaKontrol.TabIndex = 21;
            this.btnFaturaKontrol.Text = "Fatura Kontrol";
            this.btnFaturaKontrol.Click += new System.EventHandler(this.btnFaturaKontrol_Click);
            // 
            // btnAlisKapama
            // 
            this.btnAlisKapama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlisKapama.Location = new System.Drawing.Point(25, 75);
            this.btnAlisKapama.Name = "btnAlisKapama";
            this.btnAlisKapama.Size = new System.Drawing.Size(171, 29);
            this.btnAlisKapama.TabIndex = 20;
            this.btnAlisKapama.Text = "Alış Kapama";
            this.btnAlisKapama.Click += new System.EventHandler(this.btnAlisSatisKapatma_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(25, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(160, 28);
            this.label5.Text = "Sipariş";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(234, 511);
            this.Controls.Add(this.panel2);
            this.Menu = this.mainMenu1;
            this.Name = "FrmMain";
            this.Text = "Ana Menü";
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabFatura.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabIrsaliye.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tabDepoSayim.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabMagazaYonetimi.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tabSiparis.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuIslemler;
        private System.Windows.Forms.MenuItem menuCikis;
        private System.Windows.Forms.MenuItem menuEsitleme;
        private System.Windows.Forms.MenuItem menuVeriAl;
        private System.Windows.Forms.MenuItem menuVeriGonder;
        private System.Windows.Forms.MenuItem menuStokBakiye;
        private System.Windows.Forms.MenuItem menuEtiketGonder;
        private System.Windows.Forms.MenuItem menuUrunler;
        private System.Windows.Forms.MenuItem menuFiyatiDegisenler;
        private System.Windows.Forms.MenuItem menuDuzenle;
        private System.Windows.Forms.MenuItem menuFaturaDuzenle;
        private System.Windows.Forms.MenuItem menuEksikDuzenle;
        private System.Windows.Forms.MenuItem menuDepoFisiDuzenle;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnAlisIadeFatura;
        private System.Windows.Forms.Button btnSatisIadeIrsaliye;
        private System.Windows.Forms.Button btnSatisIadeFatura;
        private System.Windows.Forms.Button btnAlisIadeIrsaliye;
        private System.Windows.Forms.Button btnAlisFatura;
        private System.Windows.Forms.Button btnAlisIrsaliye;
        private System.Windows.Forms.Button btnSatisIrsaliye;
        private System.Windows.Forms.Button btnSatisFatura;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnEksikBildirme;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDepoTransfer;
        private System.Windows.Forms.Button btnSayim;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabFatura;
        private System.Windows.Forms.TabPage tabIrsaliye;
        private System.Windows.Forms.TabPage tabDepoSayim;
        private System.Windows.Forms.MenuItem menuParametreler;
        private System.Windows.Forms.Button btnEtiketYazdir;
        private System.Windows.Forms.MenuItem menu_YaziciAyarlari;
        private System.Windows.Forms.Button btn_SatisFisi;
        private System.Windows.Forms.MenuItem menuSatisFisiDuzenle;
        private System.Windows.Forms.TabPage tabMagazaYonetimi;
        private System.Windows.Forms.Button btnUrunTeslimati;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TabPage tabSiparis;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnFiyatGor;
        private System.Windows.Forms.Button btnSatisKapatma;
        private System.Windows.Forms.Button btnFaturaKontrol;
        private System.Windows.Forms.Button btnAlisKapama;
    }
}
