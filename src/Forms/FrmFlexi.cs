using System;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Invoice and waybill entry for the eight codes (AF, AIF, SF, SIF, AI, AII, SI, SII). Line
    /// entry, pricing, totals, rates and the grid are the sales slip's (FrmSatisFisi); this form
    /// adds what the document type needs: a required customer, series and number, KDV dahil and
    /// vade, purchase pricing for A codes, and the code as the saved Tip. With an order
    /// (FrmFlexi(code, Siparis)) the header and open lines come from the order and Kaydet closes
    /// the order on the ERP at once, as the local tables keep no link to an order.
    /// </summary>
    public class FrmFlexi : FrmSatisFisi
    {
        private readonly string _tip;
        private readonly Siparis _siparis;

        private Label lblSeri;
        private TextBox txtEvrakSeriNo;
        private Label lblNo;
        private TextBox txtEvrakNo;
        private Label lblVade;
        private TextBox txtVadeGun;
        private CheckBox chkKdvDahil;

        public FrmFlexi(string tip)
        {
            _tip = tip;
            Baslat();
        }

        /// <summary>
        /// Editing an unsent document from Düzenle; its Tip is already the code.
        /// </summary>
        public FrmFlexi(Dokuman d)
            : base(d)
        {
            _tip = d.Tip;
            // The rebuilt customer has no e-invoice flag; the document keeps the one it was saved with.
            if (d.Cari != null) d.Cari.EfaturaKullanicisi = d.EFatura;
            Baslat();
            txtEvrakSeriNo.Text = d.EvrakSeriNo;
            txtEvrakNo.Text = d.EvrakNo;
            txtVadeGun.Text = d.VadeGun.ToString();
            chkKdvDahil.Checked = d.KdvDahil;
        }

        /// <summary>
        /// Closing an order: customer, currency, KDV dahil and vade are the order's; its open lines
        /// are priced again for the quantity still open. The user may change quantities and remove
        /// lines.
        /// </summary>
        public FrmFlexi(string tip, Siparis siparis)
            : this(tip)
        {
            _siparis = siparis;
            if (_siparis.Kalemler == null) DrarizaDal.SiparisKalemleri(_siparis);

            Text = BelgeAdi + " - Sipariş " + _siparis.SiparisNo;
            SecilenCari = _siparis.Cari;
            txtCari.Text = _siparis.Cari == null ? "" : _siparis.Cari.Unvan;
            cariSecBtn.Enabled = btn_CariTemizle.Enabled = false;
            chkKdvDahil.Checked = _siparis.KdvDahil;
            chkKdvDahil.Enabled = false;
            txtVadeGun.Text = _siparis.VadeGun.ToString();

            foreach (DokumanRow kalem in _siparis.Kalemler)
            {
                kalem.Tutar = kalem.Fiyat * kalem.Miktar;
                FiyatHesapla(kalem, _siparis.KdvDahil);
                bsDokumanRow.Add(kalem);
            }
        }

        protected override bool BelgeKdvDahil { get { return chkKdvDahil.Checked; } }
        protected override bool AyniKalemdeYeniSatir { get { return GetParamBoolean("AyniKalemdeYeniSatir"); } }

        private void Baslat()
        {
            InitializeComponent();
            AlisSatis = _tip.StartsWith("A") ? 'A' : 'S';
            BelgeAdi = Dokuman.TipDonustur(_tip, true);
            Text = BelgeAdi;
        }

        private void InitializeComponent()
        {
            this.lblSeri = new System.Windows.Forms.Label();
            this.txtEvrakSeriNo = new System.Windows.Forms.TextBox();
            this.lblNo = new System.Windows.Forms.Label();
            this.txtEvrakNo = new System.Windows.Forms.TextBox();
            this.lblVade = new System.Windows.Forms.Label();
            this.txtVadeGun = new System.Windows.Forms.TextBox();
            this.chkKdvDahil = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSeri
            // 
            this.lblSeri.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSeri.Location = new System.Drawing.Point(3, 139);
            this.lblSeri.Name = "lblSeri";
            this.lblSeri.Size = new System.Drawing.Size(35, 16);
            this.lblSeri.Text = "Seri:";
            // 
            // txtEvrakSeriNo
            // 
            this.txtEvrakSeriNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtEvrakSeriNo.Location = new System.Drawing.Point(40, 137);
            this.txtEvrakSeriNo.Name = "txtEvrakSeriNo";
            this.txtEvrakSeriNo.Size = new System.Drawing.Size(50, 19);
            this.txtEvrakSeriNo.TabIndex = 8;
            // 
            // lblNo
            // 
            this.lblNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblNo.Location = new System.Drawing.Point(95, 139);
            this.lblNo.Name = "lblNo";
            this.lblNo.Size = new System.Drawing.Size(24, 16);
            this.lblNo.Text = "No:";
            // 
            // txtEvrakNo
            // 
            this.txtEvrakNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEvrakNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtEvrakNo.Location = new System.Drawing.Point(120, 137);
            this.txtEvrakNo.Name = "txtEvrakNo";
            this.txtEvrakNo.Size = new System.Drawing.Size(105, 19);
            this.txtEvrakNo.TabIndex = 9;
            // 
            // lblVade
            // 
            this.lblVade.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblVade.Location = new System.Drawing.Point(3, 166);
            this.lblVade.Name = "lblVade";
            this.lblVade.Size = new System.Drawing.Size(70, 16);
            this.lblVade.Text = "Vade (gün):";
            // 
            // txtVadeGun
            // 
            this.txtVadeGun.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtVadeGun.Location = new System.Drawing.Point(75, 164);
            this.txtVadeGun.Name = "txtVadeGun";
            this.txtVadeGun.Size = new System.Drawing.Size(40, 19);
            this.txtVadeGun.TabIndex = 10;
            this.txtVadeGun.Text = "0";
            // 
            // chkKdvDahil
            // 
            this.chkKdvDahil.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chkKdvDahil.Location = new System.Drawing.Point(130, 164);
            this.chkKdvDahil.Name = "chkKdvDahil";
            this.chkKdvDahil.Size = new System.Drawing.Size(95, 20);
            this.chkKdvDahil.TabIndex = 11;
            this.chkKdvDahil.Text = "KDV Dahil";
            this.chkKdvDahil.CheckedChanged += new System.EventHandler(this.chkKdvDahil_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblSeri);
            this.panel1.Controls.Add(this.txtEvrakSeriNo);
            this.panel1.Controls.Add(this.lblNo);
            this.panel1.Controls.Add(this.txtEvrakNo);
            this.panel1.Controls.Add(this.lblVade);
            this.panel1.Controls.Add(this.txtVadeGun);
            this.panel1.Controls.Add(this.chkKdvDahil);
            // 
            // FrmFlexi
            // 
            this.Name = "FrmFlexi";
            this.Load += new System.EventHandler(this.FrmFlexi_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs after the sales slip's Load: the type box shows the document's name, and an order
        /// brings its branch.
        /// </summary>
        private void FrmFlexi_Load(object sender, EventArgs e)
        {
            cmb_FisTipi.Items.Clear();
            cmb_FisTipi.Items.Add(BelgeAdi);
            cmb_FisTipi.SelectedIndex = 0;
            cmb_FisTipi.Enabled = false;
            if (_siparis != null && cmbSube.Items.Contains(_siparis.SubeKodu)) cmbSube.SelectedItem = _siparis.SubeKodu;
        }

        /// <summary>
        /// The lines' prices are taken as typed, now with or without KDV, and priced again.
        /// </summary>
        private void chkKdvDahil_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DokumanRow kalem in bsDokumanRow) FiyatHesapla(kalem, chkKdvDahil.Checked);
            bsDokumanRow.ResetBindings(false);
        }

        protected override string BosElemanlariKontrolEt()
        {
            int vade;
            if (SecilenCari == null)
                return "Lütfen cari seçiniz.";
            if (txtVadeGun.Text.Trim().Length > 0 && !int.TryParse(txtVadeGun.Text.Trim(), out vade))
                return "Vade gün sayısı olmalıdır.";
            return base.BosElemanlariKontrolEt();
        }

        protected override void BaslikDoldur(Dokuman d)
        {
            int vade;
            int.TryParse(txtVadeGun.Text.Trim(), out vade);
            d.Tip = _tip;
            d.SatisFisiTip = null;
            d.KdvDahil = chkKdvDahil.Checked;
            d.EFatura = _tip.EndsWith("F") && d.Cari != null && d.Cari.EfaturaKullanicisi;
            d.EvrakSeriNo = txtEvrakSeriNo.Text.Trim();
            d.EvrakNo = txtEvrakNo.Text.Trim();
            d.VadeGun = vade;
            d.VadeTarihi = d.Tarih.Date.AddDays(vade);
            if (_siparis == null) return;

            if (!string.IsNullOrEmpty(_siparis.DovizKodu))
            {
                d.DovizKodu = _siparis.DovizKodu;
                d.Kur = _siparis.Kur;
            }
            d.SiparisId = _siparis.Id;
            d.SiparisTip = _siparis.Tip;
        }

        /// <summary>
        /// Sends an order-closing document at once: invoices (SF, AF) and waybills (SI, AI) with the
        /// numbering setting Veri Gönder uses. Returns null, or the error text.
        /// </summary>
        public static string SiparisKapat(Dokuman d, Siparis siparis)
        {
            if (d.Tip.EndsWith("F"))
                return ExportDal.SiparisKapatFatura(d, ExportDal.EvrakNoKullaniciBazindaMi(), siparis);
            return ExportDal.SiparisKapatIrsaliye(d, ExportDal.IrsaliyeNoKullaniciBazindaMi(), siparis);
        }

        /// <summary>
        /// Sales invoices and waybills ask first when the customer is over its risk limit, as the
        /// slip does. Without an order the document is stored locally (sent later by Veri Gönder);
        /// with one it is sent at once and the result shown.
        /// </summary>
        protected override void menuKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                if ((_tip == "SF" || _tip == "SI") && !CariRiskKontrol()) return;

                if (_siparis == null)
                {
                    if (Save()) Close();
                    return;
                }

                string hata = BosElemanlariKontrolEt();
                if (hata != null)
                {
                    ShowMessageBoxForError(hata);
                    return;
                }

                // Demo: the order's lines are sent at once, so more than 3 are refused here; the
                // user may remove lines.
                if (Program.IsDemo && bsDokumanRow.Count > 3)
                {
                    ShowMessageBoxForError("Demo versiyonda sadece 3 kalem eklenebilir.!");
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                string sonuc = SiparisKapat(YeniDokuman(bsDokumanRow.List.Cast<DokumanRow>().ToList()), _siparis);
                Cursor.Current = Cursors.Default;
                if (sonuc != null)
                {
                    ShowMessageBoxForError(sonuc);
                    return;
                }

                Kaydedildi = true;
                MessageBox.Show("Sipariş kapatıldı.");
                Close();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                HandleException(ex);
            }
        }
    }
}
