using System.Windows.Forms;
namespace TerminalRenkBeden.Forms
{
    partial class FrmParametre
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btn_Kaydet = new System.Windows.Forms.MenuItem();
            this.btn_Vazgec = new System.Windows.Forms.MenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_Genel = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chckAyniKalemdeYeniSatir = new CheckBox();
            this.tab_DepoSayim = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chckEtiketYazdirVisible = new CheckBox();
            this.chckEksikBildirmeVisible = new CheckBox();
            this.chckSayimVisible = new CheckBox();
            this.chckDepoTransferiVisible = new CheckBox();
            this.tab_MagazaYonetimi = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chckFiyatGorVisible = new CheckBox();
            this.chckSatisFisiVisible = new CheckBox();
            this.chckUrunTeslimatiVisible = new CheckBox();
            this.tab_Siparis = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chckSiparisKapatmaVisible = new CheckBox();
            this.chckSiparisAcmaVisible = new CheckBox();
            this.chckFaturaKontrolVisible = new CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl1.SuspendLayout();
            this.tab_Genel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tab_DepoSayim.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tab_MagazaYonetimi.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tab_Siparis.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btn_Kaydet);
            this.mainMenu1.MenuItems.Add(this.btn_Vazgec);
            // 
            // btn_Kaydet
            // 
            this.btn_Kaydet.Text = "Kaydet";
            this.btn_Kaydet.Click += new System.EventHandler(this.btn_Kaydet_Click);
            // 
            // btn_Vazgec
            // 
            this.btn_Vazgec.Text = "Vazgeç";
            this.btn_Vazgec.Click += new System.EventHandler(this.btn_Vazgec_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_Genel);
            this.tabControl1.Controls.Add(this.tab_DepoSayim);
            this.tabControl1.Controls.Add(this.tab_MagazaYonetimi);
            this.tabControl1.Controls.Add(this.tab_Siparis);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(231, 216);
            this.tabControl1.TabIndex = 1;
            // 
            // tab_Genel
            // 
            this.tab_Genel.Controls.Add(this.panel3);
            this.tab_Genel.Location = new System.Drawing.Point(4, 25);
            this.tab_Genel.Name = "tab_Genel";
            this.tab_Genel.Size = new System.Drawing.Size(223, 187);
            this.tab_Genel.Text = "Genel";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chckAyniKalemdeYeniSatir);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(223, 187);
            // 
            // chckAyniKalemdeYeniSatir
            // 
            this.chckAyniKalemdeYeniSatir.Location = new System.Drawing.Point(3, 3);
            this.chckAyniKalemdeYeniSatir.Name = "chckAyniKalemdeYeniSatir";
            this.chckAyniKalemdeYeniSatir.Size = new System.Drawing.Size(223, 20);
            this.chckAyniKalemdeYeniSatir.TabIndex = 1;
            this.chckAyniKalemdeYeniSatir.Tag = "AyniKalemdeYeniSatir";
            this.chckAyniKalemdeYeniSatir.Text = "Aynı Kalemde Yeni Satır Oluştur";
            // 
            // tab_DepoSayim
            // 
            this.tab_DepoSayim.Controls.Add(this.panel1);
            this.tab_DepoSayim.Location = new System.Drawing.Point(4, 25);
            this.tab_DepoSayim.Name = "tab_DepoSayim";
            this.tab_DepoSayim.Size = new System.Drawing.Size(223, 187);
            this.tab_DepoSayim.Text = "Depo / Sayım";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.chckEtiketYazdirVisible);
            this.panel1.Controls.Add(this.chckEksikBildirmeVisible);
            this.panel1.Controls.Add(this.chckSayimVisible);
            this.panel1.Controls.Add(this.chckDepoTransferiVisible);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(223, 187);
            // 
            // chckEtiketYazdirVisible
            // 
            this.chckEtiketYazdirVisible.Location = new System.Drawing.Point(0, 81);
            this.chckEtiketYazdirVisible.Name = "chckEtiketYazdirVisible";
            this.chckEtiketYazdirVisible.Size = new System.Drawing.Size(223, 20);
            this.chckEtiketYazdirVisible.TabIndex = 2;
            this.chckEtiketYazdirVisible.Tag = "Param_EtiketYazdirVisible";
            this.chckEtiketYazdirVisible.Text = "Etiket Yazdır";
            // 
            // chckEksikBildirmeVisible
            // 
            this.chckEksikBildirmeVisible.Location = new System.Drawing.Point(0, 55);
            this.chckEksikBildirmeVisible.Name = "chckEksikBildirmeVisible";
            this.chckEksikBildirmeVisible.Size = new System.Drawing.Size(223, 20);
            this.chckEksikBildirmeVisible.TabIndex = 2;
            this.chckEksikBildirmeVisible.Tag = "Param_EksikBildirmeVisible";
            this.chckEksikBildirmeVisible.Text = "Eksik Bildirme";
            // 
            // chckSayimVisible
            // 
            this.chckSayimVisible.Location = new System.Drawing.Point(1, 29);
            this.chckSayimVisible.Name = "chckSayimVisible";
            this.chckSayimVisible.Size = new System.Drawing.Size(223, 20);
            this.chckSayimVisible.TabIndex = 2;
            this.chckSayimVisible.Tag = "Param_SayimVisible";
            this.chckSayimVisible.Text = "Sayım";
            // 
            // chckDepoTransferiVisible
            // 
            this.chckDepoTransferiVisible.Location = new System.Drawing.Point(0, 3);
            this.chckDepoTransferiVisible.Name = "chckDepoTransferiVisible";
            this.chckDepoTransferiVisible.Size = new System.Drawing.Size(223, 20);
            this.chckDepoTransferiVisible.TabIndex = 2;
            this.chckDepoTransferiVisible.Tag = "Param_DepoTransferiVisible";
            this.chckDepoTransferiVisible.Text = "Depo Transferi";
            // 
            // tab_MagazaYonetimi
            // 
            this.tab_MagazaYonetimi.Controls.Add(this.panel2);
            this.tab_MagazaYonetimi.Location = new System.Drawing.Point(4, 25);
            this.tab_MagazaYonetimi.Name = "tab_MagazaYonetimi";
            this.tab_MagazaYonetimi.Size = new System.Drawing.Size(223, 187);
            this.tab_MagazaYonetimi.Text = "Mağaza Yönetimi";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.chckFiyatGorVisible);
            this.panel2.Controls.Add(this.chckSatisFisiVisible);
            this.panel2.Controls.Add(this.chckUrunTeslimatiVisible);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(223, 187);
            // 
            // chckFiyatGorVisible
            // 
            this.chckFiyatGorVisible.Location = new System.Drawing.Point(3, 55);
            this.chckFiyatGorVisible.Name = "chckFiyatGorVisible";
            this.chckFiyatGorVisible.Size = new System.Drawing.Size(202, 20);
            this.chckFiyatGorVisible.TabIndex = 4;
            this.chckFiyatGorVisible.Tag = "Param_FiyatGorVisible";
            this.chckFiyatGorVisible.Text = "Fiyat Gör";
            // 
            // chckSatisFisiVisible
            // 
            this.chckSatisFisiVisible.Location = new System.Drawing.Point(3, 29);
            this.chckSatisFisiVisible.Name = "chckSatisFisiVisible";
            this.chckSatisFisiVisible.Size = new System.Drawing.Size(202, 20);
            this.chckSatisFisiVisible.TabIndex = 4;
            this.chckSatisFisiVisible.Tag = "Param_SatisFisiVisible";
            this.chckSatisFisiVisible.Text = "Satış Fişi";
            // 
            // chckUrunTeslimatiVisible
            // 
            this.chckUrunTeslimatiVisible.Location = new System.Drawing.Point(3, 3);
            this.chckUrunTeslimatiVisible.Name = "chckUrunTeslimatiVisible";
            this.chckUrunTeslimatiVisible.Size = new System.Drawing.Size(202, 20);
            this.chckUrunTeslimatiVisible.TabIndex = 4;
            this.chckUrunTeslimatiVisible.Tag = "Param_UrunTeslimatiVisible";
            this.chckUrunTeslimatiVisible.Text = "Ürün Teslimatı";
            // 
            // tab_Siparis
            // 
            this.tab_Siparis.Controls.Add(this.panel5);
            this.tab_Siparis.Location = new System.Drawing.Point(4, 25);
            this.tab_Siparis.Name = "tab_Siparis";
            this.tab_Siparis.Size = new System.Drawing.Size(223, 187);
            this.tab_Siparis.Text = "Sipariş";
            // 
            // panel5
            // 
            this.panel5.AutoScroll = true;
            this.panel5.Controls.Add(this.chckSiparisKapatmaVisible);
            this.panel5.Controls.Add(this.chckSiparisAcmaVisible);
            this.panel5.Controls.Add(this.chckFaturaKontrolVisible);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(223, 187);
            // 
            // chckSiparisKapatmaVisible
            // 
            this.chckSiparisKapatmaVisible.Location = new System.Drawing.Point(3, 55);
            this.chckSiparisKapatmaVisible.Name = "chckSiparisKapatmaVisible";
            this.chckSiparisKapatmaVisible.Size = new System.Drawing.Size(202, 20);
            this.chckSiparisKapatmaVisible.TabIndex = 7;
            this.chckSiparisKapatmaVisible.Tag = "Param_SiparisKapatmaVisible";
            this.chckSiparisKapatmaVisible.Text = "Sipariş Kapatma";
            // 
            // chckSiparisAcmaVisible
            // 
            this.chckSiparisAcmaVisible.Location = new System.Drawing.Point(3, 29);
            this.chckSiparisAcmaVisible.Name = "chckSiparisAcmaVisible";
            this.chckSiparisAcmaVisible.Size = new System.Drawing.Size(202, 20);
            this.chckSiparisAcmaVisible.TabIndex = 6;
            this.chckSiparisAcmaVisible.Tag = "Param_SiparisAcmaVisible";
            this.chckSiparisAcmaVisible.Text = "Sipariş Açma";
            // 
            // chckFaturaKontrolVisible
            // 
            this.chckFaturaKontrolVisible.Location = new System.Drawing.Point(3, 3);
            this.chckFaturaKontrolVisible.Name = "chckFaturaKontrolVisible";
            this.chckFaturaKontrolVisible.Size = new System.Drawing.Size(202, 20);
            this.chckFaturaKontrolVisible.TabIndex = 5;
            this.chckFaturaKontrolVisible.Tag = "Param_FaturaKontrolVisible";
            this.chckFaturaKontrolVisible.Text = "Fatura Kontrol";
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(223, 187);
            // 
            // FrmParametre
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(231, 216);
            this.Controls.Add(this.tabControl1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmParametre";
            this.Text = "Parametreler";
            this.tabControl1.ResumeLayout(false);
            this.tab_Genel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tab_DepoSayim.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tab_MagazaYonetimi.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tab_Siparis.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btn_Kaydet;
        private System.Windows.Forms.MenuItem btn_Vazgec;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_Genel;
        private CheckBox chckAyniKalemdeYeniSatir;
        private System.Windows.Forms.TabPage tab_DepoSayim;
        private System.Windows.Forms.TabPage tab_MagazaYonetimi;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private CheckBox chckEksikBildirmeVisible;
        private CheckBox chckSayimVisible;
        private CheckBox chckDepoTransferiVisible;
        private System.Windows.Forms.TabPage tab_Siparis;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private CheckBox chckEtiketYazdirVisible;
        private CheckBox chckUrunTeslimatiVisible;
        private CheckBox chckFiyatGorVisible;
        private CheckBox chckSatisFisiVisible;
        private CheckBox chckSiparisKapatmaVisible;
        private CheckBox chckSiparisAcmaVisible;
        private CheckBox chckFaturaKontrolVisible;
    }
}
