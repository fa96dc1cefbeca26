/*
 * Tests the main window and the Düzenle form. They check which tabs FrmMain shows for a logged-in
 * user, given the user's invoice rights and the feature ticks saved through FrmParametre. They
 * check which buttons a single switched-off feature hides. They check how FrmDuzenle lists, opens
 * and deletes unsent local records. The parameter tests save through FrmParametre's own handler,
 * so each reads the file at Program.ParametreDosyasi first and writes it back in finally;
 * Program.AyarlariYukle runs after the save, before the next FrmMain is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Forms;
using TerminalRenkBeden.Helpers;
using Xunit;

namespace TerminalRenkBeden.Tests
{
    public class MainTests
    {
        /// <summary>
        /// Builds a FrmMain, returns the Name of each page in its tabControl1 in tab order, then
        /// disposes the form. A fresh form is built on every call, so each call sees the settings
        /// in force at that moment. Controls.Find with true searches nested controls, and [0]
        /// throws if nothing is found.
        /// </summary>
        private static string[] Sekmeler()
        {
            using (var main = new FrmMain())
                return ((TabControl)main.Controls.Find("tabControl1", true)[0]).TabPages.Cast<TabPage>().Select(m => m.Name).ToArray();
        }

        /// <summary>
        /// A user without invoice rights gets no Fatura tab; ticks taken off in Parametreler are
        /// saved to params.config, and the main window opened next has no tab whose parameters
        /// are all off.
        /// </summary>
        [Fact]
        public void SekmelerYetkiVeParametreleriIzler()
        {
            string dosya = SerializeConfig<string>.FullPath(Program.ParametreDosyasi);
            string eski = File.ReadAllText(dosya);
            try
            {
                TestDb.GirisYapilmis();
                // All four invoice rights are cleared on the user held in Program.Kullanici before
                // any FrmMain is built, so the first tab list is read with them already off.
                Program.Kullanici.YeniAlisFat = Program.Kullanici.YeniAlisIadeFat = Program.Kullanici.YeniSatisFat = Program.Kullanici.YeniSatisIadeFat = false;
                Assert.Equal(new[] { "tabIrsaliye", "tabDepoSayim", "tabMagazaYonetimi", "tabSiparis" }, Sekmeler());

                using (var parametre = new FrmParametre())
                {
                    // These five ticks are cleared together. After the save, tabDepoSayim is the
                    // tab that goes, and the other three stay.
                    foreach (var ad in new[] { "chckDepoTransferiVisible", "chckSayimVisible", "chckEksikBildirmeVisible", "chckEtiketYazdirVisible", "chckFiyatGorVisible" })
                        ((CheckBox)parametre.Controls.Find(ad, true)[0]).Checked = false;
                    // The ticks are saved through the form's own click handler, which writes the
                    // parameter file that finally restores.
                    TestDb.Tikla(parametre, "btn_Kaydet_Click");
                }
                // Settings are reloaded from the file just written, so the FrmMain built next
                // reflects the cleared ticks.
                Program.AyarlariYukle();

                Assert.Equal(new[] { "tabIrsaliye", "tabMagazaYonetimi", "tabSiparis" }, Sekmeler());
            }
            finally
            {
                // Puts back the parameter file's earlier text even when an assertion fails, so
                // later tests start from the same settings.
                File.WriteAllText(dosya, eski);
            }
        }

        /// <summary>
        /// A feature switched off alone in Parametreler hides its own button on the main window;
        /// its tab and the other buttons stay.
        /// </summary>
        [Fact]
        public void TekOzellikKapaliysaDugmesiGizlenir()
        {
            string dosya = SerializeConfig<string>.FullPath(Program.ParametreDosyasi);
            string eski = File.ReadAllText(dosya);
            try
            {
                TestDb.GirisYapilmis();
                using (var parametre = new FrmParametre())
                {
                    ((CheckBox)parametre.Controls.Find("chckFaturaKontrolVisible", true)[0]).Checked = false;
                    TestDb.Tikla(parametre, "btn_Kaydet_Click");
                }
                Program.AyarlariYukle();

                using (var main = new FrmMain())
                {
                    // The form is shown and the tabSiparis page selected before Visible is read. A
                    // WinForms control reports Visible as false while it or a parent is not shown.
                    main.Show();
                    var sekmeler = (TabControl)main.Controls.Find("tabControl1", true)[0];
                    sekmeler.SelectedTab = sekmeler.TabPages["tabSiparis"];
                    // Find with false searches panel6's direct children only. Visible buttons are
                    // compared by name in sorted order, so the panel's control order does not
                    // matter.
                    Assert.Equal(new[] { "btnAlisKapama", "btnSatisKapatma" },
                        sekmeler.SelectedTab.Controls.Find("panel6", false)[0].Controls.OfType<Button>().Where(m => m.Visible).Select(m => m.Name).OrderBy(m => m));
                    main.Close();
                }
            }
            finally
            {
                File.WriteAllText(dosya, eski);
            }
        }

        /// <summary>
        /// Each of Düzenle's four lists shows the unsent record of its kind, opens it in its own
        /// form and deletes it locally; a second delete acts on the row the list marks.
        /// </summary>
        [Fact]
        public void DuzenleHerTuruAcarVeSiler()
        {
            TestDb.GirisYapilmis();
            // One row and one item are reused for every saved record. One document is saved for
            // each of the two Tip values, and each one appears in its own Düzenle list.
            var satir = new DokumanRow { StokId = 1, StokKodu = "S1", Barkod = "B1", Miktar = 1, Fiyat = 10, Kur = 1 };
            foreach (var tip in new[] { "SF", "SATISFISI" })
                DokumanDal.DokumaniKaydet(new Dokuman { Tip = tip, Tarih = DateTime.Today, VadeTarihi = DateTime.Today, DovizKodu = "TL", Kur = 1, Kalemler = new List<DokumanRow> { satir } });
            var kalem = new Kalem { StokId = 1, StokKodu = "S1", Barkod = "B1", Miktar = 1 };
            EksikDal.EksikBildir(new Eksik { SubeKodu = "MERKEZ", DepoKodu = "MRK01", Tarih = DateTime.Today, Kalemler = new List<Kalem> { kalem } });
            DepoFisiDal.DepoTransferFisiKaydet(new DepoTransferFisi { FisNo = "1", Tarih = DateTime.Today, Sube = "MERKEZ", CikanDepoKodu = "MRK01", GirenDepoKodu = "MRK02", Kalemler = new List<Kalem> { kalem } });

            // Maps each FrmDuzenle kind to the form name expected among the texts Diyalogla
            // returns when the record is opened.
            var formlar = new Dictionary<string, string> { { "Dokuman", "FrmFlexi" }, { "Eksik", "FrmEksik" }, { "DepoFisi", "FrmDepoTransferi" }, { "SatisFisi", "FrmSatisFisi" } };
            foreach (var tur in formlar)
            {
                using (var duzenle = new FrmDuzenle(tur.Key))
                {
                    duzenle.Show();
                    var bs = TestDb.Liste(duzenle, "bsDokuman");
                    Assert.Equal(1, bs.Count);

                    Assert.Contains(tur.Value, TestDb.Diyalogla(() => TestDb.Tikla(duzenle, "menuDuzenle_Click")));
                    // Deleting must return no dialog texts at all, and the bound list must fall to
                    // zero rows.
                    Assert.Equal(new string[0], TestDb.Diyalogla(() => TestDb.Tikla(duzenle, "menuSil_Click")));
                    Assert.Equal(0, bs.Count);
                }
            }

            // Every unsent store is empty afterwards, so the deletes reached local storage and not
            // only the bound lists.
            Assert.Empty(DokumanDal.TumGonderilmemisDokumanlariGetir(DokumanTipiListeleme.Tumu));
            Assert.Empty(EksikDal.TumGonderilmemisEksikleriGetir());
            Assert.Empty(DepoFisiDal.TumGonderilmemisDepoFisleriniGetir());

            // Two deletes in a row, the second with no tap: each takes off the list the record it
            // deletes on the device.
            foreach (var depo in new[] { "AAA1", "BBB2", "CCC3" })
                EksikDal.EksikBildir(new Eksik { SubeKodu = "MERKEZ", DepoKodu = depo, Tarih = DateTime.Today, Kalemler = new List<Kalem> { kalem } });
            using (var duzenle = new FrmDuzenle("Eksik"))
            {
                duzenle.Show();
                // With row index 2 current, the first delete takes CCC3. The second delete has no
                // row tapped and must take the row the grid then marks, BBB2, which leaves only
                // AAA1.
                TestDb.Bul<DataGrid>(duzenle, "gridDuzenle").CurrentRowIndex = 2;
                TestDb.Diyalogla(() => TestDb.Tikla(duzenle, "menuSil_Click"));
                TestDb.Diyalogla(() => TestDb.Tikla(duzenle, "menuSil_Click"));
                Assert.Equal(new[] { "AAA1" }, TestDb.Liste(duzenle, "bsDokuman").Cast<Eksik>().Select(m => m.DepoKodu));
                Assert.Equal(new[] { "AAA1" }, EksikDal.TumGonderilmemisEksikleriGetir().Select(m => m.DepoKodu));
            }
        }
    }
}
