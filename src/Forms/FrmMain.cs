/*
 * Serves as the main menu: it hides tabs and buttons by user permission and parameter, and each
 * button or menu item opens one modal form. Every child form is created in a using block, so it is
 * disposed as soon as ShowDialog returns. Some handlers wrap the dialog in try/catch and pass
 * failures to HandleException; the others let exceptions leave the handler. Closing an order is a
 * three-step chain: FrmSiparisSuz picks the order, FrmSiparisKapamaSec picks how to close it, and
 * FrmFlexi does the work. The chain stops at any step that returns nothing.
 */
using System;
using System.Windows.Forms;
using TerminalRenkBeden.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    public partial class FrmMain : FrmBase
    {
        public FrmMain()
        {
            // InitializeComponent must run first, because the tabs and buttons adjusted below are
            // only created there.
            this.InitializeComponent();

            // The Fatura tab is removed only when all four of its permissions are off. If any one
            // is on, the tab stays with all four buttons, so each click handler checks its own
            // permission again.
            if (!Program.Kullanici.YeniAlisFat && !Program.Kullanici.YeniAlisIadeFat && !Program.Kullanici.YeniSatisFat && !Program.Kullanici.YeniSatisIadeFat)
            {
                // IndexOf returns -1 for a page that is not in the collection, which is why the
                // index is checked before RemoveAt.
                var i = this.tabControl1.TabPages.IndexOf(this.tabFatura);
                if (i >= 0)
                    this.tabControl1.TabPages.RemoveAt(i);
            }
            if (!Program.Kullanici.YeniAlisIrs && !Program.Kullanici.YeniAlisIadeIrs && !Program.Kullanici.YeniSatisIrs && !Program.Kullanici.YeniSatisIadeIrs)
            {
                var i = this.tabControl1.TabPages.IndexOf(this.tabIrsaliye);
                if (i >= 0)
                    this.tabControl1.TabPages.RemoveAt(i);
            }
            // This is set after the permission-based removals but before the parameter-based
            // removals below, which can still remove pages.
            this.tabControl1.SelectedIndex = 0;

            // A tab stays when at least one of its features is switched on by parameter, and is
            // removed only when all of them are off (TabPage.Visible has no effect on a TabControl).
            if (GetParamBoolean("DepoTransferiVisible") || GetParamBoolean("SayimVisible") || GetParamBoolean("EksikBildirmeVisible") || GetParamBoolean("EtiketYazdirVisible"))
                tabDepoSayim.Visible = true;
            else
                tabControl1.TabPages.Remove(tabDepoSayim);

            // With UrunTeslimatiVisible off but SatisFisiVisible on, for example, the tab stays
            // and only its Ürün Teslimatı button is hidden further down.
            if (GetParamBoolean("UrunTeslimatiVisible") || GetParamBoolean("SatisFisiVisible") || GetParamBoolean("FiyatGorVisible"))
                tabMagazaYonetimi.Visible = true;
            else
                tabControl1.TabPages.Remove(tabMagazaYonetimi);

            // SiparisAcmaVisible keeps this tab, but none of the button assignments below reads
            // it. With only that parameter on, the tab stays and all three of its buttons are
            // hidden.
            if (GetParamBoolean("FaturaKontrolVisible") || GetParamBoolean("SiparisAcmaVisible") || GetParamBoolean("SiparisKapatmaVisible"))
                tabSiparis.Visible = true;
            else
                tabControl1.TabPages.Remove(tabSiparis);

            // Within a tab that stays, each feature's button shows only when its parameter is on.
            btnDepoTransfer.Visible = GetParamBoolean("DepoTransferiVisible");
            btnSayim.Visible = GetParamBoolean("SayimVisible");
            btnEksikBildirme.Visible = GetParamBoolean("EksikBildirmeVisible");
            btnEtiketYazdir.Visible = GetParamBoolean("EtiketYazdirVisible");
            btnUrunTeslimati.Visible = GetParamBoolean("UrunTeslimatiVisible");
            btn_SatisFisi.Visible = GetParamBoolean("SatisFisiVisible");
            btnFiyatGor.Visible = GetParamBoolean("FiyatGorVisible");
            btnFaturaKontrol.Visible = GetParamBoolean("FaturaKontrolVisible");
            // Both closing buttons share one parameter, and btnAlisSatisKapatma_Click handles both
            // of them.
            btnAlisKapama.Visible = btnSatisKapatma.Visible = GetParamBoolean("SiparisKapatmaVisible");
        }

        /// <summary>
        /// The handlers for the eight document buttons follow one pattern: check the matching
        /// permission, then open FrmFlexi with a short code string that differs per button. Without
        /// the permission, they show a message instead.
        /// </summary>
        private void btnAlisFatura_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniAlisFat)
            {
                // The wait cursor is set before FrmFlexi is constructed, so it shows during
                // construction. This handler does not reset it.
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("AF"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// Same pattern as btnAlisFatura_Click, using YeniAlisIadeFat and code "AIF".
        /// </summary>
        private void btnAlisIadeFatura_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniAlisIadeFat)
            {
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("AIF"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// Same pattern, using YeniAlisIadeIrs and code "AII".
        /// </summary>
        private void btnAlisIadeIrsaliye_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniAlisIadeIrs)
            {
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("AII"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// Same pattern, using YeniAlisIrs and code "AI".
        /// </summary>
        private void btnAlisIrsaliye_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniAlisIrs)
            {
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("AI"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// There is no try/catch here, so an exception from FrmDepoTransferi leaves this handler.
        /// </summary>
        private void btnDepoTransfer_Click(object sender, EventArgs e)
        {
            using (FrmDepoTransferi f = new FrmDepoTransferi())
                f.ShowDialog();
        }

        private void btnEksikBildirme_Click(object sender, EventArgs e)
        {
            // Unlike Depo Transferi, this handler sets a wait cursor before the form is
            // constructed.
            Cursor.Current = Cursors.WaitCursor;
            using (FrmEksik f = new FrmEksik())
                f.ShowDialog();
        }

        private void btnEtiketYazdir_Click(object sender, EventArgs e)
        {
            // An exception while building or showing the form goes to HandleException instead of
            // escaping the click event.
            try
            {
                using (FrmEtiketYazdir f = new FrmEtiketYazdir())
                    f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void btnFiyatGor_Click(object sender, EventArgs e)
        {
            try
            {
                using (FrmFiyatOffline f = new FrmFiyatOffline())
                    f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// Same pattern, using YeniSatisFat and code "SF".
        /// </summary>
        private void btnSatisFatura_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniSatisFat)
            {
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("SF"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// Same pattern, using YeniSatisIadeFat and code "SIF".
        /// </summary>
        private void btnSatisIadeFatura_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniSatisIadeFat)
            {
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("SIF"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// Same pattern, using YeniSatisIadeIrs and code "SII".
        /// </summary>
        private void btnSatisIadeIrsaliye_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniSatisIadeIrs)
            {
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("SII"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// Same pattern, using YeniSatisIrs and code "SI".
        /// </summary>
        private void btnSatisIrsaliye_Click(object sender, EventArgs e)
        {
            if (Program.Kullanici.YeniSatisIrs)
            {
                Cursor.Current = Cursors.WaitCursor;
                using (FrmFlexi f = new FrmFlexi("SI"))
                    f.ShowDialog();
            }
            else
                MessageBox.Show("Bu alan için gerekli yetkiniz yok!");
        }

        /// <summary>
        /// Sayım goes through FrmSayimSec first. Its exceptions go to HandleException.
        /// </summary>
        private void btnSayim_Click(object sender, EventArgs e)
        {
            try
            {
                using (FrmSayimSec f = new FrmSayimSec())
                    f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void btnUrunTeslimati_Click(object sender, EventArgs e)
        {
            using (FrmUrunTeslim f = new FrmUrunTeslim())
                f.ShowDialog();
        }

        private void btn_SatisFisi_Click(object sender, EventArgs e)
        {
            try
            {
                using (FrmSatisFisi f = new FrmSatisFisi())
                    f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void menuCikis_Click(object sender, EventArgs e)
        {
            // Closing this form ends the main menu; every dialog it opens is modal and already
            // closed by then.
            this.Close();
        }

        /// <summary>
        /// The four Düzenle menu items share FrmDuzenle and differ only in the key string passed
        /// in: "DepoFisi", "Eksik", "Dokuman" or "SatisFisi".
        /// </summary>
        private void menuDepoFisiDuzenle_Click(object sender, EventArgs e)
        {
            using (FrmDuzenle f = new FrmDuzenle("DepoFisi"))
                f.ShowDialog();
        }

        private void menuEksikDuzenle_Click(object sender, EventArgs e)
        {
            using (FrmDuzenle f = new FrmDuzenle("Eksik"))
                f.ShowDialog();
        }

        private void menuFaturaDuzenle_Click(object sender, EventArgs e)
        {
            using (FrmDuzenle f = new FrmDuzenle("Dokuman"))
                f.ShowDialog();
        }

        private void menuParametreler_Click(object sender, EventArgs e)
        {
            try
            {
                // Settings forms such as this one and Yazıcı Ayarları report failures through
                // HandleException.
                using (FrmParametre f = new FrmParametre())
                    f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void menuSatisFisiDuzenle_Click(object sender, EventArgs e)
        {
            using (FrmDuzenle f = new FrmDuzenle("SatisFisi"))
                f.ShowDialog();
        }

        /// <summary>
        /// Stock balance and the two sync menu items open their forms without a try/catch.
        /// </summary>
        private void menuStokBakiye_Click(object sender, EventArgs e)
        {
            using (FrmStokBakiye f = new FrmStokBakiye())
                f.ShowDialog();
        }

        private void menuVeriAl_Click(object sender, EventArgs e)
        {
            using (FrmVeriAl f = new FrmVeriAl())
                f.ShowDialog();
        }

        private void menuVeriGonder_Click(object sender, EventArgs e)
        {
            using (FrmVeriGonder f = new FrmVeriGonder())
                f.ShowDialog();
        }

        private void menu_YaziciAyarlari_Click(object sender, EventArgs e)
        {
            try
            {
                using (FrmYaziciAyarlar f = new FrmYaziciAyarlar())
                    f.ShowDialog();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void btnFaturaKontrol_Click(object sender, EventArgs e)
        {
            // The dialog is not in a using block; it is disposed by hand right after the result
            // and FileName are read.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV Dosyası | *.csv";
            openFileDialog.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            // FileName is read even when the user cancels, but it is used only when the result is
            // OK.
            string dosya = openFileDialog.FileName;
            openFileDialog.Dispose();

            if (result != DialogResult.OK)
                return;

            using (var f = new FrmFaturaKontrol(dosya))
                f.ShowDialog();
        }

        /// <summary>
        /// One handler serves both closing buttons. The sender picks the filter passed to
        /// FrmSiparisSuz: "V" for Alış Kapama, "A" for Satış Kapama.
        /// </summary>
        private void btnAlisSatisKapatma_Click(object sender, EventArgs e)
        {
            // If the sender is neither button, this stays null and the handler returns at the
            // check below.
            Siparis secilenSiparis = null;
            string siparisKapamaSekli = "";
            if (sender == btnAlisKapama)
            {
                using (var f = new FrmSiparisSuz("V"))
                {
                    f.ShowDialog();
                    // SecilenSiparis is read after ShowDialog returns but before the using block
                    // disposes the form.
                    secilenSiparis = f.SecilenSiparis;
                }
            }
            else if (sender == btnSatisKapatma)
            {
                using (var f = new FrmSiparisSuz("A"))
                {
                    f.ShowDialog();
                    secilenSiparis = f.SecilenSiparis;
                }
            }

            // A null selection ends the chain before the closing-method dialog opens.
            if (secilenSiparis == null)
                return;

            // The chosen order's Tip is passed to FrmSiparisKapamaSec.
            using (FrmSiparisKapamaSec f = new FrmSiparisKapamaSec(secilenSiparis.Tip))
            {
                f.ShowDialog();
                siparisKapamaSekli = f.SiparisKapamaSekli;
            }

            // Both null and "" mean no closing method was chosen, and either one stops the chain.
            if (string.IsNullOrEmpty(siparisKapamaSekli))
                return;

            // The chosen closing method takes the code-string position that the document buttons
            // fill with "AF" and the like. The selected order is passed along with it.
            using (FrmFlexi f = new FrmFlexi(siparisKapamaSekli, secilenSiparis))

                f.ShowDialog();
        }
    }
}
