/*
 * Tests FrmUrunTeslim, FrmFiyatOffline with LocalDal's barcode lookup, and FrmYaziciAyarlar. The
 * delivery tests log in and seed ERP rows through TestDb.Erp. They drive the form by its handlers:
 * list by date range or by customer, enter quantities, then menuTeslimEt. Finally they check the
 * irsaliye, irsaliyekalemleri and sevkiyatfiskalemleri rows. The Fiyat Gör tests start from a
 * fresh local database holding one stock with two prices, and set Program.Kullanici directly to
 * switch AlisFiyatiGor. The printer test opens FrmYaziciAyarlar three times to see what persists
 * between openings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Forms;
using Xunit;

namespace TerminalRenkBeden.Tests
{
    /// <summary>
    /// Ürün Teslimatı, Fiyat Gör (Offline) and Yazıcı Ayarları.
    /// </summary>
    public class TeslimTests
    {
        // ---------- Ürün Teslimatı ----------


        static List<UrunTeslim> Liste(FrmUrunTeslim frm)
        {
            // Reads the rows bound to bsUrun as they are at the moment of the call. It is called
            // again after each action, so it reflects any reload the form did.
            return TestDb.Liste(frm, "bsUrun").Cast<UrunTeslim>().ToList();
        }

        /// <summary>
        /// Shows a new FrmUrunTeslim, sets the date range and lists the planned shipment lines. Any
        /// dialog text raised while listing fails the test. The caller owns the returned form and
        /// disposes it.
        /// </summary>
        static FrmUrunTeslim SevkiyatFormu(DateTime baslangic, DateTime bitis)
        {
            var frm = new FrmUrunTeslim();
            frm.Show();
            TestDb.Bul<DateTimePicker>(frm, "dtBaslangic").Value = baslangic;
            TestDb.Bul<DateTimePicker>(frm, "dtBitis").Value = bitis;
            Assert.Empty(TestDb.Diyalogla(() => TestDb.Tikla(frm, "btnSevkiyat_Click")));
            return frm;
        }

        /// <summary>
        /// "Müşteri Seç": searches the credit customer in FrmKrediMusteriSec and picks the first hit
        /// with its Seç; message boxes get "Yes".
        /// </summary>
        static void MusteriSec(FrmUrunTeslim frm, string arama)
        {
            // btnMusteri_Click opens a modal picker that blocks the click call below. The timer
            // ticks on the UI thread inside that modal loop: it fills the search box, searches and
            // picks, and it answers message boxes.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only the last open form that is both modal and visible is handled. A message box
                // is recognised by the type name MessageBoxForm and closed by setting its
                // DialogResult.
                Form ust = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (ust is FrmKrediMusteriSec)
                {
                    TestDb.Bul<TextBox>(ust, "txtArama").Text = arama;
                    TestDb.Tikla(ust, "btnAra_Click");
                    TestDb.Tikla(ust, "menuSec_Click");
                }
                else if (ust != null && ust.GetType().Name == "MessageBoxForm")
                    ust.DialogResult = DialogResult.Yes;
            };
            timer.Start();
            try
            {
                TestDb.Tikla(frm, "btnMusteri_Click");
            }
            finally
            {
                // Stopped in finally, so a failing click does not leave the timer acting on later
                // forms.
                timer.Stop();
            }
        }

        // Enters each line's delivered quantity through the quantity box and its button.
        static void AdetGir(FrmUrunTeslim frm, params decimal[] adetler)
        {
            // Row i gets adetler[i], so the grid needs at least as many rows as there are values.
            // Each press must raise no dialog text, including the refused over-quantity case in
            // the credit-customer test.
            for (int i = 0; i < adetler.Length; i++)
            {
                TestDb.Bul<DataGrid>(frm, "gridUrun").CurrentRowIndex = i;
                TestDb.Bul<TextBox>(frm, "txtAdet").Text = adetler[i].ToString();
                Assert.Empty(TestDb.Diyalogla(() => TestDb.Tikla(frm, "btnAdet_Click")));
            }
        }

        [Fact]
        public void UrunTeslimati_SevkiyatSatirlariIrsaliyeyleTeslimEdilir()
        {
            TestDb.GirisYapilmis();
            // The count is taken first, so waybills are checked as a difference from whatever rows
            // were already there.
            long irsaliyeOnce = Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM irsaliye"));
            // A window of five years either side of today lists every planned line dated in it.
            using (var frm = SevkiyatFormu(DateTime.Today.AddYears(-5), DateTime.Today.AddYears(5)))
            {
                List<UrunTeslim> liste = Liste(frm);
                Assert.NotEmpty(liste);
                // Each line is delivered in full, its whole Miktar.
                AdetGir(frm, liste.Select(m => m.Miktar).ToArray());

                Assert.Empty(TestDb.Diyalogla(() => TestDb.Tikla(frm, "menuTeslimEt_Click")));

                // One waybill per customer; the last one holds its customer's lines.
                Assert.Equal(irsaliyeOnce + liste.Select(m => m.MusteriId).Distinct().Count(), Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM irsaliye")));
                // MAX(id) is taken as the newest waybill. Its customer is read back, and that
                // customer's listed lines are the ones expected on it.
                int id = Convert.ToInt32(TestDb.Erp("SELECT MAX(id) FROM irsaliye"));
                List<UrunTeslim> son = liste.Where(m => m.MusteriId == Convert.ToInt32(TestDb.Erp("SELECT musteriid FROM irsaliye WHERE id = @p0", id))).ToList();
                Assert.Equal(son.Count, Convert.ToInt32(TestDb.Erp("SELECT COUNT(*) FROM irsaliyekalemleri WHERE irsaliyeid = @p0", id)));
                Assert.Equal(son.Sum(m => m.Adet), Convert.ToDecimal(TestDb.Erp("SELECT SUM(bcikanmiktar) FROM irsaliyekalemleri WHERE irsaliyeid = @p0", id)));
                // Every delivered shipment line must have durum 3 afterwards.
                foreach (UrunTeslim m in liste)
                    Assert.Equal(3, Convert.ToInt32(TestDb.Erp("SELECT durum FROM sevkiyatfiskalemleri WHERE id = @p0", m.SevkKalemId)));
                // Delivered lines leave the planned list the form reloads.
                Assert.Empty(Liste(frm).Where(m => liste.Any(l => l.SevkKalemId == m.SevkKalemId)));
            }
        }

        /// <summary>
        /// Two contracts of one customer, with lines of 10 and 4 pieces, delivered 4 and 4: the
        /// reloaded list keeps the first line with 6 left; each contract gets its own waybill to its
        /// own delivery address, with the branch of the connection's ERP login.
        /// </summary>
        [Fact]
        public void UrunTeslimati_KrediMusterisineKismiTeslimdeKalanListelenirSozlesmeAdresine()
        {
            TestDb.GirisYapilmis();
            // Seeds two sales movements for customer 2: 10 of stock 3 yesterday under contract 2,
            // and 4 of stock 4 today under contract 3. Each contract gets a delivery address.
            // Parameters: @p0 and @p1 are 2, @p3 is 3, and @p2 and @p4 are the addresses.
            TestDb.Erp(@"INSERT INTO stokhareket (Tarih, StokID, Kodu, Cinsi, Tip, HareketTipi, KaynakModul, SubeKodu, DepoKodu, CikanMiktar, BCikanMiktar, DovizBrutGenelToplam, MusteriID, SozlesmeID, CreateUser) VALUES
                  (CURDATE() - INTERVAL 1 DAY, 3, 'KLM-001', 'Kalem', 'S', 'S', 'SOZLESME', 'MERKEZ', 'MRK01', 10, 10, 150, @p0, @p1, 'T1@127.0.0.1'),
                  (CURDATE(), 4, 'DFT-A4', 'Defter', 'S', 'S', 'SOZLESME', 'MERKEZ', 'MRK01', 4, 4, 120, @p0, @p3, 'T1@127.0.0.1');
                  INSERT INTO sozlesmeeticaretdetay (sozlesmeid, teslimatadres1) VALUES (@p1, @p2), (@p3, @p4)", 2, 2, "Teslimat Sok. 2", 3, "Teslimat Sok. 3");

            using (var frm = new FrmUrunTeslim())
            {
                frm.Show();
                // A tap on the list while it is still empty.
                TestDb.Bul<DataGrid>(frm, "gridUrun").Select();
                MusteriSec(frm, "Mehmet");
                // The sequence is compared in order, so row 0 is the DFT-A4 line with 4 pieces and
                // row 1 is KLM-001 with 10.
                Assert.Equal(new[] { "DFT-A4:4", "KLM-001:10" }, Liste(frm).Select(m => m.StokKodu + ":" + m.Miktar.ToString("0")));
                // More than the 4 left is refused.
                AdetGir(frm, 5);
                // Entering 5 on row 0, which has 4 left, leaves its Adet at 0.
                Assert.Equal(0m, Liste(frm)[0].Adet);
                // Row 0 gets all 4 of DFT-A4 and row 1 gets 4 of KLM-001's 10, so after delivery
                // only KLM-001 stays, with 10 - 4 = 6.
                AdetGir(frm, 4, 4);
                Assert.Empty(TestDb.Diyalogla(() => TestDb.Tikla(frm, "menuTeslimEt_Click")));

                Assert.Equal(new[] { "KLM-001:6" }, Liste(frm).Select(m => m.StokKodu + ":" + m.Miktar.ToString("0")));
            }
            // The last two waybills (id above MAX(id) - 2) are joined with their lines. One row
            // per line, ordered by address, must carry MERKEZ, customer 2 and its contract's
            // address.
            Assert.Equal("MERKEZ|2|Teslimat Sok. 2, MERKEZ|2|Teslimat Sok. 3", TestDb.Erp(@"SELECT GROUP_CONCAT(CONCAT(i.subekodu, '|', i.musteriid, '|', TRIM(i.sevkadres1)) ORDER BY i.sevkadres1 SEPARATOR ', ')
                FROM irsaliye i JOIN irsaliyekalemleri k ON k.irsaliyeid = i.id WHERE i.id > (SELECT MAX(id) - 2 FROM irsaliye)"));
        }

        [Fact]
        public void UrunTeslimati_SevkiyatSatiriBirKezRenksizStokDaListelenir()
        {
            TestDb.GirisYapilmis();
            // Stock 1 has two barcodes and two colours, its movement 2 is of the second; stock 6 none.
            TestDb.Erp(@"INSERT INTO sevkiyatfisi (id, tarih, sevktarihi, subekodu, durum, olusturan) VALUES (901, '2001-01-01', '2001-01-02', 'MERKEZ', 1, 'T1@127.0.0.1');
                  INSERT INTO sevkiyatfiskalemleri (id, fisid, stokid, musteriid, stokhareketid, miktar, durum) VALUES
                  (901, 901, 1, 1, 2, 1, 0), (902, 901, 6, 1, 15, 1, 0)");

            // A range of the single day 2001-01-01, which is expected to list only the two seeded
            // lines.
            using (var frm = SevkiyatFormu(new DateTime(2001, 1, 1), new DateTime(2001, 1, 1)))
            {
                List<UrunTeslim> liste = Liste(frm);
                Assert.Equal(new[] { 901, 902 }, liste.Select(m => m.SevkKalemId).OrderBy(m => m));
                // Stock 6 has no colour, so its RenkId is null. Stock 1's line must appear once,
                // with the colour and barcode of movement 2.
                Assert.Null(liste.Single(m => m.StokId == 6).RenkId);
                Assert.Equal("2 8690000000028", liste.Where(m => m.StokId == 1).Select(m => m.RenkId + " " + m.Barkod).Single());
            }
        }

        /// <summary>
        /// The grid takes no typing: a quantity typed into the Teslim cell is not kept, so only the
        /// quantity button (with its remaining-quantity check) sets it.
        /// </summary>
        [Fact]
        public void UrunTeslimati_TeslimAdediGrideYazilamaz()
        {
            TestDb.GirisYapilmis();
            TestDb.Erp(@"INSERT INTO sevkiyatfisi (id, tarih, sevktarihi, subekodu, durum, olusturan) VALUES (903, '2002-01-01', '2002-01-02', 'MERKEZ', 1, 'T1@127.0.0.1');
                  INSERT INTO sevkiyatfiskalemleri (id, fisid, stokid, musteriid, stokhareketid, miktar, durum) VALUES (903, 903, 6, 1, 15, 1, 0)");
            using (var frm = SevkiyatFormu(new DateTime(2002, 1, 1), new DateTime(2002, 1, 1)))
            {
                var grid = TestDb.Bul<DataGrid>(frm, "gridUrun");
                int satir = Liste(frm).Count;
                // Moves to column 3 of row 0, types 5 into the Adet column's edit box, then moves
                // to the row past the last. Changing the current cell ends a DataGrid edit, so
                // this is where a typed value would be committed.
                grid.CurrentCell = new DataGridCell(0, 3);
                ((DataGridTextBoxColumn)grid.TableStyles[0].GridColumnStyles["Adet"]).TextBox.Text = "5";
                grid.CurrentCell = new DataGridCell(satir, 0);

                Assert.Equal(0m, Liste(frm)[0].Adet);
                // The row count is unchanged, so moving to the row past the last added no row.
                Assert.Equal(satir, Liste(frm).Count);
            }
        }

        // ---------- Fiyat Gör (Offline) ----------

        static void TeraziStoku()
        {
            // A fresh local database gets stock 7 (barcode 12345, unit KG) with one sales price of
            // 250 (S) and one purchase price of 180 (A).
            TestDb.Yeni();
            TestDb.Scalar("INSERT INTO stoklar (Id, Kodu, BarkodKodu, Cinsi, Birim, Carpan) VALUES (7, 'PEY01', '12345', 'Beyaz Peynir', 'KG', 1)");
            TestDb.Scalar(@"INSERT INTO fiyatlar (Id, StokId, Aciklama, FiyatCinsi, DovizKodu, AlisSatis, Tarih, Birim, Fiyat, Carpan) VALUES
                (1, 7, 'Perakende', '1', 'TL', 'S', '2024-01-01 00:00:00', 'KG', 250, 1),
                (2, 7, 'Alış', '1', 'TL', 'A', '2024-01-01 00:00:00', 'KG', 180, 1)");
        }

        [Fact]
        public void FiyatGorOffline_TeraziBarkoduStokVeFiyatlariniGosterir()
        {
            TeraziStoku();
            // Set directly, with no login, to give the purchase-price right.
            Program.Kullanici = new Kullanici { AlisFiyatiGor = true };

            // A barcode longer than the stored 12345 still finds stock 7. The Barkodu it returns
            // is then used for the price lookup.
            Stok stok = LocalDal.BarkoddanStokBilgisiGetir("2712345012508");

            Assert.Equal("PEY01|Beyaz Peynir|KG", stok.Kodu + "|" + stok.Cinsi + "|" + stok.Birim);
            // With the right, both prices come back, the sales price first, and Tutar equals the
            // stored Fiyat.
            Assert.Equal(new[] { "S:250", "A:180" }, FrmFiyatOffline.Fiyatlar(stok.Barkodu).Select(m => m.AlisSatis + ":" + m.Tutar));
        }

        [Fact]
        public void FiyatGorOffline_AlisFiyatiYetkisizeGizliBilinmeyenBarkodBulunmaz()
        {
            TeraziStoku();
            Program.Kullanici = new Kullanici { AlisFiyatiGor = false };

            // Without the right, only the sales price is returned.
            Assert.Equal(new[] { "S" }, FrmFiyatOffline.Fiyatlar("12345").Select(m => m.AlisSatis));
            // Neither barcode matches a stored stock, so both lookups return null instead of a
            // Stok.
            Assert.Null(LocalDal.BarkoddanStokBilgisiGetir("869000000001"));
            Assert.Null(LocalDal.BarkoddanStokBilgisiGetir("2799999012508"));
        }

        // ---------- Yazıcı Ayarları ----------

        static YaziciAyar Ekrandaki(FrmYaziciAyarlar f)
        {
            // The form's single PropertyGrid edits a YaziciAyar. Single throws if the form has no
            // PropertyGrid or more than one.
            return (YaziciAyar)f.Controls.OfType<PropertyGrid>().Single().SelectedObject;
        }

        /// <summary>
        /// Kaydet keeps the settings for the next opening; Vazgeç leaves them as saved.
        /// </summary>
        [Fact]
        public void YaziciAyarlari_KaydetSaklarVazgecBirakir()
        {
            // Deleting the file first makes the first opening start with Port null.
            File.Delete(FrmYaziciAyarlar.DosyaYolu);
            using (var f = new FrmYaziciAyarlar())
            {
                Assert.Null(Ekrandaki(f).Port);
                Ekrandaki(f).Port = "COM3";
                Ekrandaki(f).FaturaNoX = 120;
                // Kaydet's handler stores the edited object, so the second opening must read COM3
                // and 120 back.
                TestDb.Tikla(f, "menuKaydet_Click");
            }
            using (var f = new FrmYaziciAyarlar())
            {
                Assert.Equal("COM3|120", Ekrandaki(f).Port + "|" + Ekrandaki(f).FaturaNoX);
                Ekrandaki(f).Port = "COM9";
                // Vazgeç after changing Port to COM9 must leave the stored settings as they were,
                // so the third opening still reads COM3.
                TestDb.Tikla(f, "menuVazgec_Click");
            }
            using (var f = new FrmYaziciAyarlar())
                Assert.Equal("COM3", Ekrandaki(f).Port);
        }
    }
}
